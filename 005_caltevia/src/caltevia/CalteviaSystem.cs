using System;
using System.Threading;
using Dalverex;
using Dalverex.Collections;
using Dalverex.Drawing;
using dalverex;
using caltevia.frame;

namespace caltevia
{
	/// <summary>
	/// The game: owns its parts, updates and draws them as one of the engine's components, keeps
	/// the stack of frames that take input and runs the script thread.
	/// </summary>
	public class CalteviaSystem : IGameComponent
	{
		/// <summary>
		/// DrawSync and PresentSync are one object: update and draw hold it for the whole frame,
		/// and script-thread edits take it in either order without deadlocking.
		/// </summary>
		public object DrawSync { get; private set; }
		public object PresentSync { get; private set; }

		public ActingCollection Actings { get; private set; }
		public SkipManager SkipManager { get; private set; }
		public Baggage baggage;
		public GlyphCache Font { get; private set; }
		public PlayDataManager PlayData { get; private set; }
		public SoundMaster SoundMaster { get; private set; }
		public BgmSound Bgm { get; private set; }
		public SeSound Se { get; private set; }
		public VoiceSound Voice { get; private set; }
		public ScenarioManager ScenarioManager { get; private set; }
		public LayerSet ImageFrame { get; private set; }
		public MessageFrame MessageFrame { get; private set; }
		public HistoryFrame HistoryFrame { get; private set; }
		public Selective Selective { get; private set; }
		public StaffRollFrame StaffRollFrame { get; private set; }
		public SaveFrame SaveFrame { get; private set; }
		public LoadFrame LoadFrame { get; private set; }
		public TitleFrame TitleFrame { get; private set; }
		public CGModeFrame CGModeFrame { get; private set; }
		public SceneModeFrame SceneModeFrame { get; private set; }
		public BGMModeFrame BGMModeFrame { get; private set; }
		public TokutenModeFrame TokutenModeFrame { get; private set; }
		public IsnCommands Commands { get; private set; }

		protected BaseUpdater baseUpdater;
		protected System.Collections.Generic.List<IDrawable> frames = new System.Collections.Generic.List<IDrawable>();
		protected System.Collections.Generic.List<ConfigState[]> menuStates = new System.Collections.Generic.List<ConfigState[]>();
		protected IDrawable[] allFrames;
		protected object stageSync = new object();
		protected bool pulsed;
		protected long begun;
		protected long updates;
		protected bool shuttingdown;

		/// <summary>
		/// Builds the parts in the order their constructors read each other; the frames need the
		/// device. Every frame then waits at None until a PushFrame.
		/// </summary>
		public CalteviaSystem()
		{
			DrawSync = PresentSync = new object();
			Actings = new ActingCollection(this);
			SkipManager = new SkipManager();
			baggage = new Baggage();
			Font = new GlyphCache(Config.Current.TextFont);
			PlayData = new PlayDataManager(this);
			SoundMaster = new SoundMaster(this);
			Bgm = new BgmSound(this);
			Se = new SeSound(this);
			Voice = new VoiceSound(this);
			ScenarioManager = new ScenarioManager(this);
			ImageFrame = new LayerSet(this);
			baseUpdater = new BaseUpdater();
			MessageFrame = new MessageFrame(this);
			HistoryFrame = new HistoryFrame(this);
			Selective = new Selective(this);
			StaffRollFrame = new StaffRollFrame(this);
			SaveFrame = new SaveFrame(this);
			LoadFrame = new LoadFrame(this);
			TitleFrame = new TitleFrame(this);
			CGModeFrame = new CGModeFrame(this);
			SceneModeFrame = new SceneModeFrame(this);
			BGMModeFrame = new BGMModeFrame(this);
			TokutenModeFrame = new TokutenModeFrame(this);
			allFrames = new IDrawable[] { MessageFrame, HistoryFrame, Selective, StaffRollFrame, SaveFrame, LoadFrame, TitleFrame, CGModeFrame, SceneModeFrame, BGMModeFrame, TokutenModeFrame };
			foreach (IDrawable frame in allFrames)
				frame.State = DrawableState.None;
			Commands = new IsnCommands(this);
			Config.Updated += OnUpdateConfig;
		}

