/*
 * Builds the game's static tables when the type is first used, with small helpers that return
 * Boo.Lang Hash and List values or SheetParams layouts. Static field initializers run in textual
 * order, so DataFolder must come before StorageMapping and MoviePathBase, and CharList before
 * CharMap. The sheet helpers chain: Sheet makes the control list, With adds entries to Others, and
 * Group adds entries to ButtonGroups, each returning the same object. Save, gallery and character
 * tables come from loops, so their names follow fixed patterns such as Save01 or Page01.
 */
using System.IO;
using Boo.Lang;
using dalverex;
using caltevia.frame;

namespace app
{
	/// <summary>
	/// The game's fixed settings: scenario and file names, sizes, characters, where each storage
	/// keeps its files (folders of "data" beside the plug-in) and the layout of every frame, at
	/// the game's base size of 800x600.
	/// </summary>
	public static class config
	{
		/// <summary>
		/// Takes the folder of the assembly file, adds "data", turns backslashes into slashes and
		/// ends with "/", so the other paths can be built by plain concatenation.
		/// </summary>
		public static readonly string DataFolder = Path.Combine(Path.GetDirectoryName(typeof(config).Assembly.Location), "data").Replace('\\', '/') + "/";

		/// <summary>
		/// The game's trial switch; the trial hides the galleries on the title.
		/// </summary>
		public static bool TrialMode = true;

		public static string FirstScenario = "01_main.start";
		public static string TitleBgm = "title.ogg";

		/// <summary>
		/// Packed archives of the game's resources; this game has none.
		/// </summary>
		public static string[] FileDBPath = new string[0];
		public static string FileDBPassword = "";

		/// <summary>
		/// Each name maps to a one-element List with its own folder, so "bg" becomes DataFolder +
		/// "bg/". This needs DataFolder set first, which holds only because it is declared above.
		/// </summary>
		public static Hash StorageMapping = Storages("sys", "sys_item", "bg", "ev", "evh", "stand", "rule", "thumb", "voice", "se", "bgm", "scenario");
		public static Hash LargeMap = new Hash();
		public static string MoviePathBase = DataFolder + "movie/";

		public static string PlayDataFile = "play.dat";
		public static string QuickSaveFile = "quick.sav";
		public static string SharedDataFile = "shared.dat";

		public static int[] GameSize = { 800, 600 };
		public static int[] CenterPosition = { 400, 300 };
		public static int[] ThumbnailSize = { 160, 120 };
		public static int SystemFontSize = 24;

		/// <summary>
		/// The characters of Config.Current.CharacterVoices: CharMap takes a voice id's first
		/// CharVoiceIdLength letters or a character's name to its index; CharList holds each one's
		/// prefix, name and test voice.
		/// </summary>
		public static object[][] CharList = Characters("アイラ", "千佳", "いずみ", "ジェニファー", "純", "佳苗", "ケイ", "真貴", "みおり", "ナオ", "なつめ", "桜花", "令美", "史鶴", "裕香");
		/// <summary>
		/// CharacterMap reads CharList, so this field must stay below CharList; declared above it,
		/// CharList would still be null and type initialization would fail.
		/// </summary>
		public static Hash CharMap = CharacterMap();
		/// <summary>
		/// Matches the prefixes Characters builds: "c" plus two digits gives three letters, such as
		/// "c01".
		/// </summary>
		public static int CharVoiceIdLength = 3;
		public static bool SkipVoice = false;

		public static string TitleFramePath = "title.png";
		public static string MessageFramePath = "message.png";
		public static string HistoryFramePath = "history.png";
		public static string SaveFramePath = "save.png";
		public static string SelectiveFramePath = "select.png";
		public static string StaffRollFramePath = "staffroll.png";
		public static string CGModeFramePath = "cgmode.png";
		public static string TokutenModeFramePath = "tokuten.png";

		public static SheetParams TitleFrame = Sheet(
			Button("Begin", 560, 280, 200, 30), Button("Load", 560, 316, 200, 30), Button("Config", 560, 352, 200, 30),
			Button("Exit", 560, 388, 200, 30), Button("HomePage", 560, 424, 200, 30),
			Button("CG", 560, 460, 200, 30), Button("Scene", 560, 496, 200, 30), Button("BGM", 560, 532, 200, 30));

