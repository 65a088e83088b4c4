/*
 * Plays sound effects in three indexed slots. Start and Stop only queue jobs with the SoundMaster,
 * whose worker thread later calls StartImp and StopImp to load, play, fade or stop the Sound in
 * se[index]. srcs keeps the source name and looping flag for each slot; getmeta returns this list
 * and setmeta uses it to restart looping effects. One fade coroutine is shared by all slots, so a
 * start on any slot, or a stop on an occupied slot, cancels a fade running on another. Volume
 * comes from the SE and master settings, and the parameterless UpdateVolume applies it to slot 0.
 */
namespace caltevia{

	using System;
	using System.Text;
	using App = app.config;

	using Boo.Lang;
	using Boo.Lang.Runtime;
	using Dalverex.Sound;
	using Dalverex.Scripting;

	[Serializable]
	public class SeSound : CalteviaSound{

		/// <summary>
		/// For each slot, either null or a two-item list of [source name, looping flag].
		/// </summary>
		protected List srcs;
		/// <summary>
		/// For each slot, the Sound currently owned by that slot, or null.
		/// </summary>
		protected List se;

		public SeSound(CalteviaSystem system): base(system){
			srcs = new List(new object[3], true);
			se = new List(new object[3], true);

			srcs = new List(new object[3], true);
		}


		public override void UpdateVolumeState(){
			prevVolume = Dalverex.Config.Current.SEVolume.Volume;
			prevMuted = Dalverex.Config.Current.SEVolume.Muted;
		}

		/// <summary>
		/// Percentages are scaled to fractions and multiplied: SE volume 80 and master 50 give
		/// 0.8*0.5 = 0.4. A muted SE setting or NoUseSound gives 0.
		/// </summary>
		public override double CalcVolume(){
			return 
				(Dalverex.Config.Current.NoUseSound || Dalverex.Config.Current.SEVolume.Muted) ? 0 :
				0.01 * Dalverex.Config.Current.SEVolume.Volume *
				0.01 * Dalverex.Config.Current.MasterVolume.Volume;
		}

		public override void UpdateVolume(){
			UpdateVolume(0);
		}

		public void UpdateVolume(int index){
			SeSound self = this;
			Sound sound = se[index] as Dalverex.Sound.Sound;

			if(self.Updater != null && !self.Updater.next()){
				CalteviaTrace.Verbose("self.Updater: StopIteration!");
				system.Actings.Remove(this);
				self.Updater = null;
			}

			if(sound == null) return;
			double nowV = sound.Volume;
			double wantV = volumerate * CalcVolume();
			if(nowV != wantV) sound.Volume = wantV;
		}


		public void Clear(){
			// Replaces the SoundMaster's pending SE job list, so queued starts and stops are
			// dropped instead of running after the clear.
			system.SoundMaster.SeTask = new List();

			List old = this.se;
			this.se = new List(new object[3], true);
			foreach(Dalverex.Sound.Sound sound in old){
				if(sound != null) sound.Stop();
			}
		}

		/// <summary>
		/// Forgets the source of every looping slot so getmeta stops reporting it; the playing
		/// sound itself is not stopped.
		/// </summary>
		public void ClearNormal(){
			int len = srcs.Count;
			for(int i=0; i<len; i++){
				if(RuntimeServices.ToBool(srcs[i])){
					List entry = srcs[i] as List;
					if(RuntimeServices.ToBool(entry[1])){ //looping
						srcs[i] = null;
					}
				}
			}
		}

		public override void shutdown(){
			this.Clear();
		}


		public void Start(string _src){
			Start(_src, 0, false, 0.0D);
		}

		public void Start(string _src, int index, bool looping, double fadein){
			CalteviaTrace.Info(new StringBuilder("SeDalverexSound.Sound.Begin! src=")
				.Append(_src).Append(" fadein=").Append(fadein).ToString());

			// The job layout [start, src, fadein, looping, index] matches the order in which
			// SoundMaster.runImp unpacks it.
			system.SoundMaster.append_sejob(new List(new object[]{"start", _src, fadein, looping, index}, true));
		}

