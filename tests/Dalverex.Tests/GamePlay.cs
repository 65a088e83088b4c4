using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dalverex.Drawing;
using Dalverex.Plugin;
using caltevia;
using dalverex;
using Xunit;

namespace Dalverex.Tests
{
	/// <summary>
	/// Loads the game plug-in into the test host as Program.Main does, once, and steps its frames
	/// on the window thread. Clicks and keys reach the game view as Windows Forms hands them on.
	/// </summary>
	static class GamePlay
	{
		static CalteviaPlugin plugin;

		/// <summary>
		/// Each frame's state right after InitializeComponent.
		/// </summary>
		public static DrawableState[] StatesAtStart;

		public static CalteviaPlugin Plugin
		{
			get { Start(); return plugin; }
		}

		public static CalteviaSystem System
		{
			get { return Plugin.System; }
		}

		static void Start()
		{
			lock (typeof(GamePlay))
			{
				if (plugin != null)
					return;
				var game = GameHost.Sample;
				var info = PluginInfo.LoadPlugin(Path.Combine(Path.GetDirectoryName(typeof(GamePlay).Assembly.Location), "Dalverex.Plugin.dll"));
				var loaded = (CalteviaPlugin)info.CreateInstance();
				GameHost.Run(() =>
				{
					loaded.Window = game.Window;
					game.Plugin = loaded;
					loaded.GetMessage();
					loaded.InitializeComponent();
				});
				var s = loaded.System;
				StatesAtStart = Array.ConvertAll(new IDrawable[] { s.MessageFrame, s.HistoryFrame, s.Selective, s.StaffRollFrame, s.SaveFrame, s.LoadFrame, s.TitleFrame, s.CGModeFrame, s.SceneModeFrame, s.BGMModeFrame, s.TokutenModeFrame }, f => f.State);
				plugin = loaded;
			}
		}

		/// <summary>
		/// Runs n updates and draws of the host, as its timer does.
		/// </summary>
		public static void Frames(int n)
		{
			var game = GameHost.Sample;
			for (int i = 0; i < n; i++)
			{
				string error = "";
				GameHost.Run(() =>
				{
					game.Update(game.TimeManager.GameTime);
					// The host shows an error in a message box that nobody here would close, so
					// the test fails with it instead.
					error = Config.Volatile.ErrorMessage;
					Config.Volatile.ErrorMessage = "";
					game.DrawFrame();
				});
				Assert.True(error == "", error);
				Thread.Sleep(1);
			}
		}

		/// <summary>
		/// Steps frames until done holds, for at most max frames.
		/// </summary>
		public static void Until(Func<bool> done, int max = 3000, double seconds = 0)
		{
			for (int i = 0; i < max; i++)
			{
				if (done())
					return;
				Wait(seconds);
			}
			Assert.True(done(), "the game did not get there in " + max + " frames: " + System.CurrentFrame);
		}

		/// <summary>
		/// Brings the game to its title screen: plays the opening the first time, and goes back
		/// from a play as the menu's Back to Title does.
		/// </summary>
		public static void ToTitle()
		{
			var system = System;
			if (system.CurrentFrame != null && system.CurrentFrame != system.TitleFrame)
				GameHost.Run(() => Config.Volatile.BackToTitle = ConfigState.Lock);
			Until(() => system.CurrentFrame == system.TitleFrame && system.TitleFrame.Visible);
			Frames(2);
		}

		public static T Field<T>(object owner, string name)
		{
			for (var type = owner.GetType(); type != null; type = type.BaseType)
			{
				var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
					return (T)field.GetValue(owner);
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}

		/// <summary>
		/// The text records of the message window.
		/// </summary>
		public static TextRecords MessageRecords
		{
			get { return Field<caltevia.TextSheet>(Field<object>(System.MessageFrame, "manager"), "text").records; }
		}

		public static string MessageText
		{
			get
			{
				lock (MessageRecords)
					return string.Concat(MessageRecords.List.ConvertAll(s => s.Text));
			}
		}

		/// <summary>
		/// Whether the message window shows every character of its page.
		/// </summary>
		public static bool Typed
		{
			get
			{
				var records = MessageRecords;
				return records.Chars4Waits != null && records.VertexBufferEx != null && records.VertexBufferEx.PrimitiveLength == 2 * records.Chars4Waits[records.Chars4Waits.Length - 1].Count;
			}
		}

		/// <summary>
		/// Lets seconds of game time pass, then runs a frame.
		/// </summary>
		public static void Wait(double seconds)
		{
			GameHost.Run(() => GameHost.Sample.TimeManager.GameTime.TotalGameTime += (float)seconds);
			Frames(1);
		}

		static void Raise(string handler, EventArgs e)
		{
			var view = GameHost.Sample.GameView;
			GameHost.Run(() => view.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { e }));
		}

		/// <summary>
		/// Moves the pointer to x, y of the game's base size.
		/// </summary>
		public static void Hover(int x, int y)
		{
			var game = GameHost.Sample;
			GameHost.Run(() =>
			{
				var area = game.Window.GameSize;
				var view = game.GameView;
				var point = new Point((view.Width - area.Width) / 2 + x * area.Width / 800, (view.Height - area.Height) / 2 + y * area.Height / 600);
				Cursor.Position = view.PointToScreen(point);
			});
		}

		/// <summary>
		/// Presses and releases a mouse button at x, y of the game's base size.
		/// </summary>
		public static void Click(int x, int y, MouseButtons button = MouseButtons.Left, int after = 2)
		{
			Hover(x, y);
			Raise("OnMouseDown", new MouseEventArgs(button, 1, 0, 0, 0));
			Frames(1);
			Raise("OnMouseUp", new MouseEventArgs(button, 1, 0, 0, 0));
			Frames(after);
		}

		/// <summary>
		/// Turns the mouse wheel by one notch, away from the user when up.
		/// </summary>
		public static void Wheel(bool up)
		{
			Raise("OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, up ? 120 : -120));
			Frames(2);
		}

		/// <summary>
		/// Starts a new game at scene first and waits until its first page types.
		/// </summary>
		public static void Play(string first)
		{
			ToTitle();
			app.config.FirstScenario = first;
			Click(660, 295);
			Until(() => System.CurrentFrame == System.MessageFrame && MessageText.Length > 0 && PageShown("") && (!System.Actings.Empty || Typed));
		}

		/// <summary>
		/// Clicks on the message window until done holds: a click finishes the typing, or turns a
		/// page once the script waits for it.
		/// </summary>
		public static void ClickUntil(Func<bool> done)
		{
			for (int i = 0; i < 20 && !done(); i++)
			{
				Click(400, 500);
				for (int frame = 0; frame < 100 && !done(); frame++)
					Frames(1);
			}
			Assert.True(done(), "clicks did not get the game there: " + System.CurrentFrame + " " + MessageText);
		}

		/// <summary>
		/// Whether the page with text shows and its history line is written, so that the script
		/// thread no longer writes it to the play data.
		/// </summary>
		public static bool PageShown(string text)
		{
			var log = Field<caltevia.frame.HistoryDB>(System.HistoryFrame, "db").Messages;
			var last = log.Count > 0 ? log[-1] : null;
			return MessageText.Contains(text) && last != null && last.message.Contains(text);
		}

		public static void Next(string text)
		{
			ClickUntil(() => PageShown(text));
		}

		public static void Key(Keys key)
		{
			Raise("OnKeyDown", new KeyEventArgs(key));
			Frames(1);
			Raise("OnKeyUp", new KeyEventArgs(key));
			Frames(1);
		}
	}
}