		/// <summary>
		/// The window strip is taken from the frame image at rows 600 to 779 and drawn at y 420, so
		/// it fills the bottom 180 rows of the 600-high screen.
		/// </summary>
		public static SheetParams MessageFrame = Sheet(
			new ControlParams { Name = "Window", Type = "OpacityStatic", Location = new int[] { 0, 420 }, UV = new int[] { 0, 600 }, UVSize = new int[] { 800, 180 }, Size = new int[] { 800, 180 } },
			Button("Save", 330, 572, 48, 22), Button("Load", 382, 572, 48, 22), Button("Option", 434, 572, 48, 22),
			Button("Q-save", 486, 572, 48, 22), Button("Q-load", 538, 572, 48, 22), Button("Auto", 590, 572, 48, 22),
			Button("Log", 642, 572, 48, 22), Button("Skip", 694, 572, 48, 22), Button("Voice", 746, 572, 48, 22))
			.With("LineWidth", 700).With("FontSize", 24).With("LineHeight", 26).With("MessageLocation", new int[] { 50, 460 });

		/// <summary>
		/// Play0 to Play4 map to rows 0 to 4 and share the y positions of the Messages points, 90
		/// apart. The grip travels from y 140 to LocationEnd's y 240 over the range 0 to 100.
		/// </summary>
		public static SheetParams HistoryFrame = Sheet(
			Button("Prev", 700, 60, 80, 30), Button("PrevPage", 700, 100, 80, 30), Button("Next", 700, 470, 80, 30),
			Button("NextPage", 700, 510, 80, 30), Button("Exit", 700, 550, 80, 30),
			Button("Play0", 150, 80, 40, 24), Button("Play1", 150, 170, 40, 24), Button("Play2", 150, 260, 40, 24),
			Button("Play3", 150, 350, 40, 24), Button("Play4", 150, 440, 40, 24),
			new ControlParams { Name = "Bar", Type = "ScrollBarGrip", Location = new int[] { 740, 140 }, UV = new int[] { 800, 0 }, UVSize = new int[] { 20, 40 }, Matrix = new int[] { 1, 1 }, Min = 0, Max = 100, Axis = new int[] { 0, 1 }, StepByArea = 20, LocationEnd = new int[] { 740, 240 }, UpAreaName = "UpArea", DownAreaName = "DownArea" })
			.With("LineWidth", 600).With("FontSize", 20).With("LineHeight", 24)
			.Group("VoiceButtons", new Hash { { "Play0", 0 }, { "Play1", 1 }, { "Play2", 2 }, { "Play3", 3 }, { "Play4", 4 } })
			.Group("Speakers", Points(40, 110, 40, 200, 40, 290, 40, 380, 40, 470))
			.Group("Messages", Points(200, 80, 200, 170, 200, 260, 200, 350, 200, 440));

		/// <summary>
		/// The empty VoiceButtons group gives this frame the same keys as HistoryFrame, but with no
		/// buttons in it.
		/// </summary>
		public static SheetParams ConfigFrame = Sheet(Button("Exit", 700, 550, 80, 30))
			.With("LineWidth", 600).Group("VoiceButtons", new Hash());

		/// <summary>
		/// SaveSheet is called once for each frame, so Save and Load get separate objects; With and
		/// Group change a sheet in place, so a shared one would carry edits across both.
		/// </summary>
		public static SheetParams SaveFrame = SaveSheet();
		public static SheetParams LoadFrame = SaveSheet();

		/// <summary>
		/// Each text location sits 20 right and 15 down from its button's corner, for example
		/// Select1 at (150,185) with its text at (170,200).
		/// </summary>
		public static SheetParams Selective = Sheet(
			Button("Select1", 150, 185, 500, 50), Button("Select2", 150, 265, 500, 50), Button("Select3", 150, 345, 500, 50))
			.With("Locations", Points(170, 200, 170, 280, 170, 360));

		public static SheetParams StaffRollFrame = Sheet(
			new ControlParams { Name = "Roll", Type = "Static", UVSize = new int[] { 800, 1024 }, Size = new int[] { 800, 1024 } });

		/// <summary>
		/// Fifteen thumbnails named Cg01 to Cg15, six pages, and buttons to the title and the other
		/// two galleries.
		/// </summary>
		public static SheetParams CGModeFrame = Gallery("Cg", 15, "ToTitle", "ToScene", "ToBGM", 6);
		public static SheetParams SceneModeFrame = Gallery("Scene", 15, "ToTitle", "ToCG", "ToBGM", 4);

		public static SheetParams BGMModeFrame = Sheet(
			Button("ToTitle", 640, 550, 140, 30), Button("ToScene", 490, 550, 140, 30), Button("ToCG", 340, 550, 140, 30),
			Button("01", 100, 100, 280, 30), Button("02", 100, 140, 280, 30), Button("03", 100, 180, 280, 30),
			Button("04", 100, 220, 280, 30), Button("05", 100, 260, 280, 30), Button("06", 420, 100, 280, 30),
			Button("07", 420, 140, 280, 30), Button("08", 420, 180, 280, 30), Button("09", 420, 220, 280, 30),
			Button("10", 420, 260, 280, 30), Button("Play", 340, 400, 120, 40));

