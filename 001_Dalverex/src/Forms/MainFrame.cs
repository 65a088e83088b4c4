using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalverex.Forms
{
	/// <summary>
	/// The game's main window: a menu strip over the game view, shown windowed or over the whole
	/// screen. The game area (GameSize) keeps the aspect of BaseSize and is centred in the view.
	/// </summary>
	public class MainFrame : GameWindow
	{
		public enum ResetFullscreenDeactivateState
		{
			FullscreenToWindowFrame,
		}

		AutoHideMenuStrip menu;
		Control view;
		Size gameSize;

		// The windowed frame, kept while full screen.
		Rectangle windowedBounds;
		FormBorderStyle windowedBorderStyle;
		FormWindowState windowedState;

		public FullScreenWindowState FullScreenWindowState { get; private set; }

		/// <summary>
		/// The control that holds the game view while it is inside this window.
		/// </summary>
		public Control NormalParentForm { get; set; }

		/// <summary>
		/// A borderless form that holds the game view instead, when the frame is hidden.
		/// </summary>
		public Form DummyParentForm { get; set; }

		/// <summary>
		/// The screen size when full screen began.
		/// </summary>
		public Size PrevScreenSize { get; private set; }

		/// <summary>
		/// Raised before UserResized, while the device still has the old size.
		/// </summary>
		public event EventHandler PreUserResized;

		public MainFrame()
		{
			gameSize = BaseSize;
		}

		public Size BaseSize
		{
			get { return Config.Base.BaseSize; }
		}

		/// <summary>
		/// BaseSize in lowest terms, e.g. 4x3 for 800x600.
		/// </summary>
		public Size Aspect
		{
			get
			{
				int a = BaseSize.Width, b = BaseSize.Height;
				while (b != 0)
				{
					int r = a % b;
					a = b;
					b = r;
				}
				return new Size(BaseSize.Width / a, BaseSize.Height / a);
			}
		}

		/// <summary>
		/// The game area. Setting it in a normal window sizes the window to show exactly that
		/// area.
		/// </summary>
		public Size GameSize
		{
			get { return gameSize; }
			set
			{
				gameSize = value;
				if (FullScreenWindowState == FullScreenWindowState.Windowed && WindowState == FormWindowState.Normal)
					SetSizeByClientSize(value);
			}
		}

		/// <summary>
		/// What the window adds around the game view: frame, menu strip and borders.
		/// </summary>
		public Size FrameMargin
		{
			get
			{
				var client = view != null ? view.ClientSize : ClientSize;
				return Size - client;
			}
		}

		/// <summary>
		/// Sizes the window so that the game view's client area is size.
		/// </summary>
		public void SetSizeByClientSize(Size size)
		{
			if (view != null)
				ClientSize += size - view.ClientSize;
			else
				ClientSize = size;
			gameSize = size;
		}

		/// <summary>
		/// Lets the derived window name its menu strip, container and game view through
		/// SetWindowMenu.
		/// </summary>
		protected virtual void OnSetWindowControls()
		{
		}

		protected void SetWindowMenu(AutoHideMenuStrip menu, ToolStripContainer container, Control view)
		{
			// A tool strip panel whose strips all hid is left unmapped by Mono, so the container
			// lays out again whenever the menu shows or hides.
			if (this.menu != menu)
				menu.VisibleChanged += (sender, e) => container.PerformLayout();
			this.menu = menu;
			this.view = view;
		}

		/// <summary>
		/// Sets the frame and menu for state: a sizable (or fixed) frame with its menu, or no
		/// frame with a menu that hides itself.
		/// </summary>
		public void ResetControlStates(FullScreenWindowState state)
		{
			OnSetWindowControls();
			if (state == FullScreenWindowState.Windowed)
			{
				FormBorderStyle = Config.Current.FixedWindow ? FormBorderStyle.FixedSingle : FormBorderStyle.Sizable;
				if (menu != null)
				{
					menu.AutoHide = false;
					menu.Visible = true;
				}
			}
			else
			{
				FormBorderStyle = FormBorderStyle.None;
				if (menu != null)
					menu.AutoHide = true;
			}
		}

		public virtual void Windowed2Fullscreen()
		{
			if (FullScreenWindowState != FullScreenWindowState.Windowed)
				return;

			windowedState = WindowState;
			WindowState = FormWindowState.Normal;
			windowedBounds = Bounds;
			windowedBorderStyle = FormBorderStyle;

			var screen = Screen.FromControl(this);
			PrevScreenSize = screen.Bounds.Size;
			FullScreenWindowState = FullScreenWindowState.Fullscreen;
			ResetControlStates(FullScreenWindowState);
			Bounds = screen.Bounds;
			OnUserResized(EventArgs.Empty);
		}

		public virtual void Fullscreen2Windowed()
		{
			if (FullScreenWindowState == FullScreenWindowState.Windowed)
				return;

			FullScreenWindowState = FullScreenWindowState.Windowed;
			ResetControlStates(FullScreenWindowState);
			FormBorderStyle = windowedBorderStyle;
			Bounds = windowedBounds;
			WindowState = windowedState;
			OnUserResized(EventArgs.Empty);
		}

		/// <summary>
		/// Applies changed full-screen settings to the device.
		/// </summary>
		public void ResetFullscreen()
		{
			if (FullScreenWindowState != FullScreenWindowState.Windowed)
				OnUserResized(EventArgs.Empty);
		}

		/// <summary>
		/// Stops drawing to the device, e.g. while a modal dialog is open; RestartDirectRendering
		/// undoes it.
		/// </summary>
		public void StopDirectRendering()
		{
			Game.Core.GraphicsDeviceManager.OnBeginCancelRendering(this, EventArgs.Empty);
		}

		public void RestartDirectRendering()
		{
			Game.Core.GraphicsDeviceManager.OnEndCancelRendering(this, EventArgs.Empty);
		}

		/// <summary>
		/// Leaves the state a full-screen window takes when it loses focus.
		/// </summary>
		public void ResetFullscreenDeactivate(ResetFullscreenDeactivateState state)
		{
			if (FullScreenWindowState != FullScreenWindowState.ExclusiveOnLostFocus)
				return;
			FullScreenWindowState = FullScreenWindowState.Fullscreen;
			if (state == ResetFullscreenDeactivateState.FullscreenToWindowFrame)
				Fullscreen2Windowed();
		}

		/// <summary>
		/// A full-screen window that loses focus goes iconic, unless
		/// Config.Current.NoMinimizeOnLostFocus is set or the game cancels it.
		/// </summary>
		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			if (FullScreenWindowState == FullScreenWindowState.Fullscreen && !Config.Current.NoMinimizeOnLostFocus
				&& !(Game.Core != null && Game.Core.CancelIconic))
			{
				FullScreenWindowState = FullScreenWindowState.ExclusiveOnLostFocus;
				WindowState = FormWindowState.Minimized;
			}
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if (FullScreenWindowState == FullScreenWindowState.ExclusiveOnLostFocus)
			{
				WindowState = FormWindowState.Normal;
				FullScreenWindowState = FullScreenWindowState.Fullscreen;
			}
		}

		/// <summary>
		/// Fits the game area into the resized view before the device follows the new size.
		/// </summary>
		protected override void OnUserResized(EventArgs e)
		{
			if (PreUserResized != null)
				PreUserResized(this, e);
			if (view != null)
				gameSize = FitToAspect(view.ClientSize);
			base.OnUserResized(e);
		}

		/// <summary>
		/// The largest size of the base aspect inside area.
		/// </summary>
		Size FitToAspect(Size area)
		{
			if (area.Width * BaseSize.Height < area.Height * BaseSize.Width)
				return new Size(area.Width, area.Width * BaseSize.Height / BaseSize.Width);
			return new Size(area.Height * BaseSize.Width / BaseSize.Height, area.Height);
		}
	}
}
