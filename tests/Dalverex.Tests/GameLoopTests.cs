/*
 * Checks TimeManager.Tick's fixed-step loop: a counting component sees how many Update steps and
 * Draw calls one tick makes, and the FrameStart and FrameEnd handlers count frames, where a
 * cancelled FrameStart skips the draw and FrameEnd. Setup and teardown run on the window thread,
 * and the component, handlers and Frequency are restored afterwards for the tests that share the
 * game.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Dalverex.Collections;
using Xunit;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class GameLoopTests
	{
		/// <summary>
		/// Counts the calls the game loop makes on a component.
		/// </summary>
		class Counter : IGameComponent
		{
			public int Updates;
			public int Draws;
			public void Update(GameTime gameTime) { Updates++; }
			public void Draw() { Draws++; }
		}

		[Fact]
		public void TickRunsFixedStepUpdatesAndOneFramePerDraw()
		{
			var game = GameHost.Sample;
			var counter = new Counter();
			int starts = 0, ends = 0;
			bool cancel = false;
			CancelEventHandler start = (sender, e) => { starts++; e.Cancel = cancel; };
			System.EventHandler end = (sender, e) => ends++;

			var watch = new Stopwatch();
			GameHost.Run(() =>
			{
				// A frequency of 20 gives 50 ms steps.
				game.TimeManager.Frequency = 20;
				game.Components.Add(counter);
				game.FrameStart += start;
				game.FrameEnd += end;
				game.TimeManager.ResetElapsedTime();
				watch.Start();
				// This first tick after the reset is not measured: the counters are set to zero
				// right after it.
				game.TimeManager.Tick();
				counter.Updates = 0;
				starts = ends = 0;
			});
			try
			{
				Thread.Sleep(120);
				GameHost.Run(game.TimeManager.Tick);
				// 50 ms steps: at least the 120 ms slept, at most what the watch saw.
				Assert.InRange(counter.Updates, 2, watch.ElapsedMilliseconds / 50);
				Assert.Equal(1, counter.Draws);
				Assert.Equal(1, starts);
				Assert.Equal(1, ends);

				// With Cancel set, FrameStart still runs, but Draw and FrameEnd are skipped.
				cancel = true;
				Thread.Sleep(60);
				GameHost.Run(game.TimeManager.Tick);
				Assert.Equal(2, starts);
				Assert.Equal(1, counter.Draws);
				Assert.Equal(1, ends);
			}
			finally
			{
				GameHost.Run(() =>
				{
					game.Components.Remove(counter);
					game.FrameStart -= start;
					game.FrameEnd -= end;
					// Puts the frequency back to the configured base rate for later tests.
					game.TimeManager.Frequency = Config.Current.BaseFPS;
				});
			}
		}
	}
}
