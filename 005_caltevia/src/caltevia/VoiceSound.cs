/*
 * Plays one voice clip at a time. SetVoice records the source and, unless voices are being
 * skipped, queues a start job that replaces any queued voice jobs. The SoundMaster worker later
 * runs StartImp, which loads the clip, replaces the current Sound and sets its volume from the
 * master, voice and per-character settings. voice_on_message and voice_is_set_in_the_shot track
 * the current message's voice, letting OnMessageBegin queue a stop and Replay restart it.
 */
namespace caltevia{

	using System;
	using System.Text;
	using Dalverex.Scripting;

	using App = app.config;

	using Boo.Lang;
	using Boo.Lang.Runtime;
	using Dalverex.Sound;

	using static Dalverex.Config;

	[Serializable]
	public class VoiceSound : CalteviaSound{

		/// <summary>
		/// Source of the current message's voice, used by Replay and getmeta; null or empty means
		/// there is none.
		/// </summary>
		protected string voice_on_message = string.Empty;
		/// <summary>
		/// Set when a voice was requested for the current message; while it is false,
		/// OnMessageBegin queues a stop.
		/// </summary>
		protected bool voice_is_set_in_the_shot;

		public VoiceSound(CalteviaSystem system): base(system){
			Volatile.VoiceInfoChanged += OnVoiceInfoChanged;
			Volatile.TestPlayChanged += OnTestPlay;
		}

		public override void UpdateVolumeState(){
			prevVolume = Current.VoiceVolume.Volume;
			prevMuted = Current.VoiceVolume.Muted;
		}

		public override double CalcVolume(){
			return CalcVolume((string)src);
		}

		/// <summary>
		/// The character is found by looking up the source's prefix of length CharVoiceIdLength in
		/// CharMap. The voice, master and character volumes are multiplied as fractions, so 80, 50
		/// and 50 give 0.8*0.5*0.5 = 0.2. Empty or unmapped sources use a character factor of 1,
		/// and any applicable mute gives 0.
		/// </summary>
		public double CalcVolume(string _src){
			return
				(Current.NoUseSound || Current.VoiceVolume.Muted) ? 0 :
				0.01 * Current.VoiceVolume.Volume *
				0.01 * Current.MasterVolume.Volume *
				(!string.IsNullOrEmpty(_src) && App.CharMap.ContainsKey(RuntimeServices.Mid(_src, 0, App.CharVoiceIdLength)) ? 
				(Current.CharacterVoices[RuntimeServices.UnboxInt32(App.CharMap[RuntimeServices.Mid(_src, 0, App.CharVoiceIdLength)])].Muted ? 0 : Current.CharacterVoices[RuntimeServices.UnboxInt32(App.CharMap[RuntimeServices.Mid(_src, 0, App.CharVoiceIdLength)])].Volume * 0.01) :
				1.0D)
				;
		}

		/// <summary>
		/// True only for a mapped character whose voice is muted or set to volume 0; StartImp then
		/// returns before loading anything.
		/// </summary>
		public bool IsMuted(string _src){
			return
			(!string.IsNullOrEmpty(_src) && App.CharMap.ContainsKey(RuntimeServices.Mid(_src, 0, App.CharVoiceIdLength)))
				? Current.CharacterVoices[RuntimeServices.UnboxInt32(App.CharMap[RuntimeServices.Mid(_src, 0, App.CharVoiceIdLength)])].Muted || Current.CharacterVoices[RuntimeServices.UnboxInt32(App.CharMap[RuntimeServices.Mid(_src, 0, App.CharVoiceIdLength)])].Volume == 0
				: false;
		}

		public bool Playing(){
			Sound cur = sound;
			return cur != null ? !cur.EndPlaying : false;
		}

		public void Replay(){
			VoiceSound self = this;
			if(!string.IsNullOrEmpty(voice_on_message)) self.SetVoice(voice_on_message, true);
		}

		public void SetVoice(object _src){
			VoiceSound self = this;
			self.SetVoice(_src, false);
		}

		/// <summary>
		/// Sources that Boo truthiness treats as false, such as null, are ignored. nosave, which
		/// Replay passes, plays the voice without recording it as this message's voice.
		/// </summary>
		public void SetVoice(object _src, bool nosave){
			if(!RuntimeServices.ToBool(_src)) return;

			this.src = _src;
			if(!nosave){
				voice_on_message = (string) _src;
				voice_is_set_in_the_shot = true;
			}

			if(App.SkipVoice){
				CalteviaTrace.Warning(new StringBuilder("ボイス[").Append(_src).Append("]の再生をスキップします").ToString());
				return;
			}

			bool skipping = system.SkipManager.VoiceSkipping();
			CalteviaTrace.Info(
			new StringBuilder("Voice.SetVoice! src=")
				.Append(_src).Append(" ").Append(skipping).ToString());

			// Passing true drops earlier voice jobs that have not run yet, so only the latest
			// request is played.
			if(!skipping){
				system.SoundMaster.append_voicejob(
					new List(new object[]{"start", _src, nosave}, true),
					true
				);
			}
		}