		/// <summary>
		/// Starts the script thread, which plays the opening and then the scenes.
		/// </summary>
		public void Start()
		{
			new Thread(ScenarioManager.run) { IsBackground = true, Name = "script" }.Start();
		}

		public void Update(GameTime gameTime)
		{
			lock (stageSync)
				begun++;
			lock (PresentSync)
			{
				baseUpdater.update();
				SoundMaster.update();
				Bgm.update();
				Se.update();
				Voice.update();
				ImageFrame.update();
				foreach (IDrawable frame in Frames())
					if (frame.State >= DrawableState.Updatable)
						frame.update();
			}
			lock (stageSync)
			{
				updates++;
				Monitor.PulseAll(stageSync);
			}
		}

		public void Draw()
		{
			lock (PresentSync)
			{
				baseUpdater.draw();
				ImageFrame.draw();
				foreach (IDrawable frame in Frames())
					if (frame.State >= DrawableState.Activated)
						frame.draw();
			}
		}

		protected IDrawable[] Frames()
		{
			lock (frames)
				return frames.ToArray();
		}

		public void PushFrame(IDrawable frame)
		{
			PushFrame(frame, true);
		}

		/// <summary>
		/// The pushed frame takes input. An exclusive frame leaves the ones below drawn only; an
		/// overlay leaves them as they are. The menu's save, load and title states from before the
		/// frame are kept for its pop.
		/// </summary>
		public void PushFrame(IDrawable frame, bool exclusive)
		{
			lock (frames)
			{
				if (exclusive)
					foreach (IDrawable below in frames)
						below.State = DrawableState.Activated;
				int at = frames.IndexOf(frame);
				if (at >= 0)
				{
					frames.RemoveAt(at);
					menuStates.RemoveAt(at);
				}
				frames.Add(frame);
				menuStates.Add(new ConfigState[] { Config.Volatile.QuickSave, Config.Volatile.QuickLoad, Config.Volatile.Save, Config.Volatile.Load, Config.Volatile.BackToTitle });
				frame.State = DrawableState.Editable;
			}
		}

		/// <summary>
		/// The top frame leaves at None, the one below takes input again, and the menu's states
		/// return to what they were before the top frame came.
		/// </summary>
		public void PopFrame()
		{
			lock (frames)
			{
				if (frames.Count == 0)
					return;
				IDrawable top = frames[frames.Count - 1];
				frames.RemoveAt(frames.Count - 1);
				ConfigState[] menu = menuStates[menuStates.Count - 1];
				menuStates.RemoveAt(menuStates.Count - 1);
				top.State = DrawableState.None;
				if (frames.Count > 0)
					frames[frames.Count - 1].State = DrawableState.Editable;
				Config.Volatile.QuickSave = menu[0];
				Config.Volatile.QuickLoad = menu[1];
				Config.Volatile.Save = menu[2];
				Config.Volatile.Load = menu[3];
				Config.Volatile.BackToTitle = menu[4];
			}
		}

		public void ClearFrame()
		{
			lock (frames)
				while (frames.Count > 0)
					PopFrame();
		}

		public IDrawable CurrentFrame
		{
			get
			{
				lock (frames)
					return frames.Count > 0 ? frames[frames.Count - 1] : null;
			}
		}

		/// <summary>
		/// Blocks the script thread until stage_pulse: a click, the end of what it waits for, or a
		/// jump to another scene.
		/// </summary>
		public void stage_wait()
		{
			lock (stageSync)
			{
				while (!pulsed && !shuttingdown)
					Monitor.Wait(stageSync);
				pulsed = false;
			}
		}