		public void StartImp(string _src, double fadein, bool looping, int index){
			SeSound self = this;
			srcs[index] = new List(new object[]{_src, looping}, true);

			CalteviaTrace.Verbose(new StringBuilder("SeDalverexSound.Sound.StartImp! src=")
				.Append(_src).Append(" fadein=").Append(fadein)
				.Append(" looping=").Append(looping).Append(" index=").Append(index).ToString());

			// Resolves the source under the se storage category and opens it as a stream for
			// Sound.FromStream.
			var storage = system.baggage.GetPathFromStorage(_src, "se");
			System.IO.Stream stream = system.baggage.SoundFromFile(storage.path);

			Sound se = this.se[index] as Sound;
			if(se != null){
				CalteviaTrace.Verbose("se.second!");
				se.Stop();
				se.Dispose();
				se = Sound.FromStream(stream);
			}
			else{
				CalteviaTrace.Verbose("se.first!");
				se = Sound.FromStream(stream);
			}


			// With a fade-in, the sound starts silent and the fade_sound coroutine set below runs
			// from rate 0 to 1 over fadein. Without one, the rate is reset to 1 so the next
			// UpdateVolume applies the full config volume.
			if(fadein != 0) se.Volume = 0;
			se.Play();
			this.se[index] = se;

			self.ClearUpdater();
			if(fadein != 0){
				TypicalUpdater.fade_sound updater = new TypicalUpdater.fade_sound(system);
				updater.sound = self;
				updater.rawsound = se;
				updater.beginrate = 0.0D;
				updater.endrate = 1.0D;
				updater.timing = fadein;
				self.updater = new dalverex.Coroutine(updater);
			}
			else self.SetVolumeRate(1.0D);
			se.IsLoop = looping;

			CalteviaTrace.Verbose("End for StartImp!");
		}

		public void Stop(){
			Stop(0.0D, 0);
		}

		public void Stop(double fadeout, int index){
			CalteviaTrace.Info(new StringBuilder("SeDalverexSound.Sound.Stop! fadeout=").Append(fadeout).ToString());
			system.SoundMaster.append_sejob(new List(new object[]{"stop", fadeout, index}, true));
		}

		public void StopImp(double fadeout, int index){
			CalteviaTrace.Verbose(new StringBuilder("SeDalverexSound.Sound.StopImp! fadeout=").Append(fadeout).ToString());

			// The slot is emptied before any fade, so getmeta and a later StartImp see it as free
			// at once while the old Sound fades out.
			srcs[index] = null;

			Sound sound = this.se[index] as Sound;
			this.se[index] = null;

			if(sound == null) return;
			
			ClearUpdater();
			if(fadeout != 0){
				TypicalUpdater.fade_sound updater = new TypicalUpdater.fade_sound(system);
				updater.sound = this;
				updater.rawsound = sound;
				updater.beginrate = 1.0D;
				updater.endrate = 0.0D;
				updater.timing = fadeout;
				this.updater = new dalverex.Coroutine(updater);

			}
			else sound.Stop();
			CalteviaTrace.Verbose("End for StopImp!");
		}

		public List getmeta(){
			return srcs;
		}

		/// <summary>
		/// Stops every slot, adopts the saved list, and then re-queues only the looping entries
		/// with a fade-in of 1.0; one-shot entries are kept in srcs but are not replayed.
		/// </summary>
		public void setmeta(List data){
			SeSound self = this;
			CalteviaTrace.Verbose("SeSound.setmeta!");
			self.Clear();

			srcs = data;

			int len = srcs.Count;
			for(int i=0; i<len; i++){
				List seinfo = srcs[i] as List;
				if(seinfo != null && RuntimeServices.ToBool(seinfo[1])){//looping
					self.Start((string)seinfo[0], i, RuntimeServices.UnboxBoolean(seinfo[1]), 1.0D);
				}
			}
		}

	} //end of SeSound
}
