/*
 * Game window base that turns Win32 messages and resize notifications into game events. These
 * cover suspend and resume around resizing and minimizing, user resizes, monitor changes, app
 * activation, power suspend and resume, and screensaver requests. WndProc and the resize overrides
 * track Minimized, Maximized, inSizeMove and cachedSize, so a restore reports a resize only when
 * the size changed outside a drag. UpdateScreen keeps Screen matched to the monitor holding the
 * window. The constructor sets a minimum size, the starting screen, an icon and a title.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dalverex.Rendering;
using Dalverex.Win32;

namespace Dalverex
{
	/// <summary>
	/// DirectX用ウィンドウクラス
	/// </summary>
	public class GameWindow : Form
	{
		private const int DefaultWidth = 800;
		private const int DefaultHeight = 600;
		private const string DefaultTitle = "Game";
		/// <summary>
		/// The size recorded on load, at drag start and after each restore that reported a resize;
		/// it is compared with Size to filter out SIZE_RESTORED messages that leave the size
		/// unchanged.
		/// </summary>
		private Size cachedSize = new Size();
		/// <summary>
		/// True between OnResizeBegin and OnResizeEnd, so a drag reports one resize at its end
		/// instead of one per restore message.
		/// </summary>
		private bool inSizeMove;

		public bool Minimized
		{
			get;
			private set;
		}

		public bool Maximized
		{
			get;
			private set;
		}

		public Screen Screen
		{
			get;
			set;
		}

		public event EventHandler Suspend;

		public event EventHandler Resume;

		/// <summary> ユーザーにリサイズされた (リサイズ終了時) としたとき </summary>
		public event EventHandler UserResized;

		/// <summary> モニタ変更後 </summary>
		public event EventHandler ScreenChanged;

		/// <summary> アクティベートを回復 </summary>
		public event EventHandler ApplicationActivated;

		/// <summary> アクティブを失った </summary>
		public event EventHandler ApplicationDeactivated;

		/// <summary> アプリケーションの実行が中断された </summary>
		public event EventHandler SystemSuspend;

		/// <summary> アプリケーションの実行が再開された </summary>
		public event EventHandler SystemResume;

		/// <summary> スクリーンセーバーが起動するときに発生します </summary>
		public event CancelEventHandler Screensaver;

		public GameWindow()
		{
			MinimumSize = new Size(200, 200);
			// Reading Handle creates the native window, so ScreenFromHandle measures a real window
			// rectangle.
			Screen = ScreenFromHandle(Handle);

			// Default window icon from resources
			Icon = GetDefaultIcon();

			// Title from assembly
			Text = GetDefaultTitle();
		}

		/// <summary>
		/// No-op here; subclasses override it to subscribe to the device manager.
		/// </summary>
		public virtual void BindManager(GraphicsDeviceManager2 gdm)
		{
		}

		protected virtual void OnSuspend(EventArgs e)
		{
			if (Suspend != null) {
				Suspend(this, e);
			}
		}

		protected virtual void OnResume(EventArgs e)
		{
			if (Resume != null) {
				Resume(this, e);
			}
		}

		protected virtual void OnUserResized(EventArgs e)
		{
			if (UserResized != null) {
				UserResized(this, e);
			}
		}

		protected virtual void OnScreenChanged(EventArgs e)
		{
			if (ScreenChanged != null) {
				ScreenChanged(this, e);
			}
		}

		protected virtual void OnApplicationActivated(EventArgs e)
		{
			if (ApplicationActivated != null) {
				ApplicationActivated(this, e);
			}
		}

		protected virtual void OnApplicationDeactivated(EventArgs e)
		{
			if (ApplicationDeactivated != null) {
				ApplicationDeactivated(this, e);
			}
		}

		protected virtual void OnSystemSuspend(EventArgs e)
		{
			if (SystemSuspend != null) {
				SystemSuspend(this, e);
			}
		}

		protected virtual void OnSystemResume(EventArgs e)
		{
			if (SystemResume != null) {
				SystemResume(this, e);
			}
		}

		protected virtual void OnScreensaver(CancelEventArgs e)
		{
			if (Screensaver != null) {
				Screensaver(this, e);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			cachedSize = Size;
		}

		protected override void OnResizeBegin(EventArgs e)
		{
			base.OnResizeBegin(e);
			inSizeMove = true;
			// Suspend covers the whole drag; OnResizeEnd raises UserResized, updates the screen,
			// then raises Resume.
			cachedSize = Size;
			OnSuspend(EventArgs.Empty);
		}

		protected override void OnResizeEnd(EventArgs e)
		{
			base.OnResizeEnd(e);
			OnUserResized(EventArgs.Empty);
			UpdateScreen();
			inSizeMove = false;
			OnResume(EventArgs.Empty);
		}
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg) {
				case (int)WindowMessages.WM_SIZE:
					// Every minimize message raises Suspend, even if the window is already
					// minimized.
					if (m.WParam == WindowConstants.SIZE_MINIMIZED) {
						Minimized = true;
						Maximized = false;
						OnSuspend(EventArgs.Empty);
					}
					else {
						var client = NativeMethods.GetClientRectangle(m.HWnd);
						// A zero-height client area is ignored and leaves Minimized and Maximized
						// unchanged.
						if (client.Height != 0) {
							if (m.WParam == WindowConstants.SIZE_MAXIMIZED) {
								// This Resume pairs with the Suspend raised on minimize.
								if (Minimized) {
									OnResume(EventArgs.Empty);
								}
								Minimized = false;
								Maximized = true;
								OnUserResized(EventArgs.Empty); // Treat this as a resize
								UpdateScreen();
							}
							else if (m.WParam == WindowConstants.SIZE_RESTORED) {
								// If we've been minimized, do everything except the resizing
								// now, and wait until the window size is restored before
								// resetting the D3D device.
								if (Minimized) {
									OnResume(EventArgs.Empty);
								}
								Minimized = false;
								Maximized = false;
								if (!inSizeMove) {
									// For example, with cachedSize 800x600, restoring from
									// minimize to 800x600 raises only Resume, while a restore to a
									// different size also raises UserResized and updates the
									// cache.
									if (Size != cachedSize) {
										OnUserResized(EventArgs.Empty);
										UpdateScreen();
										cachedSize = Size;
									}
								}
							}
						}
					}

					break;

				case (int)WindowMessages.WM_ACTIVATEAPP:
					if (m.WParam != IntPtr.Zero) {
							OnApplicationActivated(EventArgs.Empty);
					}
					else {
							OnApplicationDeactivated(EventArgs.Empty);
					}
					break;

				case (int)WindowMessages.WM_POWERBROADCAST:
					if (m.WParam == WindowConstants.PBT_APMQUERYSUSPEND) {
						OnSystemSuspend(EventArgs.Empty);
						// Returning 1 without base handling grants the suspend query after
						// subscribers are told.
						m.Result = (IntPtr)1; // force suspend
						return;
					}
					else if (m.WParam == WindowConstants.PBT_APMRESUMESUSPEND) {
						OnSystemResume(EventArgs.Empty);
						m.Result = (IntPtr)1; // force resume
						return;
					}
					break;

				case (int)WindowMessages.WM_SYSCOMMAND:
					// The low four bits are masked off before the command is compared.
					long wparam = m.WParam.ToInt64() & 0xfff0;
					if (wparam == WindowConstants.SC_MONITORPOWER || wparam == WindowConstants.SC_SCREENSAVE) {
						var e = new CancelEventArgs();
						OnScreensaver(e);
						if (e.Cancel) {
							// A zero result with no base call stops the screensaver or monitor
							// power-off when a handler sets Cancel.
							m.Result = IntPtr.Zero;
							// キャンセル！
							return;
						}
					}
					break;
			}

			base.WndProc(ref m);
		}

		private static Screen ScreenFromHandle(IntPtr windowHandle)
		{
			Rectangle windowRectangle = NativeMethods.GetWindowRectangle(windowHandle);

			// Use the screen that contains the largest part of the window.
			Screen currentScreen = null;
			// Only overlaps with positive area count, so a window that touches no screen falls
			// back to the primary screen.
			int maxArea = 0;

			foreach (Screen screen in Screen.AllScreens) // find nearest screen
			{
				var intersection = Rectangle.Intersect(windowRectangle, screen.Bounds);
				int area = intersection.Width * intersection.Height;
				if (area > maxArea) {
					maxArea = area;
					currentScreen = screen;
				}
			}

			if (currentScreen == null) {
				currentScreen = Screen.PrimaryScreen;
			}

			return currentScreen;
		}

		private void UpdateScreen()
		{
			var screen = Screen.FromHandle(Handle);
			// Screens are compared by DeviceName, so a new Screen object for the same monitor
			// raises nothing.
			if (Screen == null || Screen.DeviceName != screen.DeviceName) {
				Screen = screen;
				if (Screen != null) {
					OnScreenChanged(EventArgs.Empty);
				}
			}
		}

		private static string GetAssemblyTitle(Assembly assembly)
		{
			if (assembly == null) {
				return null;
			}
			// Title from assembly
			object[] title = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), true);
			// Takes the first AssemblyTitleAttribute found, inherited ones included.
			if (title != null && title.Length > 0) {
				return ((AssemblyTitleAttribute)title[0]).Title;
			}

			return null;
		}

		private static string GetDefaultTitle()
		{
			string title = GetAssemblyTitle(Assembly.GetEntryAssembly());
			// A null or empty title falls through to the executable name, then to DefaultTitle.
			if (!string.IsNullOrEmpty(title)) {
				return title;
			}

			// Title from process
			try {
				// Only ArgumentNullException and UriFormatException fall back to DefaultTitle;
				// other exceptions propagate.
				var uri = new Uri(Application.ExecutablePath);
				return Path.GetFileNameWithoutExtension(uri.LocalPath);
			}
			catch (ArgumentNullException) {
			}
			catch (UriFormatException) {
			}

			return DefaultTitle;
		}

		private static Icon GetDefaultIcon()
		{
			// Clone gives the form its own Icon instance rather than the shared resource object.
			return (Icon)Dalverex.Properties.Resources.dalverex_icon.Clone();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// GameWindow
			// 
			this.ClientSize = new System.Drawing.Size(284, 263);
			this.Name = "GameWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
	}
}
