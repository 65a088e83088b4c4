using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Dalverex.Rendering;
using dalverex_sample;

namespace Dalverex.Tests
{
	/// <summary>
	/// Starts the host's game as Program.Main does, without the boot dialog and the plug-in, on a
	/// thread of its own that runs the window's message loop. Settings go to a temporary folder.
	/// </summary>
	static class GameHost
	{
		static Sample sample;

		public static Sample Sample
		{
			get { Start(); return sample; }
		}

		public static void Start()
		{
			lock (typeof(GameHost))
			{
				if (sample != null)
					return;
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "dalverex-tests-" + Guid.NewGuid()));
				var ready = new ManualResetEvent(false);
				Exception failure = null;
				var thread = new Thread(() =>
				{
					try
					{
						Config.BaseInitialize();
						Config.Base.CheckSaveFolder();
						Config.Initialize();
						GraphicsDeviceManager2.EnsureD3D9();
						var game = new Sample();
						Game.Initialize(game);
						game.Window.Show();
						game.InitGame();
						sample = game;
					}
					catch (Exception ex)
					{
						failure = ex;
					}
					ready.Set();
					if (failure == null)
						Application.Run();
				});
				thread.IsBackground = true;
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start();
				ready.WaitOne();
				if (failure != null)
					throw failure;
			}
		}

		/// <summary>
		/// Runs action on the game's window thread.
		/// </summary>
		public static void Run(Action action)
		{
			Sample.Window.Invoke(action);
		}

		/// <summary>
		/// Lets the window thread handle what is queued for it.
		/// </summary>
		public static void DoEvents()
		{
			Run(Application.DoEvents);
		}
	}
}