		/// <summary>
		/// The thumbnail buttons form a nested SheetParams kept in Others rather than in the main
		/// layout.
		/// </summary>
		public static SheetParams TokutenModeFrame = Sheet(Button("ToTitle", 640, 550, 140, 30))
			.With("ThumbButtons", Sheet(Button("Omake01", 150, 200, 240, 180), Button("Omake02", 410, 200, 240, 180)));

		public static SheetParams ItemButton = Sheet(Button("Click", 0, 0, 96, 96));

		/// <summary>
		/// Two rows of five positions, 120 apart; the V2 row sits 100 above V1.
		/// </summary>
		public static Hash ItemFrame = new Hash {
			{ "LocationsV1", Points(100, 450, 220, 450, 340, 450, 460, 450, 580, 450) },
			{ "LocationsV2", Points(100, 350, 220, 350, 340, 350, 460, 350, 580, 350) },
		};
		public static Hash ItemTableV1 = new Hash();
		public static Hash ItemTableV2 = new Hash();
		public static Hash ItemTableV3 = new Hash();

		public static string CGModeFirst = "Page01";
		public static string SceneModeFirst = "Page01";
		public static bool CGModeAllON = false;

		/// <summary>
		/// Page of the CG gallery: its thumbnail sheet, and for each thumbnail a storage selector
		/// ("" is ev, anything else evh) and the pictures it shows.
		/// </summary>
		public static Hash EventCGMapping = Pages(6, "cg_base.png", new List { Entry("", "ev01.png", "ev02.png"), Entry("", "ev02.png") });

		public static Hash EventCGMappingReverse = new Hash();

		/// <summary>
		/// Page of the scene gallery: for each thumbnail the scene it replays, then the scenes
		/// whose being seen unlocks it.
		/// </summary>
		public static Hash SceneMapping = Pages(4, "scene_base.png", new List {
			new List { "03_replay.route_a", "01_main.route_a" },
			new List { "03_replay.route_b", "01_main.route_b" } });

		public static List OmakeMapping = new List { new List { "07_omake.omake", "07_omake.omake2" } };

		static Hash Storages(params string[] names)
		{
			var mapping = new Hash();
			// A repeated name would replace the earlier entry, which leads to the same folder.
			foreach (string name in names)
				mapping[name] = new List { DataFolder + name + "/" };
			return mapping;
		}

		static object[][] Characters(params string[] names)
		{
			var list = new object[names.Length][];
			for (int i = 0; i < names.Length; i++)
			{
				// D2 pads the number, so i = 0 gives "c01" and i = 14 gives "c15"; the test voice
				// becomes "c01_test".
				string prefix = string.Format("c{0:D2}", i + 1);
				list[i] = new object[] { prefix, names[i], prefix + "_test" };
			}
			return list;
		}

		static Hash CharacterMap()
		{
			var map = new Hash();
			for (int i = 0; i < CharList.Length; i++)
			{
				// The prefix and the name both map to the same index. If one character's name
				// equals another's prefix, the later assignment wins.
				map[CharList[i][0]] = i;
				map[CharList[i][1]] = i;
			}
			return map;
		}

		static ControlParams Button(string name, int x, int y, int width, int height)
		{
			// The art is read from the same position in the sheet image as on screen. UVSize is
			// three button widths, and Matrix 3x1 splits it into three equal cells side by side.
			// For example, Button("Begin", 560, 280, 200, 30) reads 600x30 starting at (560,280).
			// Size is left unset.
			return new ControlParams { Name = name, Type = "Button", Location = new int[] { x, y }, UV = new int[] { x, y }, UVSize = new int[] { width * 3, height }, Matrix = new int[] { 3, 1 } };
		}

		static ControlParams Static(string name, int x, int y, int width, int height)
		{
			// Unlike Button, this has a single cell and sets Size explicitly.
			return new ControlParams { Name = name, Type = "Static", Location = new int[] { x, y }, UV = new int[] { x, y }, UVSize = new int[] { width, height }, Size = new int[] { width, height } };
		}

		static SheetParams Sheet(params ControlParams[] controls)
		{
			// The layout keeps the argument order of the controls.
			return new SheetParams { Layout = new List(controls) };
		}

		static SheetParams With(this SheetParams sheet, string key, object value)
		{
			// With writes into Others and returns the same sheet, so chained calls build up on one
			// object; a repeated key keeps the last value.
			sheet.Others[key] = value;
			return sheet;
		}

		static SheetParams Group(this SheetParams sheet, string key, object value)
		{
			// Group works like With but writes into ButtonGroups.
			sheet.ButtonGroups[key] = value;
			return sheet;
		}