		public void StartImp(string _src, bool nosave){
			VoiceSound self = this;
			double vol = 1.0D;

			CalteviaTrace.Verbose(new StringBuilder("Voice.StartImp! src=")
				.Append(_src).ToString());

			this.src = _src;
			if(!nosave){
				voice_on_message = _src;
				voice_is_set_in_the_shot = true;
			}

			// A muted character returns before loading, leaving any earlier voice Sound as it was.
			if(self.IsMuted(_src)) return;



			// Voice sources are given without an extension; .ogg is appended and the file is
			// looked up under the voice storage category.
			var storage = system.baggage.GetPathFromStorage(_src + ".ogg", "voice");
			System.IO.Stream stream = system.baggage.SoundFromFile(storage.path);

			Sound sound = this.sound;
			if(sound != null){
				CalteviaTrace.Verbose("second!");
				sound.Stop();
				sound.Dispose();
				sound = Sound.FromStream(stream);
			}
			else{
				CalteviaTrace.Verbose("first!");
				sound = Sound.FromStream(stream);
			}


			if(vol != 0) sound.Volume = 0;
			else self.SetVolumeRate(1.0D);
			sound.Play();
			this.sound = sound;

			// Volume is set directly from CalcVolume for this source, not through volumerate.
			sound.Volume = self.CalcVolume(_src);

			CalteviaTrace.Verbose("End for StartImp!");
		}

		/// <summary>
		/// Forgets the remembered voice at the start of a shot. When StopVoiceOnNextMessage is on,
		/// the flag is also reset so the next message stops the voice unless it sets its own.
		/// </summary>
		public void OnBeginShot(){
			voice_on_message = null;
			if(Current.StopVoiceOnNextMessage) voice_is_set_in_the_shot = false;
		}

		public void OnMessageBegin(){
			// Queues an immediate stop when no voice was set for this message. With
			// StopVoiceOnNextMessage on, the flag is reset so each message must set its voice
			// again.
			if(!voice_is_set_in_the_shot) system.SoundMaster.append_voicejob(new List(new object[]{"stop", 0.0D, 0}, true));
			if(Current.StopVoiceOnNextMessage) voice_is_set_in_the_shot = false;
		}

		public void StopImp(double fadeout, int index){
			CalteviaTrace.Verbose(new StringBuilder("Voice.StopImp! fadeout=").Append(fadeout).ToString());

			src = null;

			Sound sound = this.sound;
			this.sound = null;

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

		/// <summary>
		/// Stops and forgets the voice at once on the calling thread, without a fade or a queued
		/// job, and cancels any fade in progress.
		/// </summary>
		public void ResetImp(){
			ClearUpdater();
			Sound sound = this.sound;
			this.sound = null;
			if(sound != null){
				sound.Stop();
				sound = null;
			}
			this.src = null;
			voice_on_message = null;
		}

		public string getmeta(){
			string rt = string.Empty;
			if(!string.IsNullOrEmpty(voice_on_message)) rt = voice_on_message;
			return rt;
		}
		
		/// <summary>
		/// The data argument is not applied; clearing voice_on_message leaves Replay and getmeta
		/// with no voice.
		/// </summary>
		public void setmeta(string data){
			CalteviaTrace.Verbose("Voice.setmeta!");
			voice_on_message = null;
		}

		/// <summary>
		/// sender carries a character id. CharMap gives its index into CharList, and item 2 of that
		/// entry is played through SetVoice as a normal voice.
		/// </summary>
		public void OnTestPlay(object sender, EventArgs e){
			VoiceSound self = this;
			string id = sender as string;
			if(id !=null){
				System.Console.WriteLine(id);
				object idx = App.CharMap[id];
				string voice = App.CharList[RuntimeServices.UnboxInt32(idx)][2] as string;
				self.SetVoice(voice, false);
			}
		}

		/// <summary>
		/// Runs the base update so the voice's volume and the recorded state follow changed
		/// settings at once.
		/// </summary>
		public void OnVoiceInfoChanged(object sender, EventArgs e){
			((CalteviaSound)this).update();
		}

	}
}
