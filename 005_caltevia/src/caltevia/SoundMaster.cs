/*
 * Runs one background worker, started from the thread pool in the constructor, that drains the
 * BGM, SE and voice job queues and calls the matching channel's StartImp or StopImp. Other threads
 * add jobs through the append methods, which lock a queue and then pulse stage_lock to wake the
 * worker. After a pass that finds nothing, the worker rechecks the queues under stage_lock and
 * waits there. Shutdown sets willshutdown and pulses, so the loop returns. On the frame thread,
 * update re-applies volume to the three channels when the master volume or NoUseSound changes.
 */
namespace caltevia{

	using System;
	using App = app.config;

	using dalverex.Threading;

	using Boo.Lang;
	using Boo.Lang.Runtime;
	using Dalverex.Sound;
	using Dalverex.Scripting;
	using System.Threading;

	[Serializable]
	public class SoundMaster : LazyDrawable {
		/// <summary>
		/// These are the values update last acted on. The constructor reads them from config, so
		/// the first update does nothing unless a setting has changed.
		/// </summary>
		protected int prevVolume = 100;
		protected bool prevMaster = true;

		protected Hash stage_lock = new Hash(); //binary-semaphore

		protected List bgm = new List();
		/// <summary>
		/// Each queue holds list jobs whose first item is start or stop, and the queue object
		/// doubles as the lock shared by producers and the worker.
		/// </summary>
		protected List se = new List();
		protected List voice = new List();

		protected dalverex.DrawableState state = dalverex.DrawableState.Updatable;
		protected bool willshutdown;

		public SoundMaster(CalteviaSystem system): base(system){
			prevVolume = Dalverex.Config.Current.MasterVolume.Volume;
			prevMaster = Dalverex.Config.Current.NoUseSound;
			
			ThreadPool.QueueUserWorkItem(delegate{ run(); }, this);
		}

		public void run(){
			try{
				runImp();
			}catch(Exception ex){
				CalteviaTrace.Error(ex.ToString());
				// Any exception ends the worker. It is logged and copied to the volatile error
				// message instead of escaping the pool thread.
				Dalverex.Config.Volatile.ErrorMessage = ex.ToString();
			}



		}

		public void runImp(){
			CalteviaTrace.Info("SoundWorkerMain begin!");
			// Jobs run while their queue's lock is held, so an append to that queue blocks until
			// the drain finishes. count tells whether any job ran; if so, the loop starts another
			// pass instead of waiting.
			while(true){
				int count = 0;
				lock(bgm){
					while(bgm.Count > 0){
						count++;
						List task = bgm.Pop(0) as List;
						// BGM jobs have the form [start, src, fadein] or [stop, fadeout].
						if((task[0] as string) == "start") system.Bgm.StartImp((string)task[1], RuntimeServices.UnboxDouble(task[2]));
						else if((task[0] as string) == "stop") system.Bgm.StopImp(RuntimeServices.UnboxDouble(task[1]));
						else CalteviaTrace.Error("What command for BGM ??????");
					}
				}

				lock(se){
					while(se.Count > 0){
						count++;
						List task = se.Pop(0) as List;
						if((task[0] as string) == "start") system.Se.StartImp((string)task[1], RuntimeServices.UnboxDouble(task[2]), RuntimeServices.UnboxBoolean(task[3]), RuntimeServices.UnboxInt32(task[4]));
						else if((task[0] as string) == "stop") system.Se.StopImp(RuntimeServices.UnboxDouble(task[1]), RuntimeServices.UnboxInt32(task[2]));
						else CalteviaTrace.Error("What command for SE ??????");
					}
				}

				lock(voice){
					while(voice.Count > 0){
						count++;
						List task = voice.Pop(0) as List;
						// Voice start jobs carry [start, src, nosave], and stop jobs carry [stop,
						// fadeout, index].
						if((task[0] as string) == "start") system.Voice.StartImp((string)task[1], RuntimeServices.UnboxBoolean(task[2]));
						else if((task[0] as string) == "stop") system.Voice.StopImp(RuntimeServices.UnboxDouble(task[1]), RuntimeServices.UnboxInt32(task[2]));
						else CalteviaTrace.Error("What command for Voice ??????");
					}
				}

				if(count > 0) continue;

				CalteviaTrace.Verbose("SoundWorkerMain Waiting!");
				// Recheck all three queues and the shutdown flag under the stage lock just before
				// waiting, so a job or shutdown that comes after the drain is handled now, or pulses
				// once the worker waits.
				lock(stage_lock){
				lock(bgm){
				lock(se){
				lock(voice){
					if(bgm.Count > 0 || se.Count > 0 || voice.Count > 0)
						continue;
				}}}
				if(willshutdown) return;

				this.stage_wait();
				}
				// Checked again after waking, because shutdown wakes the worker with the same
				// pulse that new jobs use.
				if(willshutdown) return;
			}
		}

		public void stage_wait(){
			CalteviaTrace.Verbose("soundmaster_wait!");
			// Monitor.Pulse wakes only a thread already waiting; the worker rechecks under this
			// lock before it waits, so no pulse sent after that check is lost.
			lock(stage_lock) Monitor.Wait(stage_lock);
			CalteviaTrace.Verbose("soundmaster_wait exit!");
		}

		public void stage_pulse(){
			lock(stage_lock) Monitor.Pulse(stage_lock);
		}

		public void append_bgmjob(object job){
			SoundMaster self = this;
			lock(bgm){
				bgm.Add(job);
			}
			self.stage_pulse();
		}

		public void append_voicejob(object job){
			this.append_voicejob(job, false);
		}

		public void append_voicejob(object job, bool with_cleared){
			SoundMaster self = this;
			lock(voice){
				// With with_cleared, voice jobs that have not yet run are discarded, so this job
				// is the next voice job handled.
				if(with_cleared) voice.Clear();
				voice.Add(job);
			}
			self.stage_pulse();
		}

		public void append_sejob(object job){
			SoundMaster self = this;
			lock(se){
				se.Add(job);
			}
			self.stage_pulse();
		}

		public override void update(){
			SoundMaster self = this;

			// For example, moving the master volume from 100 to 80 triggers one UpdateVolume and
			// stores 80; later frames then do nothing until a setting changes again.
			if(prevMaster != Dalverex.Config.Current.NoUseSound
			|| prevVolume != Dalverex.Config.Current.MasterVolume.Volume
			){
				self.UpdateVolume();
				prevVolume = Dalverex.Config.Current.MasterVolume.Volume;
				prevMaster = Dalverex.Config.Current.NoUseSound;
			}
		}

		public override void draw(){
		}

		public override void shutdown(){
			SoundMaster self = this;
			willshutdown = true;
			self.stage_pulse();
		}

		public void UpdateVolume(){
			((CalteviaSound)system.Bgm).UpdateVolume();
			((CalteviaSound)system.Voice).UpdateVolume();
			system.Se.UpdateVolume();
		}

		public List BgmTask {
			get { return bgm; }
		}

		/// <summary>
		/// The setter swaps in a new SE queue object; SeSound.Clear uses it to drop pending SE
		/// jobs.
		/// </summary>
		public List SeTask {
			get { return se; }
			set { se = value; }
		}

		public List VoiceTask {
			get { return voice; }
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
