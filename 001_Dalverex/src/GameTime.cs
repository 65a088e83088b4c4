using System;
using System.Diagnostics;

namespace Dalverex
{
	/// <summary>
	/// Times of the current frame in seconds, as TimeManager sets them.
	/// </summary>
	public class GameTime
	{
		public float TotalGameTime { get; set; }
		public float ElapsedGameTime { get; set; }
		public float TotalRealTime { get; set; }
		public float ElapsedRealTime { get; set; }
		public float FramesPerSecond { get; set; }
		public bool IsRunningSlowly { get; set; }
	}

	/// <summary>
	/// Measures real time for TimeManager; time spent suspended is left out of
	/// ElapsedAdjustedTime.
	/// </summary>
	public class GameClock
	{
		readonly Stopwatch stopwatch = Stopwatch.StartNew();
		TimeSpan lastStep;
		TimeSpan suspendedSince;
		TimeSpan suspendedTime;
		int suspendCount;

		/// <summary>
		/// Time since the clock was made.
		/// </summary>
		public TimeSpan CurrentTime
		{
			get { return stopwatch.Elapsed; }
		}

		/// <summary>
		/// Real time between the last two steps.
		/// </summary>
		public TimeSpan ElapsedTime { get; private set; }

		/// <summary>
		/// ElapsedTime less the time the clock was suspended in it.
		/// </summary>
		public TimeSpan ElapsedAdjustedTime { get; private set; }

		public void Step()
		{
			var now = stopwatch.Elapsed;
			if (suspendCount > 0)
			{
				suspendedTime += now - suspendedSince;
				suspendedSince = now;
			}
			ElapsedTime = now - lastStep;
			ElapsedAdjustedTime = ElapsedTime - suspendedTime;
			suspendedTime = TimeSpan.Zero;
			lastStep = now;
		}

		/// <summary>
		/// Suspend and Resume nest; the clock runs again when every Suspend has its Resume.
		/// </summary>
		public void Suspend()
		{
			if (suspendCount++ == 0)
				suspendedSince = stopwatch.Elapsed;
		}

		public void Resume()
		{
			if (suspendCount == 0)
				return;
			if (--suspendCount == 0)
				suspendedTime += stopwatch.Elapsed - suspendedSince;
		}
	}
}
