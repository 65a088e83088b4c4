/*
 * Checks the history window by writing a scene of numbered pages with TestScenario, reading them
 * with GamePlay, and looking at which pages the history frame's text records hold. ReadPages
 * builds and plays the scene, Log joins the history frame's text, and Shows tests that exactly one
 * run of pages is listed, oldest first. Both tests use the one shared game, and ReadPages restarts
 * the play through GamePlay.Play and its ToTitle, so each read starts from a new game.
 */
using System.Linq;
using System.Windows.Forms;
using Boo.Lang;
using Xunit;
using static Dalverex.Tests.TestScenario;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class HistoryTests
	{
		/// <summary>
		/// Reads count pages, the one numbered spoken with a voice.
		/// </summary>
		static void ReadPages(int count = 8, int spoken = 3)
		{
			// The first item is the label that GamePlay.Play below starts as "92_log.start".
			var start = new List { "start" };
			for (int i = 1; i <= count; i++)
				start.Add(i == spoken ? Page("記録" + i, "アイラ", "c01_0001") : Page("記録" + i));
			Write("92_log", start.ToArray());
			GamePlay.Play("92_log.start");
			// Play already waits for page 1 to show, so clicking starts at page 2; each Next also
			// waits for that page's history line to be written.
			for (int i = 2; i <= count; i++)
				GamePlay.Next("記録" + i);
		}

		static string Log
		{
			get
			{
				var records = GamePlay.Field<caltevia.TextSheet>(GamePlay.Field<object>(GamePlay.System.HistoryFrame, "manager"), "text").records;
				return string.Concat(records.List.Select(s => s.Text));
			}
		}

		static bool Shows(int first, int last)
		{
			string log = Log;
			// Only pages 1 to 8 are checked: with 8 pages read, Shows(4, 8) means pages 4 to 8 are
			// listed, none of 1 to 3, and 4 comes before 8.
			return Enumerable.Range(1, 8).All(i => log.Contains("記録" + i) == (first <= i && i <= last)) && log.IndexOf("記録" + first) < log.IndexOf("記録" + last);
		}

		[Fact]
		public void HistoryShowsFiveReadPagesNewestLastAndMovesThroughThem()
		{
			var system = GamePlay.System;
			// A short read with page 2 voiced comes first, so that the second history row can be
			// clicked to replay its voice before the right click leaves.
			ReadPages(3, 2);
			GamePlay.Wheel(true);
			GamePlay.Click(160, 172);
			GamePlay.Until(() => system.Voice.sound != null && (string)system.Voice.src == "c01_0001");
			GamePlay.Click(400, 300, MouseButtons.Right);

			ReadPages();
			GamePlay.Wheel(true);
			Assert.Same(system.HistoryFrame, system.CurrentFrame);
			Assert.True(Shows(4, 8));
			// From the newest five, these clicks move to 3..7 and then to the oldest five; the row
			// at 160, 272 is then page 3, the voiced one.
			GamePlay.Click(740, 75);
			Assert.True(Shows(3, 7));
			GamePlay.Click(740, 115);
			Assert.True(Shows(1, 5));
			GamePlay.Click(160, 272);
			GamePlay.Until(() => system.Voice.sound != null && (string)system.Voice.src == "c01_0001");
			GamePlay.Click(740, 525);
			Assert.True(Shows(4, 8));
			GamePlay.Click(740, 485);
			Assert.True(Shows(4, 8));
			GamePlay.Click(750, 260);
			Assert.True(Shows(1, 5));
			// Quick save is disabled while the history is open and is enabled again once it
			// closes.
			Assert.Equal(ConfigState.Disable, Config.Volatile.QuickSave);
			GamePlay.Click(740, 565);
			Assert.Same(system.MessageFrame, system.CurrentFrame);
			Assert.Equal(ConfigState.Enable, Config.Volatile.QuickSave);
		}

		[Fact]
		public void HistoryOpensFromMenuAndKeyAndClosesByRightClickOrPastEitherEnd()
		{
			ReadPages();
			var system = GamePlay.System;
			GameHost.Run(() => Config.Volatile.ViewLog = ConfigState.Use);
			GamePlay.Frames(2);
			Assert.Same(system.HistoryFrame, system.CurrentFrame);
			GamePlay.Click(400, 300, MouseButtons.Right);
			Assert.Same(system.MessageFrame, system.CurrentFrame);

			// The first PageUp opens the history at the newest five; two more reach the oldest
			// five, a wheel notch down moves one page on, and a wheel down past the newest page
			// closes it.
			GamePlay.Key(Keys.PageUp);
			Assert.Same(system.HistoryFrame, system.CurrentFrame);
			GamePlay.Key(Keys.PageUp);
			GamePlay.Key(Keys.PageUp);
			Assert.True(Shows(1, 5));
			GamePlay.Wheel(false);
			Assert.True(Shows(2, 6));
			GamePlay.Key(Keys.PageDown);
			Assert.True(Shows(4, 8));
			GamePlay.Wheel(false);
			Assert.Same(system.MessageFrame, system.CurrentFrame);
		}
	}
}
