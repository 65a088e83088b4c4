/*
 * Checks the Config round trip and its change tracking: a saved value is read back by Initialize,
 * CheckUpdated raises Updated once per change, RebackCurrent undoes edits made since
 * BackupCurrent, and an unparsable file falls back to defaults. Tests that touch the settings file
 * delete it and call Initialize again in finally, so later tests in the shared "Game" collection
 * start from defaults.
 */
using System;
using System.IO;
using Xunit;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class ConfigTests
	{
		[Fact]
		public void SavedSettingsAreReadBackAndChangesRaiseUpdatedOnce()
		{
			GameHost.Start();
			var path = Config.Base.ConfigPath;
			int wait = Config.Current.TextWait;
			try
			{
				// The +7 makes the saved value differ from the one held before, so the check after
				// Initialize shows it came from the file.
				Config.Current.TextWait = wait + 7;
				Config.SaveToFile(path);
				Config.Initialize();
				Assert.Equal(wait + 7, Config.Current.TextWait);
				Assert.False(Config.Changed);

				int updated = 0;
				EventHandler count = (sender, e) => updated++;
				Config.Updated += count;
				Config.CheckUpdated();
				// With nothing changed since Initialize, CheckUpdated must stay silent.
				Assert.Equal(0, updated);
				Assert.False(Config.Changed);

				Config.Current.BGMVolume.Muted = !Config.Current.BGMVolume.Muted;
				Config.CheckUpdated();
				// The second call sees no new change, so the count stays at 1; Prev then holds the
				// old Muted value.
				Config.CheckUpdated();
				Config.Updated -= count;
				Assert.Equal(1, updated);
				Assert.True(Config.Changed);
				Assert.NotEqual(Config.Prev.BGMVolume.Muted, Config.Current.BGMVolume.Muted);
			}
			finally
			{
				File.Delete(path);
				Config.Initialize();
			}
		}

		[Fact]
		public void RebackCurrentRestoresVolumesChangedThroughSharedReferences()
		{
			GameHost.Start();
			Config.BackupCurrent();
			// voice is a reference into Current, so these edits change Current itself; after
			// RebackCurrent the list entry no longer shares the flipped Muted, which the NotEqual
			// check relies on.
			var voice = Config.Current.CharacterVoices[0];
			int volume = voice.Volume;
			voice.Volume = volume / 2 + 1;
			voice.Muted = !voice.Muted;
			Config.RebackCurrent();
			Assert.Equal(volume, Config.Current.CharacterVoices[0].Volume);
			Assert.NotEqual(voice.Muted, Config.Current.CharacterVoices[0].Muted);
		}

		[Fact]
		public void UnreadableFileGivesDefaults()
		{
			GameHost.Start();
			var path = Config.Base.ConfigPath;
			try
			{
				// Text that cannot be parsed as a config file.
				File.WriteAllText(path, "<not a config");
				Config.Initialize();
				Assert.Equal(Config.Default.TextWait, Config.Current.TextWait);
			}
			finally
			{
				File.Delete(path);
				Config.Initialize();
			}
		}
	}
}
