/*
 * Checks the plug-in and its helpers piece by piece: that GamePlay's one-time load put the plug-in
 * into the host with every frame still at state None, how FileManager finds files, that history
 * rows reach the play data, that an image's queued changes apply in order, the values of
 * parabola_range, and that Button runs its click handler. Tests that touch game objects the window
 * thread draws run inside GameHost.Run; the others run on the test thread.
 */
using System;
using System.IO;
using System.Linq;
using Boo.Lang;
using caltevia;
using caltevia.frame;
using dalverex;
using Xunit;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class PluginTests
	{
		[Fact]
		public void PluginLoadsAndBuildsTheGameWithEveryFrameWaiting()
		{
			var plugin = GamePlay.Plugin;
			Assert.Same(GameHost.Sample.Window, plugin.Window);
			Assert.Contains(plugin.System, GameHost.Sample.Components);
			// The states were read right after InitializeComponent, before any frame was stepped.
			Assert.All(GamePlay.StatesAtStart, state => Assert.Equal(DrawableState.None, state));
		}

		[Fact]
		public void StorageFindsTheGamesFilesAndFailsForAMissingOne()
		{
			var files = new FileManager();
			Storage title = files.GetPathFromStorage("title.png", "sys");
			// The path is the data folder, then the folder asked for, then the file name; asking
			// for the same name under "bg" throws a plain Exception.
			Assert.Equal(app.config.DataFolder + "sys/title.png", title.path);
			Assert.True(File.Exists(title.path));
			Assert.Throws<Exception>(() => files.GetPathFromStorage("title.png", "bg"));
			using (var stream = files.GetFile(title.path + "2"))
				Assert.Equal(new System.IO.FileInfo(title.path).Length, stream.Length);
			Assert.Null(files.GetFile(title.path + "x"));
		}

		[Fact]
		public void HistoryRowsAreKeptInThePlayFileWithTheirMessages()
		{
			var system = GamePlay.System;
			// The play file must already exist, since the rows appended below are read back from
			// it.
			Assert.True(File.Exists(Config.Base.SaveFolderPath + "play.dat.new"));
			var message = new List { new List { "こんにちは", "normal" }, new List { "ruby", "ruby" } };
			system.HistoryFrame.AppendHistory(message, "speak", "アイラ", "c01_0001");
			system.HistoryFrame.AppendHistory(new List { new List { "next", "normal" } }, "", "", "");

			// A new HistoryDB reads the rows back from the play data, so the row is found there
			// and not only in memory; index -1 takes the last row.
			History row = new HistoryDB(system).Messages[-1];
			Assert.Equal("こんにちはruby", row.message);
			Assert.Equal("アイラ", row.speaker);
			Assert.Equal("c01_0001", row.voice);
			// The message joins the text of every part, while message_raw keeps the parts, so part
			// 1's second item is still "ruby".
			Assert.Equal("ruby", ((List)row.message_raw[1])[1]);
		}

		[Fact]
		public void AnImagesQueuedChangesRunInTheOrderTheyCame()
		{
			var image = new caltevia.Image.CalteviaImage(GamePlay.System);
			GameHost.Run(() =>
			{
				image.SetPosition(new float[] { 10, 0 }, 1, 1);
				image.SetPosition(new float[] { 20, 0 }, 1, 1);
				// Each SetPosition queues a change, and ApplyModifier returns true while more
				// remain, so the loop drains the queue and the later position, 20, is left.
				while (image.ApplyModifier()) { }
			});
			Assert.Equal(20, image.RenderSet.Location.X);
		}

		[Fact]
		public void ParabolaRangeEasesFromZeroToCount()
		{
			// Five steps give 0.4, 1.6, 3.4, 4.6 and 5: slow at both ends and ending at the count;
			// rounding to six places lets the floating values compare equal.
			Assert.Equal(new[] { 0.4, 1.6, 3.4, 4.6, 5 }, MathModule.parabola_range(5).ToArray().Select(x => Math.Round(x, 6)));
			Assert.Empty(MathModule.parabola_range(0));
			var frames = MathModule.parabola_range(60).ToArray();
			Assert.Equal(60, frames.Length);
			Assert.Equal(60, frames[59]);
			// For 60 steps every value must be larger than the one before it.
			Assert.True(frames.Zip(frames.Skip(1), (a, b) => a < b).All(rising => rising));
		}

		[Fact]
		public void ButtonRunsItsAyHandlerOnAClick()
		{
			bool ran = false;
			// The lambda is wrapped in the ay delegate type that ClickProc takes, and OnClicked
			// returns true after running it.
			var button = new Button(null, new double[2], new double[2]) { ClickProc = new CompilerGenerated.ay(() => ran = true) };
			Assert.True(button.OnClicked());
			Assert.True(ran);
		}
	}
}
