/*
 * Hosts a Dalverex game that does no drawing of its own. The constructor sets the clear color,
 * timer frequency and sound, and InitGame must then create the Direct3D9 device, input and window
 * hooks. Each Update polls flags in Config.Volatile to close the window, start or skip a movie, or
 * open the options dialog, so other code requests these actions by setting flags instead of
 * calling methods. The movie and the dialog both stop direct rendering and restart it when they
 * finish.
 */
using System;
using System.Windows.Forms;

using Dalverex;
using SDX = SlimDX;

using Dalverex.Forms;
using Dalverex.Options;
using Dalverex.Sound;
using Dalverex.Plugin;

namespace dalverex_sample
{
	public class Sample: Dalverex.Game
	{
		public int AdapterID;
		/// <summary>
		/// True only while a clip started by DoPlayMovie runs, so Update does not start the same
		/// MoviePath again each frame.
		/// </summary>
		bool MoviePlaying = false;
		
		public System.Drawing.Color ClearColor	{ get; set; }
		/// <summary>
		/// Set by the menu item or by Config.Volatile.OptionFormShow, and consumed by the next
		/// Update through DoModalDialog.
		/// </summary>
		public bool ModalDialog	{ get; set; }
		
		public IPlugin Plugin { get; set; }

		public GameTime GameTime = new GameTime();


		public Sample()
		{
            ClearColor = System.Drawing.Color.FromArgb(0, 45, 50, 170);

            // OnUpdateConfig reapplies this whenever the config changes, so the timer keeps
            // following BaseFPS.
            TimeManager.Frequency = Config.Current.BaseFPS;
            Sound.Initialize();
		}

		
		public void InitGame()
		{
			var clientSize = Config.Current.WindowedSize;
			// The back buffer matches the configured windowed size, is lockable, and has no
			// depth-stencil format.
			var deviceSetting = new Dalverex.Rendering.Settings.DeviceSettings
			{
				DeviceVersion = Dalverex.Rendering.DeviceVersion.Direct3D9,
				AdapterOrdinal = AdapterID,
				Multithreaded = true,
				Windowed = true,
				BackBufferWidth = clientSize.Width,
				BackBufferHeight = clientSize.Height,
				BackBufferFormat = SDX.Direct3D9.Format.X8R8G8B8,
				DepthStencilFormat = SDX.Direct3D9.Format.Unknown,
				PresentFlags = SDX.Direct3D9.PresentFlags.LockableBackBuffer
			};

			GraphicsDeviceManager.ChangeDevice(deviceSetting);
            // Read only after ChangeDevice, because it takes the device that call created.
            Dalverex.Game.Device = GraphicsDeviceManager.Direct3D9.Device;
			Dalverex.Input.Keyboard.Initialize();
			Dalverex.Input.Mouse.Initialize();

			// The cast relies on CreateGameWindow having created a MainForm.
			var window = Window as MainForm;
			window.LoadContent();
            window.optionsToolStripMenuItem.Click += optionsToolStripMenuItem_Click;
			Config.Updated += OnUpdateConfig;
			Core.FrameStart += FrameBegin;
		}

		private void FrameBegin(object sender, EventArgs e)
		{
			// The message is shown once, then cleared so later frames do not repeat it.
			if(Config.Volatile.ErrorMessage != "")
			{
				MessageBox.Show(Config.Volatile.ErrorMessage);
				Config.Volatile.ErrorMessage = "";
			}
		}

		// ゲームウィンドウとゲームビューを作成
		protected override void CreateGameWindow(out MainFrame gamewindow,
												 out Control gameview)
		{
			var main = new MainForm();
			gamewindow = main;
			gameview = main.userControl1;
			main.FormClosed += MainForm_FormClosed;

			main.Suspend += Game_Suspend;
			main.Resume += Game_Resume;
		}

		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
            Window.Visible = false;

			Config.SaveToFile(Dalverex.Config.Base.ConfigPath);
			Plugin.ShutdownComponent();
			Sound.SystemDispose();
		}

		public override bool CheckScriptingException(Exception ex)
		{
			return true;
		}
		public override string ExceptionToString(Exception ex)
		{
			return ex.ToString();
		}

