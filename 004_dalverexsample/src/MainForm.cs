/*
 * Runs the main game window. The constructor builds tables that tie menu items to window sizes,
 * text speeds and auto-play waits, and it keeps the menu checks in step with Config. It also moves
 * the game view between the normal content panel and an optional borderless form. Menu clicks
 * either write values to Config.Current or set Config.Volatile flags to Invoked. Config.Updated
 * and the Volatile change events come back through OnUpdateConfig and the two Update*MenuItem
 * helpers, which refresh checks and enabled states. When the borderless form is in use,
 * LocationChanged and SizeChanged keep it lined up over the content panel, and a timer fades this
 * window out while the mouse stays over the view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Dalverex;
using Dalverex.Forms;

namespace dalverex_sample
{
    #region メインフォーム
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class MainForm : MainFrame
	{
		#region 内部テーブル
		/// <summary>
		/// クライアントサイズ変更項目
		/// </summary>
		private Dictionary<ToolStripMenuItem, Size> changeSizeMap;

		/// <summary>
		/// ウィンドウモード変更項目
		/// </summary>
		private ToolStripRadioGroup<ToolStripMenuItem> windowStateGroup;

		/// <summary>
		/// フルスクリーン解像度項目
		/// </summary>
		private ToolStripRadioGroup<ToolStripMenuItem> fullscreenResolutionGroup;

		/// <summary>
		/// テキスト表示速度項目
		/// </summary>
		private Dictionary<ToolStripMenuItem, int> textSpeedMap;

		/// <summary>
		/// 自動再生速度項目
		/// </summary>
		private Dictionary<ToolStripMenuItem, int> autoPlaySpeedMap;
		#endregion

		/// <summary>
		/// 直接 Control を継承した User Control
		/// </summary>
		private Control contentPanel;

		/// <summary>
		/// Borderless form that is created by InitDummyFrame only when Config.Current.HidedFrame is
		/// on. While it exists, the game view is reparented to it in windowed mode.
		/// </summary>
		private Form dummyForm;

		/// <summary>
		/// 滑らかなフェード開始時刻[sec]、 フェード中の透明度計算用
		/// </summary>
		private double smoothFadeBegin = 5.0;

		/// <summary>
		/// 滑らかなフェード持続時間[sec]、 フェード中の透明度計算用
		/// </summary>
		private double smoothFadePeriod = 5.0;

		/// <summary>
		/// マウスがゲームウィンドウに入った
		/// </summary>
		private bool bMouseEntered;

		/// <summary>
		/// マウスがゲームウィンドウに入った時点での、ゲームプレイ時間[sec]
		/// </summary>
		private double enteredBegin;

		/// <summary>
		/// マウス移動イベントのフラグ
		/// </summary>
		private const uint MOUSEEVENTF_MOVE = 0x0001;

		#region コンストラクタ
		/// <summary>
		/// 現在の値に基づいてメニュー一覧を初期化します。
		/// </summary>
		public MainForm()
		{
			// Must run first: every menu item used in the tables below is created here, and an
			// item that was not created would be a null dictionary key.
			this.InitializeComponent();

            this.callGCToolStripMenuItem.Visible = false;

			// contentPanel and NormalParentForm both point at the container's content panel. The
			// resize, move and fullscreen handlers size and place the view's parent from it, and
			// they move the view back into it.
			this.contentPanel = this.toolStripContainer1.ContentPanel;
			this.NormalParentForm = this.toolStripContainer1.ContentPanel;

            // The designer leaves the strip with DockStyle.None; docking it to the top makes it
            // span the top panel of the container.
            this.menuStrip1.Dock = DockStyle.Top;

			// Maps each window-size item to the client size it requests. The original-size entry
			// follows Config.Base.BaseSize. The custom entry starts as 1x1 and is overwritten with
			// the measured view size when CheckCurrentWindowedSize finds no match.
			this.changeSizeMap = new Dictionary<ToolStripMenuItem, Size>()
			{
				{ this.originalSizeToolStripMenuItem, Config.Base.BaseSize },
				{ this.to640x480ToolStripMenuItem, new Size(640, 480) },
				{ this.to960x720ToolStripMenuItem, new Size(960, 720) },
				{ this.to1000x750ToolStripMenuItem, new Size(1000, 750) },
				{ this.to1200x900ToolStripMenuItem, new Size(1200, 900) },
				{ this.to1400x1050ToolStripMenuItem, new Size(1400, 1050) },
				{ this.to1600x1200ToolStripMenuItem, new Size(1600, 1200) },
				{ this.customSizeToolStripMenuItem, new Size(1, 1) }
			};

			// Radio groups: ResetEnable on one member is used to mark that item as the current
			// window mode or fullscreen resolution choice.
			this.windowStateGroup = new ToolStripRadioGroup<ToolStripMenuItem>
			{
				this.showWindowedToolStripMenuItem,
				this.showMaximizedToolStripMenuItem,
				this.showFullscreenToolStripMenuItem,
			};

			this.fullscreenResolutionGroup = new ToolStripRadioGroup<ToolStripMenuItem>
			{
				this.fixedToolStripMenuItem,
				this.nearestToolStripMenuItem,
			};

			// Values written to Config.Current.TextWait. Slow is 40, normal 20, fast 14 and
			// instant 0, so a larger number means slower text.
			this.textSpeedMap = new Dictionary<ToolStripMenuItem, int> {
				{ this.slowToolStripMenuItem, 40 },
				{ this.normalToolStripMenuItem, 20 },
				{ this.fastToolStripMenuItem, 14 },
				{ this.instantToolStripMenuItem, 0 },
			};

			// Values written to Config.Current.AutoPlayWaitForLetter, from short (14) to long
			// (40).
			this.autoPlaySpeedMap = new Dictionary<ToolStripMenuItem, int> {
				{ this.shortToolStripMenuItem, 14 },
				{ this.littleShortToolStripMenuItem, 20 },
				{ this.normalToolStripMenuItem1, 26 },
				{ this.littleLongToolStripMenuItem, 34 },
				{ this.longToolStripMenuItem, 40 },
			};

			// Subscribes to Config events before the window setup below and the final
			// OnUpdateConfig call, so changes made from now on reach the menu.
			this.RegisterEventHandlers();

			Size screenSize = Screen.PrimaryScreen.Bounds.Size;
			foreach (ToolStripMenuItem item in this.changeSizeMap.Keys)
			{
				Size size = this.changeSizeMap[item];
				// Adds FrameMargin to each size to get the outer window size. For example, on a
				// 1920x1080 primary screen the 1600x1200 entry is at least 1200 tall, which
				// exceeds 1080, so it is disabled.
				Size wSize = new Size(size.Width + this.FrameMargin.Width, this.changeSizeMap[item].Height + this.FrameMargin.Height);
				if (wSize.Width > screenSize.Width || wSize.Height > screenSize.Height)
				{
					item.Enabled = false;
				}
				if (!Config.Current.UseTransition)
				{
					// When transitions are off, an entry is disabled only if its outer size is
					// over 1024 wide and also over 768 tall. 1200x900 is disabled this way, while
					// 640x480 stays enabled.
					if (wSize.Width > 1024 && wSize.Height > 768)
					{
						item.Enabled = false;
					}
				}
			}

			//----------
			FullScreenWindowState first = FullScreenWindowState.Windowed;
			// first is set to Windowed just above, so this branch sets up the window style, the
			// game-sized client area, the saved windowed size and a centered position.
			if (first == FullScreenWindowState.Windowed)
			{
				//---------- ウィンドウ画面を表示する
				// ウィンドウのスタイルを変更します
				this.ResetControlStates(first);

				// ウィンドウの枠抜きにメインサーフェスを重ねるために、ウィンドウサイズを調整します
				this.ClientSize = this.GameSize;

				// 設定に記憶された通り、ウィンドウサイズを調整します
				this.SetSizeByClientSize(Config.Current.WindowedSize);

				// ウィンドウが最初に表示される位置を、Primaryディスプレイ中央付近に設定します
				Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
				// Centers the outer window on the primary screen with integer division. A
				// 1920x1080 screen and an 816x639 window give (552, 220).
				this.Location = new Point(screenBounds.Left + (screenBounds.Width - this.Width) / 2, screenBounds.Top + (screenBounds.Height - this.Height) / 2);
			}
			else
			{
				//---------- フルスクリーンを表示する
				// ウィンドウのスタイルを変更します
				this.ResetControlStates(FullScreenWindowState.Windowed);

				// ウィンドウの枠抜きにメインサーフェスを重ねるために、ウィンドウサイズを調整します
				this.ClientSize = this.GameSize;

				// ウィンドウサイズをゲームサイズで初期化します
				// フルスクリーン化のあとに自動調整する場合は、この初期化は不要です
				this.SetSizeByClientSize(this.GameSize);

				// ウィンドウの枠抜きにメインサーフェスが一致するように、ウィンドウサイズなどを変更します
				this.Windowed2Fullscreen();
			}
			//----------

			this.OnUpdateConfig(this, EventArgs.Empty);
		}
		#endregion

		#region イベントハンドラ登録
		/// <summary>
		/// Config.Updated drives OnUpdateConfig. Toggle states (auto, skip, sound, history) update
		/// both the check and the enabled state. Command states (save, load, quick save and load,
		/// title) update only the enabled state. Each lambda casts sender to ConfigState, so a
		/// raiser must pass the state as sender.
		/// </summary>
		public void RegisterEventHandlers()
		{
			Config.Updated += this.OnUpdateConfig;
			Config.Volatile.AutoPlayChanged += (sender, e) =>
				this.UpdateToggleMenuItem((ConfigState)sender, this.autoModeToolStripMenuItem);

			Config.Volatile.SkippingChanged += (sender, e) =>
				this.UpdateToggleMenuItem((ConfigState)sender, this.skipModeToolStripMenuItem);

			Config.Volatile.BGMPlayingChanged += (sender, e) =>
				this.UpdateToggleMenuItem((ConfigState)sender, this.bgmToolStripMenuItem);

			Config.Volatile.SEPlayingChanged += (sender, e) =>
				this.UpdateToggleMenuItem((ConfigState)sender, this.soundEffectToolStripMenuItem);

			Config.Volatile.VoicePlayingChanged += (sender, e) =>
				this.UpdateToggleMenuItem((ConfigState)sender, this.voiceToolStripMenuItem);

			Config.Volatile.ViewLogChanged += (sender, e) =>
				this.UpdateToggleMenuItem((ConfigState)sender, this.historyToolStripMenuItem);

			Config.Volatile.SaveChanged += (sender, e) =>
				this.UpdateCommandMenuItem((ConfigState)sender, this.saveToolStripMenuItem);

			Config.Volatile.LoadChanged += (sender, e) =>
				this.UpdateCommandMenuItem((ConfigState)sender, this.loadToolStripMenuItem);

			Config.Volatile.QuickSaveChanged += (sender, e) =>
				this.UpdateCommandMenuItem((ConfigState)sender, this.quickSaveToolStripMenuItem);

			Config.Volatile.QuickLoadChanged += (sender, e) =>
				this.UpdateCommandMenuItem((ConfigState)sender, this.quickLoadToolStripMenuItem);

			Config.Volatile.BackToTitleChanged += (sender, e) =>
				this.UpdateCommandMenuItem((ConfigState)sender, this.backToTitleToolStripMenuItem);
		}
		#endregion
		#region アプリケーションのロード
		/// <summary>
		/// 内容をアセットからロードします。
		/// </summary>
		public void LoadContent()
		{
			// Applies TopMost and the three mute flags from Config.Current to the menu checks and
			// the form.
			this.viewTopMostToolStripMenuItem.Checked = Config.Current.TopMost;
			this.TopMost = Config.Current.TopMost;
			this.bgmToolStripMenuItem.Checked = !Config.Current.BGMVolume.Muted;
			this.soundEffectToolStripMenuItem.Checked = !Config.Current.SEVolume.Muted;
			this.voiceToolStripMenuItem.Checked = !Config.Current.VoiceVolume.Muted;
		}

		/// <summary>
		/// Recomputes which window-size item is checked from the game view's real size. It runs
		/// only in windowed mode. An exact match checks that entry; otherwise the custom item is
		/// checked and relabelled. For example, a 1023x700 view gives "カスタム 1023x700(&amp;C)", and
		/// the map entry is updated so that clicking custom restores this size.
		/// </summary>
		private void CheckCurrentWindowedSize()
		{
			if (this.FullScreenWindowState == FullScreenWindowState.Windowed)
			{
				// Every size item is unchecked first; then the matching entry is checked, or the
				// custom item when no entry matches.
				foreach (ToolStripMenuItem item in this.changeSizeMap.Keys)
				{
					item.Checked = false;
				}
				bool isCustomSize = true;
				Size viewSize = this.userControl1.Size;
				// BaseSize is tested first so the original-size item wins when another entry has
				// the same size.
				if (viewSize == Config.Base.BaseSize)
				{
					this.originalSizeToolStripMenuItem.Checked = true;
					isCustomSize = false;
				}
				else
				{
					foreach (KeyValuePair<ToolStripMenuItem, Size> pair in this.changeSizeMap)
					{
						if (viewSize == pair.Value)
						{
							this.originalSizeToolStripMenuItem.Checked = false;
							pair.Key.Checked = true;
							isCustomSize = false;
							break;
						}
						else
						{
							pair.Key.Checked = false;
						}
					}
				}

				if (isCustomSize)
				{
					this.customSizeToolStripMenuItem.Checked = true;
					this.customSizeToolStripMenuItem.Text = String.Format("カスタム {0}x{1}(&C)", viewSize.Width, viewSize.Height);
					// Assigned after the loop, so the dictionary is not changed while it is being
					// enumerated.
					changeSizeMap[this.customSizeToolStripMenuItem] = viewSize;
				}
			}
		}
		#endregion

		#region MainFormイベントハンドラ
		/// <summary>
		/// OnSetWindowControls
		/// </summary>
		protected override void OnSetWindowControls()
		{
			// Hands the menu strip, the tool strip container and the game view to the base frame's
			// SetWindowMenu.
			this.SetWindowMenu(this.menuStrip1, this.toolStripContainer1, this.userControl1);
		}

		#region OnUpdateConfig
		/// <summary>
		/// Runs on Config.Updated and once at the end of the constructor. Mute checks and the
		/// resolution radio are always reapplied. The size, view mode, fixed border and TopMost are
		/// acted on only when Config.Current differs from Config.Prev, so an unchanged value does
		/// not trigger a switch again.
		/// </summary>
		private void OnUpdateConfig(object sender, EventArgs e)
		{
			this.bgmToolStripMenuItem.Checked = !Config.Current.BGMVolume.Muted;
			this.soundEffectToolStripMenuItem.Checked = !Config.Current.SEVolume.Muted;
			this.voiceToolStripMenuItem.Checked = !Config.Current.VoiceVolume.Muted;

			// フルスクリーン解像度変更
			if (Config.Current.ResizeOnFullscreen)
			{
				this.fullscreenResolutionGroup.ResetEnable(this.nearestToolStripMenuItem);
			}
			else
			{
				this.fullscreenResolutionGroup.ResetEnable(this.fixedToolStripMenuItem);
			}

			// ゲームサイズ変更
			if (Config.Current.WindowedSize != Config.Prev.WindowedSize)
			{
				this.GameSize = Config.Current.WindowedSize;
			}

			// 表示モード変更
			if (Config.Current.ViewMode != Config.Prev.ViewMode)
			{
				this.SetWindowState(Config.Current.ViewMode);
			}

			// サイズ固定
			if (Config.Current.FixedWindow != Config.Prev.FixedWindow)
			{
				// The fix-size handler flips the border from its present state rather than reading
				// the config, so it is called only when FixedWindow actually changed.
				this.fixSizeToolStripMenuItem_Click(this, EventArgs.Empty);
			}

			// 常に手前に表示する
			if (Config.Current.TopMost != Config.Prev.TopMost)
			{
				this.TopMost = Config.Current.TopMost;
				this.viewTopMostToolStripMenuItem.Checked = this.TopMost;
			}
		}
		#endregion

		#region MainForm_**
		/// <summary>
		/// A drag resize can leave the view at a size no entry lists, so the checks and the custom
		/// label are recomputed when the drag ends.
		/// </summary>
		private void MainForm_ResizeEnd(object sender, EventArgs e)
		{
			AppTrace.Verbose("MainForm_ResizeEnd!");
			this.CheckCurrentWindowedSize();
		}

		/// <summary>
		/// Fullscreen goes through Windowed2Fullscreen, which does nothing unless the form is
		/// currently windowed. Maximized and Window only set WindowState; values not listed are
		/// ignored.
		/// </summary>
		private void SetWindowState(WindowViewMode mode)
		{
			switch (mode)
			{
				case WindowViewMode.Fullscreen:
					this.Windowed2Fullscreen();
					break;
				case WindowViewMode.Maximized:
					this.WindowState = FormWindowState.Maximized;
					break;
				case WindowViewMode.Window:
					this.WindowState = FormWindowState.Normal;
					break;
			}
		}

		private void MainForm_Shown(object sender, EventArgs e)
		{
			AppTrace.Verbose("MainForm_Shown!");
			// Setting TopMost true and then false unless configured raises the window above others
			// once when it is first shown.
			this.TopMost = true;
			if (!Config.Current.TopMost)
			{
				this.TopMost = false;
			}
			// Lets pending window messages run before the border, size checks and starting view
			// mode are applied.
			System.Windows.Forms.Application.DoEvents();
			if (Config.Current.FixedWindow)
			{
				this.fixSizeToolStripMenuItem_Click(this, EventArgs.Empty);
			}
			this.CheckCurrentWindowedSize();
			// The starting view mode comes from Config.Volatile, not from the saved
			// Config.Current.ViewMode.
			this.SetWindowState(Config.Volatile.BeginningViewMode);

			// 初期状態がウィンドウ表示なら
			if (this.FullScreenWindowState == FullScreenWindowState.Windowed &&
				// 起動時からウィンドウの枠をなくすことになっていた
				Config.Current.HidedFrame
			) {
				// 枠なしのダミーフォームを用意します
				this.InitDummyFrame();
			}

			// 最大化状態でのResizeに対応
			this.PreUserResized += MainForm_SizeChanged;
			// Called once directly so the view's parent matches the content panel right away.
			// Later resizes reach it through PreUserResized.
			MainForm_SizeChanged(this, EventArgs.Empty);

			//---------- ゲームモニタ座標を調整
			this.MainForm_LocationChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Builds the borderless form owned by the core window. It reparents the view to the form
		/// at 0,0 with a size of 800x600, points mouse and keyboard input at the form, shows it,
		/// and starts timOpacity for the fade and screensaver ticks.
		/// </summary>
		private void InitDummyFrame()
		{
			this.dummyForm = new Form();
			this.dummyForm.Owner = Dalverex.Game.Core.Window;
			this.dummyForm.FormBorderStyle = FormBorderStyle.None;
			this.dummyForm.ShowInTaskbar = false;

			this.DummyParentForm = this.dummyForm;
			this.userControl1.Parent = this.dummyForm;
			this.userControl1.Left = 0;
			this.userControl1.Top = 0;
			this.userControl1.Width = 800;
			this.userControl1.Height = 600;
			Dalverex.Input.Mouse.OnTopWindowChanged(this.dummyForm);
			Dalverex.Input.Keyboard.OnTopWindowChanged(this.dummyForm);
			this.dummyForm.Show();

			this.timOpacity.Enabled = true;
		}

		/// <summary>
		/// Before the base switch, the view is moved back into the normal content panel, input is
		/// redirected there, the borderless form is hidden and the timer stops. This means no fade
		/// or mouse nudges happen while in fullscreen. The form is kept so Fullscreen2Windowed can
		/// reuse it.
		/// </summary>
		public override void Windowed2Fullscreen()
		{
			if (this.FullScreenWindowState != FullScreenWindowState.Windowed)
				return;

			if (this.DummyParentForm != null)
			{
				this.userControl1.Parent = this.NormalParentForm;
				this.userControl1.Left = 0;
				this.userControl1.Top = 0;
				this.userControl1.Width = 800;
				this.userControl1.Height = 600;
				Dalverex.Input.Mouse.OnTopWindowChanged(this.NormalParentForm);
				Dalverex.Input.Keyboard.OnTopWindowChanged(this.NormalParentForm);

				this.DummyParentForm.Visible = false;

				this.timOpacity.Enabled = false;
			}

			base.Windowed2Fullscreen();
		}

		public override void Fullscreen2Windowed()
		{
			if (this.FullScreenWindowState != FullScreenWindowState.Fullscreen)
				return;

			// The base switch back to windowed runs before the view is moved, so the borderless
			// form is placed against the restored window.
			base.Fullscreen2Windowed();

			if (this.DummyParentForm == null)
			{
				// A borderless form is created here only when HidedFrame is on, as at start; with it
				// off the view stays in the normal frame.
				if (Config.Current.HidedFrame)
				{
					this.InitDummyFrame();
					this.MainForm_LocationChanged(this, EventArgs.Empty);
					this.MainForm_SizeChanged(this, EventArgs.Empty);
				}
			}
			else
			{
				// Reuses the hidden form: shows it, puts the view back at 800x600, redirects input
				// to it and restarts the timer.
				this.DummyParentForm.Visible = true;
				this.userControl1.Parent = this.DummyParentForm;
				this.userControl1.Left = 0;
				this.userControl1.Top = 0;
				this.userControl1.Width = 800;
				this.userControl1.Height = 600;
				Dalverex.Input.Mouse.OnTopWindowChanged(this.DummyParentForm);
				Dalverex.Input.Keyboard.OnTopWindowChanged(this.DummyParentForm);
				this.timOpacity.Enabled = true;
			}
		}

		/// <summary>
		/// Copies the content panel's client size to whatever currently holds the game view, either
		/// the panel itself or the borderless form. Nothing happens until the core's GameView and
		/// its parent exist.
		/// </summary>
		private void MainForm_SizeChanged(object sender, EventArgs e)
		{
			if (Dalverex.Game.Core.GameView != null && Dalverex.Game.Core.GameView.Parent != null)
			{
                Dalverex.Game.Core.GameView.Parent.ClientSize = this.contentPanel.ClientSize;
			}
		}

		private void MainForm_LocationChanged(object sender, EventArgs e)
		{
			if (Dalverex.Game.Core.GameView != null && Dalverex.Game.Core.GameView.Parent != null)
			{
                // Uses the panel's top-left corner in screen coordinates, so a borderless parent
                // sits exactly over the panel when the window moves.
                Dalverex.Game.Core.GameView.Parent.Location = this.contentPanel.PointToScreen(new Point());
			}
		}

		/// <summary>
		/// Keeps the window-mode radio in step with the real state. Maximized is tested before
		/// fullscreen. In fullscreen the window-size submenu is disabled and its open drop-down is
		/// closed.
		/// </summary>
		private void MainForm_ClientSizeChanged(object sender, EventArgs e)
		{
			if (this.WindowState == FormWindowState.Maximized)
			{
				this.windowStateGroup.ResetEnable(this.showMaximizedToolStripMenuItem);
				this.windowSizeToolStripMenuItem.Enabled = true;
			}
			else if (this.FullScreenWindowState == FullScreenWindowState.Fullscreen)
			{
				this.windowStateGroup.ResetEnable(this.showFullscreenToolStripMenuItem);
				this.windowSizeToolStripMenuItem.Enabled = false;
				this.windowSizeToolStripMenuItem.HideDropDown();
			}
			else
			{
				this.windowStateGroup.ResetEnable(this.showWindowedToolStripMenuItem);
				this.windowSizeToolStripMenuItem.Enabled = true;
			}
		}

		private void MainForm_VisibleChanged(object sender, EventArgs e)
		{
		}
		#endregion
		#region ファイルメニュー項目
		/// <summary>
		/// File commands only set a Volatile flag to Invoked; acting on the request is left to
		/// whatever watches Config.Volatile.
		/// </summary>
		private void quickSaveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Config.Volatile.QuickSave = ConfigState.Invoked;
		}
		private void quickLoadToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Config.Volatile.QuickLoad = ConfigState.Invoked;
		}
		private void loadToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Config.Volatile.Load = ConfigState.Invoked;
		}
		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Config.Volatile.Save = ConfigState.Invoked;
		}
		private void backToTitleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Config.Volatile.BackToTitle = ConfigState.Invoked;
		}
		#endregion

		#region 表示メニュー項目
		/// <summary>
		/// Shared by F11 and the hidden Alt+Enter item, so both keys toggle between windowed and
		/// fullscreen. Any other state is left unchanged.
		/// </summary>
		private void fullscreenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.FullScreenWindowState == FullScreenWindowState.Windowed)
			{
				this.Windowed2Fullscreen();
			}
			else if (this.FullScreenWindowState == FullScreenWindowState.Fullscreen)
			{
				this.Fullscreen2Windowed();
			}
		}
		private void windowedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.FullScreenWindowState == FullScreenWindowState.Windowed)
			{
				this.WindowState = FormWindowState.Normal;
			}
			else if (this.FullScreenWindowState == FullScreenWindowState.Fullscreen)
			{
				// Leaving fullscreen happens first, then WindowState is set, so Normal applies to
				// the restored window.
				this.Fullscreen2Windowed();
				this.WindowState = FormWindowState.Normal;
			}
		}
		private void maximizedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.FullScreenWindowState == FullScreenWindowState.Windowed)
			{
				this.WindowState = FormWindowState.Maximized;
			}
			else if (this.FullScreenWindowState == FullScreenWindowState.Fullscreen)
			{
				this.Fullscreen2Windowed();
				this.WindowState = FormWindowState.Maximized;
			}
		}
		private void frame30ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Dalverex.Game.Core.TimeManager.Frequency = 30;
		}

		#region ウィンドウ表示時サイズ変更
		/// <summary>
		/// ゲーム画面のサイズを変更する
		/// </summary>
		/// <param name="newsize">新しいGameSize</param>
		private void ChangeGameSize(Size newsize)
		{
			// Size changes are ignored outside windowed mode; the caller still stores the size in
			// Config.
			if (Dalverex.Game.Core.Window.FullScreenWindowState != FullScreenWindowState.Windowed)
				return;

			Dalverex.Game.Core.Window.GameSize = newsize;
		}

		/// <summary>
		/// ゲーム画面サイズの変更メニューをクリックした
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">eventargs</param>
		private void OnChangeGameSize_Click(object sender, EventArgs e)
		{
			// The item is used as a key with the indexer, which throws when the clicked item is
			// not in changeSizeMap.
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			bool selected = false;
			this.ChangeGameSize(this.changeSizeMap[item]);
			// Storing the size makes OnUpdateConfig see a changed WindowedSize on the next update
			// and set GameSize again.
			Config.Current.WindowedSize = this.changeSizeMap[item];
			foreach (ToolStripMenuItem key in this.changeSizeMap.Keys)
			{
				key.Checked = (key == item);
				// selected becomes true once an item other than the custom one is checked, so the
				// custom item stays checked only when it was the clicked key.
				selected |= key.Checked && key != this.customSizeToolStripMenuItem;
			}
			this.customSizeToolStripMenuItem.Checked = !selected;
		}

		/// <summary>
		/// Toggles between a fixed single border and a sizable one, keeping the check and
		/// Config.Current.FixedWindow in step. GameSize is assigned to itself so its setter runs
		/// again under the new border.
		/// </summary>
		private void fixSizeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (FormBorderStyle == FormBorderStyle.FixedSingle)
			{
				this.fixSizeToolStripMenuItem.Checked = false;
				FormBorderStyle = FormBorderStyle.Sizable;
				Dalverex.Game.Core.Window.GameSize = Dalverex.Game.Core.Window.GameSize;
				Config.Current.FixedWindow = false;
			}
			else
			{
				// Each branch sets Checked, so the item follows the border also when
				// OnUpdateConfig calls this without a click.
				this.fixSizeToolStripMenuItem.Checked = true;
				FormBorderStyle = FormBorderStyle.FixedSingle;
				Dalverex.Game.Core.Window.GameSize = Dalverex.Game.Core.Window.GameSize;
				Config.Current.FixedWindow = true;
			}
		}
		#endregion

		#region フルスクリーン時解像度変更
		private void fixedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Both resolution items write the flag, move the radio check and call ResetFullscreen
			// so the base frame applies the choice.
			Config.Current.ResizeOnFullscreen = false;
			this.fullscreenResolutionGroup.ResetEnable(this.fixedToolStripMenuItem);
			this.ResetFullscreen();
		}
		private void nearestToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Config.Current.ResizeOnFullscreen = true;
			this.fullscreenResolutionGroup.ResetEnable(this.nearestToolStripMenuItem);
			this.ResetFullscreen();
		}
		#endregion
		#region フルスクリーン解像度変更
		private void autoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Config.Current.ResizeOnFullscreen = false;
			this.ResetFullscreen();
		}
		#endregion

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void viewTopMostToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Reads Checked as it stands when the Click handler runs and copies it to both the
			// config and the form.
			Config.Current.TopMost = this.viewTopMostToolStripMenuItem.Checked;
			this.TopMost = this.viewTopMostToolStripMenuItem.Checked;
		}
		#endregion

		#region サウンドメニュー項目
		private void bgmToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Muted is the inverse of the check. Config.CheckUpdated follows the change, and
			// OnUpdateConfig rereads the mute flags into the checks.
			Config.Current.BGMVolume.Muted = !this.bgmToolStripMenuItem.Checked;
			Config.CheckUpdated();
		}
		private void soundEffectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Config.Current.SEVolume.Muted = !this.soundEffectToolStripMenuItem.Checked;
			Config.CheckUpdated();
		}
		private void voiceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Config.Current.VoiceVolume.Muted = !this.voiceToolStripMenuItem.Checked;
			Config.CheckUpdated();
		}
		#endregion

		#region ヘルプメニュー項目
		private void viewHelpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Relative names are resolved against the current working directory and opened through
			// the shell's associated program.
			System.Diagnostics.Process.Start("manual.html");
		}

		private void readmeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("readme.txt");
		}

		private void viewHPToolStripMenuItem_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start(Dalverex.Config.Base.ProductWeb);
		}

		private void viewInstallFolderToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Opens the current working directory in a new Explorer window.
			System.Diagnostics.Process.Start("EXPLORER.EXE", "/n, .\\");
		}

		private void viewUserFolderToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Converts forward slashes to backslashes, then drops the last character, so a path
			// ending in a separator is passed to Explorer without it.
			string path = Dalverex.Config.Base.SaveFolderPath.Replace('/', '\\');
			path = path.Substring(0, path.Length - 1);
			System.Diagnostics.Process.Start("EXPLORER.EXE", String.Format("{0}", path));
		}

		private void versionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Direct rendering is stopped around the modal dialog and restarted after the dialog
			// is disposed.
			this.StopDirectRendering();
			AppInfoForm form = new AppInfoForm();
			form.ShowDialog(this);
			form.Dispose();
			this.RestartDirectRendering();
		}
		#endregion

		private void sendMailToolStripMenuItem_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start(Dalverex.Config.Base.MailPath);
		}
		private void systemInfoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("システム情報.exe");
		}

		private void changeFontToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.StopDirectRendering();
			// Config.BackupCurrent runs before the dialog opens. The dialog starts at 22 points,
			// which matches its MinSize and MaxSize, so only the face can change.
			Config.BackupCurrent();
			Font init = new Font(Config.Current.TextFont, 22f);
			this.fontDialog1.Font = init;
			DialogResult result = this.fontDialog1.ShowDialog();
			if (result == DialogResult.OK)
			{
				// A font that Config.Base.FindFont does not know needs a second OK. Cancel in
				// either dialog leaves TextFont unchanged.
				if (!Config.Base.FindFont(this.fontDialog1.Font.Name))
				{
					result = MessageBox.Show("このフォントは開発元で動作検証が行われていません。\nそれでも使用しますか？", "警告", MessageBoxButtons.OKCancel);
				}
				if (result == DialogResult.OK)
				{
					Config.Current.TextFont = this.fontDialog1.Font.Name;
					Config.CheckUpdated();
				}
			}
			// Only the name was kept, so the chosen font and init are released here.
			this.fontDialog1.Font.Dispose();
			init.Dispose();
			this.RestartDirectRendering();
		}
		#region VolatileStatus同期メソッド
		/// <summary>
		/// Config events may arrive off the UI thread. In that case the update is marshalled with a
		/// synchronous Invoke on the core window; otherwise it runs directly.
		/// </summary>
		private void UpdateToggleMenuItem(ConfigState sender, ToolStripMenuItem receiver)
		{
			if (Dalverex.Game.Core.Window.InvokeRequired)
			{
				Dalverex.Game.Core.Window.Invoke(
					new VolatileMenuItemUpdater((sender_, receiver_) => this.UpdateToggleMenuItemImpl(sender_, receiver_)),
					new object[2] { sender, receiver }
				);
			}
			else
			{
				this.UpdateToggleMenuItemImpl(sender, receiver);
			}
		}
		private delegate void VolatileMenuItemUpdater(ConfigState sender, ToolStripMenuItem receiver);
		private void UpdateToggleMenuItemImpl(ConfigState sender, ToolStripMenuItem receiver)
		{
			// Enable gives unchecked and enabled, Invoked gives checked and enabled, Disable gives
			// disabled and unchecked. Any other value leaves the item as it is.
			switch (sender)
			{
				case ConfigState.Enable:
					receiver.Checked = false;
					receiver.Enabled = true;
					break;
				case ConfigState.Invoked:
					receiver.Checked = true;
					receiver.Enabled = true;
					break;
				case ConfigState.Disable:
					receiver.Enabled = false;
					receiver.Checked = false;
					break;
			}
		}

		/// <summary>
		/// Commands have no check state. Enable and Invoked both leave the item enabled, and only
		/// Disable greys it out.
		/// </summary>
		private void UpdateCommandMenuItem(ConfigState sender, ToolStripMenuItem receiver)
		{
			switch (sender)
			{
				case ConfigState.Enable:
					receiver.Enabled = true;
					break;
				case ConfigState.Invoked:
					receiver.Enabled = true;
					break;
				case ConfigState.Disable:
					receiver.Enabled = false;
					break;
			}
		}
		#endregion

		#region シーンメニュー
		private void autoModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The item's Checked value at click time decides the request: checked means Invoked,
			// unchecked means Enable. The matching Volatile change event then reapplies the check.
			if (this.autoModeToolStripMenuItem.Checked)
			{
				Config.Volatile.AutoPlay = ConfigState.Invoked;
			}
			else
			{
				Config.Volatile.AutoPlay = ConfigState.Enable;
			}
		}
		private void skipModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.skipModeToolStripMenuItem.Checked)
			{
				Config.Volatile.Skipping = ConfigState.Invoked;
			}
			else
			{
				Config.Volatile.Skipping = ConfigState.Enable;
			}
		}
		#endregion
		#region テキストメニュー
		private void historyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.historyToolStripMenuItem.Checked)
			{
				Config.Volatile.ViewLog = ConfigState.Invoked;
			}
			else
			{
				Config.Volatile.ViewLog = ConfigState.Enable;
			}
		}
		#endregion
		#region 環境メニュー
		private void callGCToolStripMenuItem_Click(object sender, EventArgs e)
		{
			System.GC.Collect();
		}
		#endregion
		#region MenuStripイベントハンドラ
		/// <summary>
		/// In windowed mode the game is suspended while a menu is open and resumed when it closes.
		/// </summary>
		private void menuStrip1_MenuActivate(object sender, System.EventArgs e)
		{
			if (this.FullScreenWindowState == FullScreenWindowState.Windowed)
				this.OnSuspend(e);
		}

		private void menuStrip1_MenuDeactivate(object sender, System.EventArgs e)
		{
			if (this.FullScreenWindowState == FullScreenWindowState.Windowed)
				this.OnResume(e);
		}
		#endregion
		#endregion

		#region テキスト速度メニュー項目
		private void OnChangeTextSpeed_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem selectedItem = sender as ToolStripMenuItem;
			if (selectedItem != null && this.textSpeedMap.ContainsKey(selectedItem))
			{
				// For example, the fast item stores 14 in TextWait; afterwards only that item is
				// left checked.
				Config.Current.TextWait = this.textSpeedMap[selectedItem];
				Config.CheckUpdated();
				this.ChangeEnable4TextSpeed(selectedItem);
			}
		}

		private void ChangeEnable4TextSpeed(ToolStripMenuItem item)
		{
			foreach (ToolStripMenuItem speedItem in this.textSpeedMap.Keys)
			{
				if (speedItem == item)
				{
					speedItem.Checked = true;
				}
				else
				{
					speedItem.Checked = false;
				}
			}
		}
		#endregion
		#region 自動再生待ちメニュー項目
		/// <summary>
		/// 選択された自動再生待ち時間の項目だけをチェック状態にします
		/// </summary>
		/// <param name="item">選択された項目</param>
		private void ChangeEnable4AutoPlaySpeed(ToolStripMenuItem item)
		{
			foreach (ToolStripMenuItem speedItem in this.autoPlaySpeedMap.Keys)
			{
				if (speedItem == item)
				{
					speedItem.Checked = true;
				}
				else
				{
					speedItem.Checked = false;
				}
			}
		}

		/// <summary>
		/// 自動再生オプションの各項目選択時、設定を変更します
		/// </summary>
		/// <param name="sender">イベントのsender</param>
		/// <param name="e">イベント引数</param>
		private void OnChangeAutoPlaySpeed_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem selectedItem = sender as ToolStripMenuItem;
			if (selectedItem != null && autoPlaySpeedMap.ContainsKey(selectedItem))
			{
				// For example, littleLongToolStripMenuItem stores 34. Senders that are not in the
				// map are ignored.
				Config.Current.AutoPlayWaitForLetter = autoPlaySpeedMap[selectedItem];
				Config.CheckUpdated();
				this.ChangeEnable4AutoPlaySpeed(selectedItem);
			}
		}
		#endregion

		/// <summary>
		/// Each tick first nudges the mouse when the screensaver is blocked. It then changes
		/// opacity only when HidedFrame is on and the window is windowed and in the Normal state.
		/// </summary>
		private void timOpacity_Tick(object sender, EventArgs e)
		{
			// スクリーンセーバー抑止が有効なら
			if (Config.Current.RejectScreensaver)
			{
				// マウス移動イベントを送り、スクリーンセーバーを起動させない
				Dalverex.Win32.NativeMethods.mouse_event(MOUSEEVENTF_MOVE, 0, 0, 0, IntPtr.Zero);
			}

			// 枠を消す設定が有効でなければ何もしない
			if (!Config.Current.HidedFrame)
				return;

			// 通常状態のウィンドウ表示でなければ何もしない
			if (this.FullScreenWindowState != FullScreenWindowState.Windowed || this.WindowState != FormWindowState.Normal)
				return;

			// ゲーム始まって経過した時刻を取得する
			double currTime = Dalverex.Game.Core.TimeManager.GameTime.TotalGameTime;

			// もし、マウスが入っていなければ
			if (this.bMouseEntered == false)
			{
				// 不透明
				this.Opacity = 1.0;
				// Past this point the mouse is on the view. Opacity holds at 1 for smoothFadeBegin
				// seconds, then falls linearly to 0 over smoothFadePeriod. With both at 5 and
				// entry at t=10, t=17.5 gives 5 - (17.5 - 10 - 5) = 2.5 remaining, so the opacity
				// is 0.5.
				return;
			}

			// まだフェード開始前なら
			if (currTime < this.enteredBegin + this.smoothFadeBegin)
			{
				// 不透明
				this.Opacity = 1.0;
			}
			// フェードの終わりの時刻を過ぎていると
			else if (this.enteredBegin + this.smoothFadeBegin + this.smoothFadePeriod < currTime)
			{
				// 完全に透明
				this.Opacity = 0.0;
			}
			else
			{
				// 見える残りかさ = フェード期間 - (現在 - フェード開始時刻)
				double visibleremains = this.smoothFadePeriod - (currTime - this.enteredBegin - this.smoothFadeBegin);

				// 不透明度 = 見える残りかさ / フェード期間
				this.Opacity = visibleremains / this.smoothFadePeriod;
			}
		}

		/// <summary>
		/// The entry time in game seconds is the reference point for the fade in timOpacity_Tick.
		/// </summary>
		private void userControl1_MouseEnter(object sender, EventArgs e)
		{
			this.bMouseEntered = true;
			// マウスが入った時刻を記録する
			this.enteredBegin = Dalverex.Game.Core.TimeManager.GameTime.TotalGameTime;
		}

		/// <summary>
		/// Clearing the flag makes the next tick restore full opacity.
		/// </summary>
		private void userControl1_MouseLeave(object sender, EventArgs e)
		{
			this.bMouseEntered = false;
		}
	}
	#endregion
}