		public void stage_pulse()
		{
			lock (stageSync)
			{
				pulsed = true;
				Monitor.PulseAll(stageSync);
			}
		}

		/// <summary>
		/// The script thread's wait for its next page: a stage_pulse from before this call does not
		/// count, and the wait ends at once when done holds, which the thread that changes it
		/// follows with a stage_pulse.
		/// </summary>
		public void stage_wait(Func<bool> done)
		{
			lock (stageSync)
			{
				pulsed = false;
				while (!pulsed && !done() && !shuttingdown)
					Monitor.Wait(stageSync);
				pulsed = false;
			}
		}

		/// <summary>
		/// Blocks the script thread until the game loop has run a whole update that began after
		/// this call, so what the thread queued before is applied.
		/// </summary>
		public void WaitForNextUpdate()
		{
			lock (stageSync)
			{
				long next = begun + 1;
				while (updates < next && !shuttingdown)
					Monitor.Wait(stageSync);
			}
		}

		/// <summary>
		/// Called by the frames each update. The host's menus and dialogs reach the game through
		/// Config.Volatile's events, so nothing game-wide asks for an advance here.
		/// </summary>
		public bool UpdateState()
		{
			return false;
		}

		public void SuspendSkipping()
		{
			SkipManager.SuspendSkipping();
		}

		public void ResumeSkipping()
		{
			SkipManager.ResumeSkipping();
		}

		/// <summary>
		/// Asks the host to close the window, which shuts the game down.
		/// </summary>
		public void Exit()
		{
			Config.Volatile.ShouldBeClose = true;
		}

		/// <summary>
		/// The state of every part, for a save.
		/// </summary>
		public SystemData getmeta()
		{
			var data = new SystemData();
			data.scenarioManager = ScenarioManager.getmeta();
			data.messageFrame = MessageFrame.getmeta();
			data.selective = Selective.getmeta();
			data.voice = Voice.getmeta();
			data.se = Se.getmeta();
			data.bgm = Bgm.getmeta();
			data.imageFrame = ImageFrame.getmeta();
			return data;
		}

		/// <summary>
		/// Restores a save; the scenario goes on last, once the rest is in place.
		/// </summary>
		public void setmeta(SystemData data)
		{
			Actings.Clear();
			TitleFrame.OnTitle = false;
			MessageFrame.setmeta(data.messageFrame);
			Selective.setmeta(data.selective);
			Voice.setmeta(data.voice);
			Se.setmeta(data.se);
			Bgm.setmeta(data.bgm);
			ImageFrame.setmeta(data.imageFrame);
			HistoryFrame.setmeta();
			ScenarioManager.setmeta(data.scenarioManager);
		}

		/// <summary>
		/// The options dialog changed the settings: a new font first, then every part, then the font
		/// it replaced goes.
		/// </summary>
		protected void OnUpdateConfig(object sender, EventArgs e)
		{
			lock (PresentSync)
			{
				GlyphCache replaced = Font;
				if (Config.Current.TextFont != Config.Prev.TextFont)
					Font = new GlyphCache(Config.Current.TextFont);
				foreach (IDrawable frame in allFrames)
					frame.updateconfig();
				ImageFrame.updateconfig();
				if (replaced != Font)
					replaced.Dispose();
			}
		}

		/// <summary>
		/// Stops the script thread and the sounds, keeps what was seen and the play data, then
		/// lets the parts go.
		/// </summary>
		public void Shutdown()
		{
			Config.Updated -= OnUpdateConfig;
			ScenarioManager.shutdown();
			lock (stageSync)
			{
				shuttingdown = true;
				Monitor.PulseAll(stageSync);
			}
			SoundMaster.shutdown();
			Bgm.shutdown();
			Se.shutdown();
			Voice.shutdown();
			ScenarioManager.save_to_file();
			PlayData.finalize();
			foreach (IDrawable frame in allFrames)
				frame.shutdown();
			baggage.Dispose();
			Font.Dispose();
		}
	}
}