		private void DoModalDialog()
		{
			// Cleared first so one request opens the dialog once.
			ModalDialog = false;

			Window.StopDirectRendering();
			var f = new OptionForm();
			f.LoadContent();
			var result = f.ShowDialog(Window);
			f.Dispose();
			Window.RestartDirectRendering();
			// Only an OK result calls Config.CheckUpdated.
			if (result == DialogResult.OK)
			{
				Config.CheckUpdated();
			}
			// If NoMinimizeOnLostFocus changed while the window is in ExclusiveOnLostFocus mode,
			// the fullscreen deactivate handling is reset to the windowed frame.
			if (Config.Changed
				&& Config.Current.NoMinimizeOnLostFocus != Config.Prev.NoMinimizeOnLostFocus
				&& Window.FullScreenWindowState == FullScreenWindowState.ExclusiveOnLostFocus)
			{
				Window.ResetFullscreenDeactivate(MainFrame.ResetFullscreenDeactivateState.FullscreenToWindowFrame);
			}
		}

		private void DoPlayMovie()
		{
			Window.StopDirectRendering();
			// On success, ClipEnd ends the movie later. On failure, MoviePath is cleared so Update
			// does not retry every frame, and rendering restarts at once.
			if (PlayMovie(Config.Volatile.MoviePath))
			{
				MoviePlaying = true;
                DSManager.ClipEnd += Movie_ClipEnd;
			}
			else
			{
				Config.Volatile.MoviePath = "";
				MoviePlaying = false;
				MessageBox.Show("動画の再生に失敗しました。お手数ですがサポートまでご連絡ください。詳細はigs.logに出力されています。");
				Window.RestartDirectRendering();
			}
		}
		/// <summary>
		/// Undoes DoPlayMovie. Unsubscribing ClipEnd keeps handlers from piling up across movies.
		/// </summary>
		private void OnEndMovie()
		{
			Config.Volatile.MoviePath = "";
			Window.RestartDirectRendering();
			MoviePlaying = false;
            DSManager.ClipEnd -= Movie_ClipEnd;
		}
		private void Movie_ClipEnd(object sender, EventArgs e)
		{
			OnEndMovie();
		}
		/// <summary>
		/// Manual skip: the clip is stopped and closed before the shared cleanup runs.
		/// </summary>
		private void StopMovieImp()
		{
			DSManager.Stop();
			DSManager.Close();
			OnEndMovie();
			Config.Volatile.MovieClickCancel = false;
		} 
		
		
		public override void Update(GameTime gameTime)
		{
			// Renderers are told to cancel before the window closes, and the rest of the frame is
			// skipped.
			if (Config.Volatile.ShouldBeClose)
			{
				GraphicsDeviceManager.OnBeginCancelRendering(this, EventArgs.Empty);
				Window.Close();
				return;
			}

			base.Update(gameTime);

			GameTime = gameTime;

			// A non-empty MoviePath starts a movie only when none is playing.
			if (MoviePlaying == false && Config.Volatile.MoviePath != "")
			{
				DoPlayMovie();
			}
			if (MoviePlaying)
			{
				Dalverex.Input.Mouse.Refresh();
				// A press of mouse button 0 skips the movie; Refresh runs first so Pressed
				// reflects the current state.
				if (Dalverex.Input.Mouse.Pressed[0])
				{
					StopMovieImp();
				}
			}

			// The one-shot flag is moved into ModalDialog and cleared so it fires once.
			if (Config.Volatile.OptionFormShow == true)
			{
				ModalDialog = true;
				Config.Volatile.OptionFormShow = false;
			}
			if (ModalDialog == true)
			{
				DoModalDialog();
			}
		}
		protected override void Draw(GameTime gameTime)
		{
		}
		
		
		/// <summary>
		/// Sound is muted while the window is suspended and unmuted on resume.
		/// </summary>
		void Game_Suspend(object sender, EventArgs e)
		{
			AppTrace.Info("on_suspend");
			Sound.MuteSound();
		}
		void Game_Resume(object sender, EventArgs e)
		{
			AppTrace.Info("on_resume");
			Sound.UnmuteSound();
		}

		void OnUpdateConfig(object sender, EventArgs e)
		{
			TimeManager.Frequency = Config.Current.BaseFPS;
		}
		
		/// <summary>
		/// This only sets a flag, so the dialog opens from Update instead of inside the click
		/// handler.
		/// </summary>
		void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ModalDialog = true;
        }
	}
}
