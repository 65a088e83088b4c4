/*
 * Plays a clip from the Data folder next to the test assembly and checks when EndPlaying turns
 * true. It stays false at 150 ms, turns true by 400 ms, turns true at once after Stop, and stays
 * false while the clip loops.
 */
using System.IO;
using System.Threading;
using Xunit;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class SoundTests
	{
		static Dalverex.Sound.Sound Clip()
		{
			GameHost.Start();
			return Dalverex.Sound.Sound.FromStream(File.OpenRead(Path.Combine(Path.GetDirectoryName(typeof(SoundTests).Assembly.Location), "Data", "clip.ogg")));
		}

		[Fact]
		public void ClipEndsAfterItsLengthAndAtOnceWhenStopped()
		{
			var sound = Clip();
			sound.Play();
			// The two sleeps bracket the clip's length: still playing after 150 ms, finished by
			// 400 ms.
			Thread.Sleep(150);
			Assert.False(sound.EndPlaying);
			Thread.Sleep(250);
			Assert.True(sound.EndPlaying);

			sound.Play();
			Assert.False(sound.EndPlaying);
			sound.Stop();
			Assert.True(sound.EndPlaying);
			sound.Dispose();
		}

		[Fact]
		public void LoopingClipNeverEnds()
		{
			var sound = Clip();
			sound.IsLoop = true;
			sound.Play();
			Thread.Sleep(400);
			Assert.False(sound.EndPlaying);
			sound.Dispose();
		}
	}
}