		static List Points(params int[] xy)
		{
			var points = new List();
			// Arguments are read in x,y pairs, so Points(170, 200, 170, 280) gives [170,200] and
			// [170,280]. An odd count would index past the end of the array.
			for (int i = 0; i < xy.Length; i += 2)
				points.Add(new int[] { xy[i], xy[i + 1] });
			return points;
		}

		/// <summary>
		/// Ten slots a page, two columns of five; the thumbnail and text positions are given at
		/// twice the screen's scale.
		/// </summary>
		static SheetParams SaveSheet()
		{
			var layout = new List();
			var index = new Hash();
			var slots = new List();
			var thumbs = new List();
			for (int i = 0; i < 10; i++)
			{
				string page = string.Format("Page{0:D2}", i + 1);
				string save = string.Format("Save{0:D2}", i + 1);
				// Two columns 370 apart and five rows 100 apart. For example, i = 0 is at (40,60),
				// i = 1 at (410,60) and i = 9 at (410,460).
				int x = 40 + i % 2 * 370, y = 60 + i / 2 * 100;
				// Page buttons run along the top 50 apart, from x 40 for Page01 to x 490 for
				// Page10.
				layout.Add(Button(page, 40 + i * 50, 16, 44, 24));
				layout.Add(Button(save, x, y, 360, 90));
				// Maps Save01 to Save10 onto slots 0 to 9 within the page.
				index[save] = i;
				// The slot position is doubled, for example (410,60) becomes (820,120). The
				// thumbnail position adds (250,9) first, so (410,60) gives (1320,138).
				slots.Add(new int[] { x * 2, y * 2 });
				thumbs.Add(new int[] { (x + 250) * 2, (y + 9) * 2 });
			}
			layout.Add(Button("PrevPage", 560, 16, 90, 24));
			layout.Add(Button("NextPage", 660, 16, 90, 24));
			layout.Add(Button("EndGame", 340, 560, 140, 30));
			layout.Add(Button("ToTitle", 490, 560, 140, 30));
			layout.Add(Button("Exit", 640, 560, 140, 30));
			return new SheetParams { Layout = layout }
				.With("SavesPerPage", 10).With("SaveMax", 100).With("ThumbLocations", thumbs).With("ThumbSize", new int[] { 96, 72 })
				.With("SummaryLocation", new int[] { 12, 60 }).With("SummaryWidth", 230).With("SaveLocations", slots)
				.Group("SaveIndex", index);
		}

		/// <summary>
		/// A gallery frame: a button to each other gallery, a button and a title for each page, and
		/// a sheet of fifteen thumbnail buttons.
		/// </summary>
		static SheetParams Gallery(string thumb, int thumbs, string title, string left, string right, int pages)
		{
			// The buttons for the title and the two other galleries sit along the bottom edge at x
			// 640, 340 and 490.
			var layout = new List { Button(title, 640, 550, 140, 30), Button(left, 340, 550, 140, 30), Button(right, 490, 550, 140, 30) };
			var titles = new List();
			var mapping = new Hash();
			for (int i = 1; i <= pages; i++)
			{
				string page = string.Format("Page{0:D2}", i), name = string.Format("Title{0:D2}", i);
				// Page buttons stack down the left edge 40 apart, for example Page01 at y 100 and
				// Page06 at y 300. Every page title is a Static at the same spot (160,40).
				layout.Add(Button(page, 20, 60 + i * 40, 100, 30));
				layout.Add(Static(name, 160, 40, 300, 40));
				titles.Add(name);
				// Each page maps to a list holding its own title name, so Page03 gives
				// ["Title03"].
				mapping[page] = new List { name };
			}
			var places = new List();
			var sheet = new List();
			for (int i = 0; i < thumbs; i++)
			{
				string name = string.Format("{0}{1:D2}", thumb, i + 1);
				places.Add(name);
				// The thumbnails form five columns 120 apart and rows 140 apart. For example, i =
				// 7 lands in column 2, row 1, at (400,240); fifteen thumbnails make three rows.
				sheet.Add(Button(name, 160 + i % 5 * 120, 100 + i / 5 * 140, 110, 100));
			}
			return new SheetParams { Layout = layout }
				.Group("PlaceButtons", places).Group("PageTitles", titles).Group("PageMapping", mapping)
				.With("ThumbButtons", new SheetParams { Layout = sheet });
		}

		static List Entry(string selector, params string[] pictures)
		{
			// Each entry is a two-item list: the storage selector, then the list of pictures.
			return new List { selector, new List(pictures) };
		}

		/// <summary>
		/// The gallery's pages: the first holds map, the others nothing yet.
		/// </summary>
		static Hash Pages(int pages, string image, List map)
		{
			var mapping = new Hash();
			for (int i = 1; i <= pages; i++)
				mapping[string.Format("Page{0:D2}", i)] = new Hash { { "base", image }, { "map", i == 1 ? map : new List() } };
			return mapping;
		}
	}
}
