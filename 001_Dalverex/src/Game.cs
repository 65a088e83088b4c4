using System;
using System.ComponentModel;
using System.Windows.Forms;
using SlimDX.Direct3D9;
using DShowNET;
using Dalverex.Collections;
using Dalverex.Forms;
using Dalverex.Rendering;

namespace Dalverex
{
	/// <summary>
	/// The game: owns the window, the graphics device manager, the loop timing and the resources.
	/// A host derives from it, creates the window in CreateGameWindow and calls Initialize, then
	/// Run.
	/// </summary>
	public abstract class Game
	{
		/// <summary>
		/// The running game, set by Initialize; null before.
		/// </summary>
		public static Game Core { get; private set; }

		/// <summary>
		/// The device everything draws with; drawing code also locks on it.
		/// </summary>
		public static Device Device { get; set; }

		public MainFrame Window { get; private set; }
		public Control GameView { get; private set; }
		public GraphicsDeviceManager2 GraphicsDeviceManager { get; private set; }
		public TimeManager TimeManager { get; private set; }
		public ResourceCollection Resources { get; private set; }
		public GameComponentCollection Components { get; private set; }
		public DSManager DSManager { get; private set; }

		public bool IsExiting { get; private set; }
		public bool IsSuspended { get; private set; }

		/// <summary>
		/// Keeps a full-screen window from going iconic when it loses focus.
		/// </summary>
		public bool CancelIconic { get; set; }

		/// <summary>
		/// Raised before each drawn frame; a handler that cancels it skips the frame.
		/// </summary>
		public event CancelEventHandler FrameStart;

		/// <summary>
		/// Raised after each drawn frame; the device is presented here.
		/// </summary>
		public event EventHandler FrameEnd;

		protected Game()
		{
			TimeManager = new TimeManager(this);
			Resources = new ResourceCollection();
			Components = new GameComponentCollection();
			DSManager = new DSManager();
		}

		/// <summary>
		/// Makes game the running game and builds its window and graphics device manager.
		/// </summary>
		public static void Initialize(Game game)
		{
			Core = game;

			MainFrame window;
			Control view;
			game.CreateGameWindow(out window, out view);
			game.Window = window;
			game.GameView = view;

			game.GraphicsDeviceManager = new GraphicsDeviceManager2(game);
			window.BindManager(game.GraphicsDeviceManager);
			window.Suspend += game.Window_Suspend;
			window.Resume += game.Window_Resume;
			window.FormClosed += (sender, e) => game.IsExiting = true;
		}

		protected abstract void CreateGameWindow(out MainFrame gamewindow, out Control gameview);

		public virtual void Update(GameTime gameTime)
		{
			Components.Update(gameTime);
		}

		protected abstract void Draw(GameTime gameTime);

		/// <summary>
		/// One drawn frame: FrameStart, Draw, the components, FrameEnd.
		/// </summary>
		public void DrawFrame()
		{
			var e = new CancelEventArgs();
			if (FrameStart != null)
				FrameStart(this, e);
			if (e.Cancel)
				return;

			Draw(TimeManager.GameTime);
			Components.Draw();

			if (FrameEnd != null)
				FrameEnd(this, EventArgs.Empty);
		}

		/// <summary>
		/// Runs on every new device, before LoadContent.
		/// </summary>
		protected internal virtual void Initialize()
		{
			TimeManager.Init();
		}

		protected internal virtual void LoadContent()
		{
			Resources.LoadContent();
		}

		protected internal virtual void UnloadContent()
		{
			Resources.UnloadContent();
		}

		/// <summary>
		/// Disposes every resource before the device goes.
		/// </summary>
		protected internal virtual void Dispose(bool disposing)
		{
			if (disposing)
				Resources.DisposeAll();
		}

		/// <summary>
		/// Whether an exception from the loop is one the game goes on after; it is then shown to
		/// the user through Config.Volatile.ErrorMessage.
		/// </summary>
		public virtual bool CheckScriptingException(Exception ex)
		{
			return ex is Dalverex.Scripting.DalverexScriptingException;
		}

		public virtual string ExceptionToString(Exception ex)
		{
			return ex.ToString();
		}

		/// <summary>
		/// Starts the movie at path in the game view; false when it cannot be played.
		/// </summary>
		public bool PlayMovie(string path)
		{
			return DSManager.Play(path, GameView);
		}

		public void OnGraphNotify(object sender, EventArgs e)
		{
			DSManager.HandleGraphEvent();
		}

		/// <summary>
		/// Shows the window and ticks the game from its message loop until the window closes, then
		/// releases the device.
		/// </summary>
		public void Run()
		{
			var timer = new Timer() { Interval = 1 };
			timer.Tick += (sender, e) => Tick();
			Window.Shown += (sender, e) => timer.Start();
			Window.FormClosed += (sender, e) => timer.Stop();

			TimeManager.ResetElapsedTime();
			Application.Run(Window);

			timer.Dispose();
			GraphicsDeviceManager.Dispose();
		}

		void Tick()
		{
			try
			{
				TimeManager.Tick();
			}
			catch (Exception ex)
			{
				Trace.Error(ExceptionToString(ex));
				if (!CheckScriptingException(ex))
					throw;
				Config.Volatile.ErrorMessage = ExceptionToString(ex);
			}
		}

		/// <summary>
		/// The game stops while the window is minimized or being resized, unless
		/// Config.Current.RejectSuspend keeps it running.
		/// </summary>
		void Window_Suspend(object sender, EventArgs e)
		{
			if (IsSuspended || Config.Current.RejectSuspend)
				return;
			IsSuspended = true;
			TimeManager.Suspend();
		}

		void Window_Resume(object sender, EventArgs e)
		{
			if (!IsSuspended)
				return;
			IsSuspended = false;
			TimeManager.Resume();
		}
	}
}
