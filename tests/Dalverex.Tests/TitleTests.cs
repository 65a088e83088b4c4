/*
 * Drives the sample game from its title screen: the opening state and music, clicks on the Load
 * and Exit areas, the main form's size menus and F11/F9 shortcuts, and option changes that the
 * running game picks up through Config.CheckUpdated. The last test instead starts
 * dalverex_sample.exe under mono with its own XDG_CONFIG_HOME and waits for its log file. The
 * "Game" collection makes xUnit run these tests one at a time rather than in parallel with the
 * other tests sharing it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Dalverex.Forms;
using dalverex;
using dalverex_sample;
using Xunit;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class TitleTests
	{
		[Fact]
		public void OpeningEndsOnTheTitleWithItsMusicAtTheGamesFrameRate()
		{
			GamePlay.ToTitle();
			var system = GamePlay.System;
			Assert.Equal(DrawableState.Editable, system.TitleFrame.State);
			// The title music is identified by comparing its meta name with app.config.TitleBgm.
			GamePlay.Until(() => system.Bgm.IsPlaying() && system.Bgm.getmeta() == app.config.TitleBgm);
			Assert.Equal(Config.Current.BaseFPS, GameHost.Sample.TimeManager.Frequency);
		}

		[Fact]
		public void LoadShowsTheLoadScreenWhoseBackButtonReturnsAndExitAsksTheHostToClose()
		{
			GamePlay.ToTitle();
			var system = GamePlay.System;
			// These are click positions on the title, then on the load screen for its back button.
			GamePlay.Click(660, 331);
			Assert.Same(system.LoadFrame, system.CurrentFrame);
			GamePlay.Click(700, 575);
			Assert.Same(system.TitleFrame, system.CurrentFrame);

			GamePlay.Click(660, 403, after: 1);
			Assert.True(Config.Volatile.ShouldBeClose);
			// The flag is reset so that later tests sharing the host are not asked to close.
			Config.Volatile.ShouldBeClose = false;
		}

		/// <summary>
		/// A key pressed on the game view, as the message loop hands it on first.
		/// </summary>
		static PreProcessControlState Shortcut(Keys key)
		{
			var view = GameHost.Sample.GameView;
			var state = PreProcessControlState.MessageNotNeeded;
			// The key message is built and handed on inside GameHost.Run; state is read back only
			// after Run returns.
			GameHost.Run(() =>
			{
				// 0x100 is WM_KEYDOWN, with the key code as wParam; MessageProcessed means the
				// view consumed it as a shortcut.
				var message = Message.Create(view.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
				state = view.PreProcessControlMessage(ref message);
			});
			return state;
		}

		[Fact]
		public void MenusChangeTheWindowAndSettingsThatTheRunningGameFollows()
		{
			GamePlay.ToTitle();
			var system = GamePlay.System;
			var form = (MainForm)GameHost.Sample.Window;
			GameHost.Run(() => GamePlay.Field<ToolStripMenuItem>(form, "to960x720ToolStripMenuItem").PerformClick());
			// DoEvents lets the resize started by the menu click take effect before the sizes are
			// compared.
			GameHost.DoEvents();
			Assert.Equal(new Size(960, 720), GameHost.Sample.GameView.ClientSize);
			Assert.Equal(new Size(960, 720), Config.Current.WindowedSize);

			Assert.Equal(PreProcessControlState.MessageProcessed, Shortcut(Keys.F11));
			GameHost.DoEvents();
			Assert.Equal(FullScreenWindowState.Fullscreen, form.FullScreenWindowState);
			Assert.Equal(PreProcessControlState.MessageProcessed, Shortcut(Keys.F9));
			GameHost.DoEvents();
			Assert.Equal(FullScreenWindowState.Windowed, form.FullScreenWindowState);
			GameHost.Run(() => GamePlay.Field<ToolStripMenuItem>(form, "originalSizeToolStripMenuItem").PerformClick());
			GameHost.DoEvents();
			// The original-size item brings the view back to 800x600.
			Assert.Equal(new Size(800, 600), GameHost.Sample.GameView.ClientSize);

			GameHost.Run(() =>
			{
				// Fast sets TextWait to 14; the BGM item toggles mute, so the two clicks mute and
				// then unmute.
				GamePlay.Field<ToolStripMenuItem>(form, "fastToolStripMenuItem").PerformClick();
				Assert.Equal(14, Config.Current.TextWait);
				GamePlay.Field<ToolStripMenuItem>(form, "bgmToolStripMenuItem").PerformClick();
				Assert.True(Config.Current.BGMVolume.Muted);
			});
			// The playing sound's volume only follows the mute setting later, so the test waits
			// for it instead of asserting at once.
			GamePlay.Until(() => system.Bgm.sound != null && system.Bgm.sound.Volume == 0);
			GameHost.Run(() => GamePlay.Field<ToolStripMenuItem>(form, "bgmToolStripMenuItem").PerformClick());
			GamePlay.Until(() => system.Bgm.sound.Volume > 0);

			// What the options dialog's OK hands on: the message window takes the new opacity, and
			// the text cache of the font it replaces leaves the game's resources.
			var font = system.Font;
			GameHost.Run(() =>
			{
				Config.Current.MessageFrameOpacity = 50;
				Config.Current.TextFont = "DejaVu Serif";
				Config.CheckUpdated();
			});
			Assert.DoesNotContain(font, Game.Core.Resources);
			// A MessageFrameOpacity of 50 is expected to show as State 10 on the first
			// OpacityStatic.
			Assert.Equal(10, GamePlay.Field<Boo.Lang.List<OpacityStatic>>(system.MessageFrame, "OpacityStatics")[0].State);
		}

		[Fact]
		public void TheProgramWritesItsTraceToIgsLogInTheSaveFolder()
		{
			var home = Path.Combine(Path.GetTempPath(), "dalverex-log-" + Guid.NewGuid());
			var start = new ProcessStartInfo("mono", "dalverex_sample.exe") { WorkingDirectory = Path.GetDirectoryName(typeof(Program).Assembly.Location), UseShellExecute = false };
			// A fresh temporary XDG_CONFIG_HOME means the Dalverex/igs.log beneath it can only
			// come from this run.
			start.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
			string log = Path.Combine(home, "Dalverex", "igs.log");
			using (var program = Process.Start(start))
			{
				// Tries up to 300 times with 100 ms pauses, about 30 seconds, for the "App Begin."
				// line; the process is then killed before the final check.
				for (int i = 0; i < 300 && !(File.Exists(log) && File.ReadAllText(log).Contains("App Begin.")); i++)
					Thread.Sleep(100);
				program.Kill();
			}
			Assert.Contains("App Begin.", File.ReadAllText(log));
		}
	}
}
