/*
 * Base for a sound channel that is updated each frame. Each update first advances any attached
 * fade coroutine. It then sets the playing sound's volume to volumerate times the subclass's
 * CalcVolume, and finally lets the subclass record its config state. The coroutine is registered
 * in system.Actings and is removed from it once it finishes or is cleared.
 */
namespace caltevia{
	using System;
	using App = app.config;

	using Dalverex.Sound;
	using Dalverex.Scripting;

	[Serializable]
	public class CalteviaSound : LazyDrawable{

		public object src;
		public Sound sound;

		protected int prevVolume = 100;
		protected bool prevMuted;
		/// <summary>
		/// Multiplier applied on top of CalcVolume and set by SetVolumeRate; for example, 0.5 with
		/// a CalcVolume of 0.8 gives a volume of 0.4.
		/// </summary>
		protected double volumerate = 1.0D;
		protected dalverex.DrawableState state = dalverex.DrawableState.Updatable;

		public CalteviaSound(CalteviaSystem system): base(system){
		}

		public virtual double CalcVolume(){
			return 1.0D;
		}

		/// <summary>
		/// Cancels the coroutine and steps it once more under its lock, then removes it from
		/// system.Actings, so a later UpdateVolume no longer advances it.
		/// </summary>
		public virtual void ClearUpdater(){
			CalteviaSound self = this;
			if(self.Updater != null){
				var locked = self.Updater;
				lock(locked){
					self.Updater.Canceled = true;
					self.Updater.next();
					CalteviaTrace.Verbose("self.Updater: StopIteration!");
					system.Actings.Remove(this);
					self.Updater = null;
				}
			}
		}

		public virtual void UpdateVolume(){
			CalteviaSound self = this;
			Sound sound = this.sound;

			dalverex.Coroutine updater = self.Updater;
			if(updater != null){
				lock(updater){
					if(!updater.next()){
						CalteviaTrace.Verbose("self.Updater: StopIteration!");
						system.Actings.Remove(this);
						self.Updater = null;
					}
				}
			}

			if(sound == null) return;
			lock(sound){
				double nowV = sound.Volume;
				double wantV = volumerate * CalcVolume();
				// The volume is written only when it differs, so unchanged settings leave the
				// sound alone on each update.
				if(nowV != wantV) sound.Volume = wantV;
			}
		}

		public virtual void UpdateVolumeState(){
		}

		public override void update(){
			UpdateVolume();
			UpdateVolumeState();
		}

		public override void draw(){
		}

		public override void shutdown(){
			Sound sound = this.sound;
			// The field is cleared before stopping, so a second shutdown finds null and stops
			// nothing.
			this.sound = null;
			if(sound != null){
				CalteviaTrace.Info("self.sound.Stop()");
				sound.Stop();
			}
		}

		public void SetVolumeRate(double rate){
			volumerate = rate;
		}

		public override dalverex.DrawableState State {
			get {
				return state;
			}

			set {
				state = value;
			}
		}
	}
}
