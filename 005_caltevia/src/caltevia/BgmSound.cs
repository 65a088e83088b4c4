/*
 * Plays one looping background track chosen by name from storage "bgm". Start and Stop only log
 * and queue a tagged job list with SoundMaster, while StartImp and StopImp replace or stop the
 * track and may install a fade updater. The track's volume is its volume rate times CalcVolume,
 * and getmeta and setmeta save and restore the track name.
 */
namespace caltevia{

	using System;
	using System.Text;

	using Boo.Lang;
	using Dalverex.Sound;
	using Dalverex.Scripting;

	/// <summary>
	/// The background music: one looping track of storage "bgm" at a time, on the BGM volume.
	/// </summary>
	[Serializable]
	public class BgmSound : CalteviaSound{

		public BgmSound(CalteviaSystem system): base(system){
		}

		public override void UpdateVolumeState(){
			prevVolume = Dalverex.Config.Current.BGMVolume.Volume;
			prevMuted = Dalverex.Config.Current.BGMVolume.Muted;
		}

		public override double CalcVolume(){
			// Each setting is scaled by 0.01 and multiplied, so BGM 80 with master 50 gives 0.8 ×
			// 0.5 = 0.4; mute or NoUseSound gives 0.
			return
				(Dalverex.Config.Current.NoUseSound || Dalverex.Config.Current.BGMVolume.Muted) ? 0 :
				0.01 * Dalverex.Config.Current.BGMVolume.Volume *
				0.01 * Dalverex.Config.Current.MasterVolume.Volume;
		}

		public void Start(string _src){
			Start(_src, 0.0D);
		}

		public void Start(string _src, double fadein){
			CalteviaTrace.Info(new StringBuilder("BgmSound.Start! src=").Append(_src).Append(" fadein=").Append(fadein).ToString());
			system.SoundMaster.append_bgmjob(new List(new object[]{"start", _src, fadein}, true));
		}

		public void Stop(){
			Stop(0.0D);
		}

		public void Stop(double fadeout){
			CalteviaTrace.Info(new StringBuilder("BgmSound.Stop! fadeout=").Append(fadeout).ToString());
			system.SoundMaster.append_bgmjob(new List(new object[]{"stop", fadeout}, true));
		}

		/// <summary>
		/// Runs on the sound worker: the track that plays is replaced.
		/// </summary>
		public void StartImp(string _src, double fadein){
			System.IO.Stream stream = system.baggage.SoundFromFile(system.baggage.GetPathFromStorage(_src, "bgm").path);
			ClearUpdater();
			Sound sound = this.sound;
			if(sound != null){
				sound.Stop();
				sound.Dispose();
			}
			sound = Sound.FromStream(stream);
			sound.IsLoop = true;
			src = _src;
			// A fade-in starts at rate 0 and the updater raises it to 1 over fadein; without one
			// the track plays at rate 1 at once.
			if(fadein != 0){
				TypicalUpdater.fade_sound updater = new TypicalUpdater.fade_sound(system);
				updater.sound = this;
				updater.rawsound = sound;
				updater.beginrate = 0.0D;
				updater.endrate = 1.0D;
				updater.timing = fadein;
				this.updater = new dalverex.Coroutine(updater);
				SetVolumeRate(0.0D);
			}
			else SetVolumeRate(1.0D);
			sound.Volume = volumerate * CalcVolume();
			sound.Play();
			this.sound = sound;
		}

		/// <summary>
		/// Runs on the sound worker; a fade-out stops the track when it reaches silence.
		/// </summary>
		public void StopImp(double fadeout){
			// Cleared even when nothing plays, so getmeta then saves an empty name.
			src = null;
			Sound sound = this.sound;
			if(sound == null) return;
			ClearUpdater();
			if(fadeout != 0){
				TypicalUpdater.fade_sound updater = new TypicalUpdater.fade_sound(system);
				updater.sound = this;
				updater.rawsound = sound;
				// Starting from the current rate lets a stop during a fade-in fade down from where
				// it reached.
				updater.beginrate = volumerate;
				updater.endrate = 0.0D;
				updater.timing = fadeout;
				this.updater = new dalverex.Coroutine(updater);
			}
			else{
				this.sound = null;
				sound.Stop();
			}
		}

		public bool IsPlaying(){
			Sound cur = sound;
			return cur != null && !cur.EndPlaying;
		}

		public string getmeta(){
			return src as string ?? string.Empty;
		}

		public void setmeta(string data){
			// An empty name stops the music; a name restarts it with a fade-in of 1.0.
			if(string.IsNullOrEmpty(data)) Stop();
			else Start(data, 1.0D);
		}
	}
}
