using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Xml.Serialization;
using SlimDX.Direct3D9;

namespace Dalverex
{
	/// <summary>
	/// The engine's settings. Base holds paths and capabilities, Current the user's settings (saved
	/// to Base.ConfigPath), Volatile the run-time state that is never saved.
	/// Call BaseInitialize, then Initialize, before anything else reads these.
	/// </summary>
	public static class Config
	{
		private static readonly XmlSerializer serializer = new XmlSerializer(typeof(ConfigData));

		/// <summary>
		/// Current as it was at the last Initialize or CheckUpdated; CheckUpdated compares with it.
		/// </summary>
		private static string lastXml;

		/// <summary>
		/// The copy taken by BackupCurrent, restored by RebackCurrent.
		/// </summary>
		private static ConfigData backup;

		public static ConfigBase Base { get; private set; }

		/// <summary>
		/// Null until Initialize.
		/// </summary>
		public static ConfigData Current { get; private set; }

		/// <summary>
		/// The settings before the last change that CheckUpdated saw. It keeps the old values during
		/// Updated and after CheckUpdated returns, so callers can compare it with Current.
		/// </summary>
		public static ConfigData Prev { get; private set; }

		public static ConfigData Default { get; private set; }

		/// <summary>
		/// Created once and never replaced, so its event handlers survive Initialize.
		/// </summary>
		public static ConfigVolatile Volatile { get; } = new ConfigVolatile();

		/// <summary>
		/// Set by CheckUpdated on the first change after Initialize, and cleared only by Initialize.
		/// </summary>
		public static bool Changed { get; private set; }

		/// <summary>
		/// Raised by CheckUpdated when Current has changed; sender is null.
		/// </summary>
		public static event EventHandler Updated;

		public static void BaseInitialize()
		{
			Base = new ConfigBase();
		}

		/// <summary>
		/// Reads Current from Base.ConfigPath, or copies Default when the file is missing or cannot
		/// be read.
		/// </summary>
		public static void Initialize()
		{
			Default = new ConfigData();
			Current = Load(Base.ConfigPath) ?? Copy(Default);
			Prev = Copy(Current);
			lastXml = ToXml(Current);
			Changed = false;
		}

		/// <summary>
		/// Writes Current as XML, creating the folder if needed.
		/// </summary>
		public static void SaveToFile(string path)
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(folder);
			using (FileStream stream = File.Create(path))
			{
				serializer.Serialize(stream, Current);
			}
		}

		/// <summary>
		/// Raises Updated if any setting differs from the last check. Prev then holds the settings
		/// from before this change.
		/// </summary>
		public static void CheckUpdated()
		{
			string xml = ToXml(Current);
			if (xml == lastXml)
			{
				return;
			}
			Prev = FromXml(lastXml);
			lastXml = xml;
			Changed = true;
			Updated?.Invoke(null, EventArgs.Empty);
		}

		/// <summary>
		/// Keeps a deep copy of Current; the volume objects are copied, not shared.
		/// </summary>
		public static void BackupCurrent()
		{
			backup = Copy(Current);
		}

		/// <summary>
		/// Restores the copy taken by BackupCurrent (the options dialog's Cancel).
		/// </summary>
		public static void RebackCurrent()
		{
			if (backup != null)
			{
				Current = Copy(backup);
			}
		}

		public static void SetDefault2Current()
		{
			Current = Copy(Default);
		}

		private static ConfigData Load(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}
			try
			{
				using (FileStream stream = File.OpenRead(path))
				{
					return (ConfigData)serializer.Deserialize(stream);
				}
			}
			catch (Exception ex) when (ex is InvalidOperationException || ex is IOException || ex is UnauthorizedAccessException)
			{
				AppTrace.Warning("Config: cannot read {0}, using the defaults. {1}", path, ex.Message);
				return null;
			}
		}

		private static string ToXml(ConfigData data)
		{
			using (StringWriter writer = new StringWriter())
			{
				serializer.Serialize(writer, data);
				return writer.ToString();
			}
		}

		private static ConfigData FromXml(string xml)
		{
			using (StringReader reader = new StringReader(xml))
			{
				return (ConfigData)serializer.Deserialize(reader);
			}
		}

		private static ConfigData Copy(ConfigData data)
		{
			return FromXml(ToXml(data));
		}
	}

	/// <summary>
	/// Paths and capabilities of this machine; not saved.
	/// </summary>
	public class ConfigBase
	{
		/// <summary>
		/// The game's native screen size; also the default windowed and full-screen size.
		/// </summary>
		internal static readonly Size DefaultBaseSize = new Size(800, 600);

		internal ConfigBase()
		{
			string root = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			if (string.IsNullOrEmpty(root))
			{
				root = AppDomain.CurrentDomain.BaseDirectory;
			}
			SaveFolderPath = root.Replace('\\', '/').TrimEnd('/') + "/Dalverex/";
			SaveFolderPathWin = SaveFolderPath.Replace('/', Path.DirectorySeparatorChar);
			ConfigPath = SaveFolderPath + "config.xml";

			using (InstalledFontCollection fonts = new InstalledFontCollection())
			{
				FontList = Array.ConvertAll(fonts.Families, family => family.Name);
			}
		}

		/// <summary>
		/// The user's save folder, '/'-separated, with a trailing '/'.
		/// </summary>
		public string SaveFolderPath { get; }

		/// <summary>
		/// SaveFolderPath with the OS separator, with a trailing separator.
		/// </summary>
		public string SaveFolderPathWin { get; }

		public string ConfigPath { get; }

		public Size BaseSize { get; } = DefaultBaseSize;

		/// <summary>
		/// The window size used when the screen is too small for BaseSize.
		/// </summary>
		public Size MinimumSize { get; } = new Size(640, 480);

		public string ProductWeb { get; } = "about:blank";

		public string MailPath { get; } = "mailto:";

		/// <summary>
		/// Family names of the installed fonts.
		/// </summary>
		public string[] FontList { get; }

		public bool BinaryScript { get; set; }

		public bool NoUseXAudio2 { get; set; }

		/// <summary>
		/// Set from the device capabilities by GraphicsDeviceManager2.
		/// </summary>
		public bool AutoGeneratedMipMap { get; set; }

		/// <summary>
		/// Set from the device capabilities by GraphicsDeviceManager2.
		/// </summary>
		public bool TexturePow2 { get; set; }

		/// <summary>
		/// Pool for textures and buffers; Default with Direct3D9Ex, which has no Managed pool.
		/// </summary>
		public Pool PoolForManaged { get; set; } = Pool.Managed;

		public bool FindFont(string name)
		{
			return Array.IndexOf(FontList, name) >= 0;
		}

		public void CheckSaveFolder()
		{
			if (!Directory.Exists(SaveFolderPathWin))
			{
				Directory.CreateDirectory(SaveFolderPathWin);
			}
		}
	}

	/// <summary>
	/// The user's settings: Config.Current, Prev and Default. Saved as XML; a setting missing from
	/// the file keeps the default given here.
	/// </summary>
	[Serializable]
	[XmlRoot("Config")]
	public class ConfigData
	{
		public Size WindowedSize { get; set; } = ConfigBase.DefaultBaseSize;
		public Size FullscreenSize { get; set; } = ConfigBase.DefaultBaseSize;
		public WindowViewMode ViewMode { get; set; } = WindowViewMode.Windowed;
		public bool ResizeOnFullscreen { get; set; }
		public bool UsePseudFullscreen { get; set; }
		public bool ForceNoUseDirect3D9Ex { get; set; }
		public bool TopMost { get; set; }
		public bool FixedWindow { get; set; }
		public bool HidedFrame { get; set; }

		/// <summary>
		/// Frames per second: 20, 30, 40, 45 or 60.
		/// </summary>
		public int BaseFPS { get; set; } = 60;
		public bool UseTransition { get; set; } = true;
		public bool UseHighQualityImage { get; set; } = true;
		public bool UseCompressedTexture { get; set; }
		public bool AnimateEffect { get; set; } = true;
		public bool NoMinimizeOnLostFocus { get; set; }
		public bool MuteSoundOnSuspend { get; set; } = true;
		public bool RejectScreensaver { get; set; }
		public bool RejectSuspend { get; set; }

		public bool UseDirectInput { get; set; }
		public bool AutoHideMouseCursor { get; set; }

		/// <summary>
		/// Milliseconds.
		/// </summary>
		public int AutoHideWaitForMouseCursor { get; set; } = 3000;
		public bool GoAheadWithWheelDown { get; set; } = true;
		public bool HistoryShowWithWheelUp { get; set; } = true;
		public bool HistoryHideWithWheelDown { get; set; } = true;

		public string TextFont { get; set; } = "ＭＳ ゴシック";

		/// <summary>
		/// Milliseconds per letter, 0..40 in steps of 2.
		/// </summary>
		public int TextWait { get; set; } = 20;

		/// <summary>
		/// Milliseconds per letter in auto play, 0..40 in steps of 2.
		/// </summary>
		public int AutoPlayWaitForLetter { get; set; } = 26;

		/// <summary>
		/// Milliseconds per page in auto play, 0..8000 in steps of 400.
		/// </summary>
		public int AutoPlayWaitForPage { get; set; } = 2000;

		/// <summary>
		/// Percent, 0..100 in steps of 5.
		/// </summary>
		public int MessageFrameOpacity { get; set; } = 80;
		public bool ForceTextSkip { get; set; }
		public bool StopTextSkipWithSelection { get; set; } = true;
		public bool StopAutoPlayWithSelection { get; set; } = true;
		public bool UseCharacterColorText { get; set; }
		public bool UseSimpleTextOnSkipping { get; set; }
		public bool UseSimpleTextWithSac { get; set; }
		public bool NoUseHighQualityText { get; set; }

		public bool ConfirmWithSaving { get; set; } = true;
		public bool ConfirmWithLoading { get; set; } = true;
		public bool ConfirmWithForceTextSkip { get; set; } = true;
		public bool ConfirmWithTitleBack { get; set; } = true;
		public bool ConfirmWithExitGame { get; set; } = true;

		public bool NoUseSound { get; set; }
		public bool StopVoiceOnNextMessage { get; set; } = true;
		public VolumeInfomation MasterVolume { get; set; } = new VolumeInfomation { Name = "Master" };
		public VolumeInfomation BGMVolume { get; set; } = new VolumeInfomation { Name = "BGM" };
		public VolumeInfomation SEVolume { get; set; } = new VolumeInfomation { Name = "SE" };
		public VolumeInfomation VoiceVolume { get; set; } = new VolumeInfomation { Name = "Voice" };

		/// <summary>
		/// One entry per character, indexed by app.config.CharMap. Each Name must be a key of
		/// VoicePage.name2resource (002_DalverexOptions), which holds the characters' chip images.
		/// </summary>
		public VolumeInfomation[] CharacterVoices { get; set; } =
		{
			new VolumeInfomation { Name = "アイラ", Color = Color.FromArgb(255, 153, 153) },
			new VolumeInfomation { Name = "千佳", Color = Color.FromArgb(255, 204, 136) },
			new VolumeInfomation { Name = "いずみ", Color = Color.FromArgb(136, 204, 255) },
			new VolumeInfomation { Name = "ジェニファー", Color = Color.FromArgb(255, 238, 136) },
			new VolumeInfomation { Name = "純", Color = Color.FromArgb(153, 221, 170) },
			new VolumeInfomation { Name = "佳苗", Color = Color.FromArgb(221, 170, 255) },
			new VolumeInfomation { Name = "ケイ", Color = Color.FromArgb(170, 187, 255) },
			new VolumeInfomation { Name = "真貴", Color = Color.FromArgb(255, 170, 204) },
			new VolumeInfomation { Name = "みおり", Color = Color.FromArgb(170, 238, 238) },
			new VolumeInfomation { Name = "ナオ", Color = Color.FromArgb(204, 238, 136) },
			new VolumeInfomation { Name = "なつめ", Color = Color.FromArgb(255, 187, 119) },
			new VolumeInfomation { Name = "桜花", Color = Color.FromArgb(255, 192, 221) },
			new VolumeInfomation { Name = "令美", Color = Color.FromArgb(200, 168, 255) },
			new VolumeInfomation { Name = "史鶴", Color = Color.FromArgb(176, 216, 255) },
			new VolumeInfomation { Name = "裕香", Color = Color.FromArgb(240, 208, 144) },
		};
	}

	/// <summary>
	/// A volume setting. Callers change it through a shared reference (the options dialog edits
	/// Config.Current's objects live).
	/// </summary>
	[Serializable]
	public class VolumeInfomation
	{
		public string Name { get; set; }

		/// <summary>
		/// The character's text colour.
		/// </summary>
		[XmlIgnore]
		public Color Color { get; set; }

		/// <summary>
		/// Color as ARGB for the XML file, which cannot hold a Color.
		/// </summary>
		[XmlElement("Color")]
		public int ColorArgb
		{
			get { return Color.ToArgb(); }
			set { Color = Color.FromArgb(value); }
		}

		/// <summary>
		/// Percent, 0..100.
		/// </summary>
		public int Volume { get; set; } = 100;

		public bool Muted { get; set; }
	}

	/// <summary>
	/// Run-time state shared by the host, the option dialogs and the game; not saved. Each state
	/// setter raises its Changed event with sender = the new value (boxed), possibly off the UI
	/// thread.
	/// </summary>
	public class ConfigVolatile
	{
		private ConfigState quickSave;
		private ConfigState quickLoad;
		private ConfigState save;
		private ConfigState load;
		private ConfigState backToTitle;
		private ConfigState autoPlay;
		private ConfigState skipping;
		private ConfigState viewLog;
		private string testPlay;

		public event EventHandler QuickSaveChanged;
		public event EventHandler QuickLoadChanged;
		public event EventHandler SaveChanged;
		public event EventHandler LoadChanged;
		public event EventHandler BackToTitleChanged;
		public event EventHandler AutoPlayChanged;
		public event EventHandler SkippingChanged;
		public event EventHandler ViewLogChanged;

		/// <summary>
		/// sender = the character name (string).
		/// </summary>
		public event EventHandler TestPlayChanged;

		/// <summary>
		/// Raised by OnVoiceInfoChanged after a character's volume or mute was edited.
		/// </summary>
		public event EventHandler VoiceInfoChanged;

#pragma warning disable 67
		/// <summary>
		/// The host's menu listens with sender = a ConfigState; nothing raises them yet.
		/// </summary>
		public event EventHandler BGMPlayingChanged;
		public event EventHandler SEPlayingChanged;
		public event EventHandler VoicePlayingChanged;
#pragma warning restore 67

		public ConfigState QuickSave
		{
			get { return quickSave; }
			set { quickSave = value; Raise(QuickSaveChanged, value); }
		}

		public ConfigState QuickLoad
		{
			get { return quickLoad; }
			set { quickLoad = value; Raise(QuickLoadChanged, value); }
		}

		public ConfigState Save
		{
			get { return save; }
			set { save = value; Raise(SaveChanged, value); }
		}

		public ConfigState Load
		{
			get { return load; }
			set { load = value; Raise(LoadChanged, value); }
		}

		public ConfigState BackToTitle
		{
			get { return backToTitle; }
			set { backToTitle = value; Raise(BackToTitleChanged, value); }
		}

		public ConfigState AutoPlay
		{
			get { return autoPlay; }
			set { autoPlay = value; Raise(AutoPlayChanged, value); }
		}

		public ConfigState Skipping
		{
			get { return skipping; }
			set { skipping = value; Raise(SkippingChanged, value); }
		}

		public ConfigState ViewLog
		{
			get { return viewLog; }
			set { viewLog = value; Raise(ViewLogChanged, value); }
		}

		/// <summary>
		/// The name of the character whose sample voice should play.
		/// </summary>
		public string TestPlay
		{
			get { return testPlay; }
			set { testPlay = value; Raise(TestPlayChanged, value); }
		}

		/// <summary>
		/// Shown once by the host, which then sets it back to "".
		/// </summary>
		public string ErrorMessage { get; set; } = "";

		/// <summary>
		/// A movie for the host to play; "" when none.
		/// </summary>
		public string MoviePath { get; set; } = "";

		public bool MovieClickCancel { get; set; }
		public bool OptionFormShow { get; set; }
		public bool ShouldBeClose { get; set; }
		public bool NotEnoughVRAM { get; set; }

		/// <summary>
		/// The view mode to enter once the window is shown (loading always runs windowed).
		/// </summary>
		public WindowViewMode BeginningViewMode { get; set; }

		public void OnVoiceInfoChanged()
		{
			Raise(VoiceInfoChanged, this);
		}

		private static void Raise(EventHandler handler, object sender)
		{
			handler?.Invoke(sender, EventArgs.Empty);
		}
	}

	/// <summary>
	/// State of a menu command or game mode. Three values; the other names are aliases used by
	/// different parts of the game.
	/// </summary>
	public enum ConfigState
	{
		/// <summary>
		/// Available, not active.
		/// </summary>
		Enable,
		/// <summary>
		/// Requested or active.
		/// </summary>
		Invoked,
		/// <summary>
		/// Not available.
		/// </summary>
		Disable,

		Enabled = Enable,
		ENABLE = Enable,
		Able = Enable,
		Unuse = Enable,
		NONE = Enable,

		Use = Invoked,
		On = Invoked,
		PROCEED = Invoked,
		Lock = Invoked,

		Disabled = Disable,
		Cant = Disable,
		Ignore = Disable,
		DISABLE_WITH_USER_CHANGEABLE = Disable,
	}

	public enum WindowViewMode
	{
		Windowed,
		Maximized,
		Fullscreen,

		/// <summary>
		/// Alias of Windowed; ignored by XML so the file always says Windowed.
		/// </summary>
		[XmlIgnore]
		Window = Windowed,
	}
}
