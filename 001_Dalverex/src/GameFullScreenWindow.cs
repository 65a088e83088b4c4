/*
 * Turns Win32 messages into fullscreen events: WndProc wraps the message switch and logs
 * unexpected exceptions. The switch handles lost activation in fullscreen, Alt+Enter, maximize and
 * a graph notification. bClosingFullScreenWindow links these steps: deactivation in fullscreen
 * sets it, and a later activation with a nonzero high word clears it. BindManager must run only on
 * an instance built with a Game, because it reads game.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Dalverex.Rendering;

namespace Dalverex
{
	/// <summary>
	/// DirectX用ウィンドウクラス
	/// </summary>
	public class GameFullScreenWindow : GameWindow
	{
		/// <summary>
		/// While true, any system command other than close is replayed as an activation message.
		/// </summary>
		private bool bClosingFullScreenWindow = false;
		private Game game;

		public event System.EventHandler ToFullScreen;
		public event System.EventHandler ToggleFullScreen;
		public event System.EventHandler IconicFullScreen;
		public event System.EventHandler ActivateFullScreen;
		public event System.EventHandler GraphNotify;
		public event System.ComponentModel.CancelEventHandler InactiveAsk;


		public GameFullScreenWindow()
		{
		}

		public GameFullScreenWindow(Game g) : this()
		{
			game = g;
		}

		public override void BindManager(Dalverex.Rendering.GraphicsDeviceManager2 gdm)
		{
			// Lets the manager set Cancel on InactiveAsk, which skips the activation handling
			// below.
			this.InactiveAsk += gdm.OnInactiveAsk;
			this.GraphNotify += game.OnGraphNotify;
		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			// DalverexException propagates; any other exception is logged and the message still
			// gets base handling.
			try {
				WndProcImpl(ref m);
			}
			catch (Dalverex.DalverexException) {
				throw;
			}
			catch (System.Exception ex) {
				Trace.Warning("GameFullScreenWindow::WndProc catch():");
				Trace.Error(ex.ToString());
				base.WndProc(ref m);
			}
		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		private void WndProcImpl(ref Message m)
		{
			int code;

			switch (m.Msg) {
				case 0x0006: // WM_ACTIVATE
					if (this.InactiveAsk != null) {
						CancelEventArgs cancelEvent = new CancelEventArgs();
						if (this.InactiveAsk != null) {
							this.InactiveAsk(this, cancelEvent);
						}

						if (cancelEvent.Cancel) {
							Trace.Verbose("WndProc: Focus Action Canceled");
							base.WndProc(ref m);
							return;
						}

						Trace.Verbose("message={0}", m);
					}

					// The low word holds the activation state: 0 is inactive and 1 is active; any
					// other value, such as 2, matches no case and only reaches base handling.
					code = m.WParam.ToInt32() & 0xffff;
					switch (code) {
						case 0: // WA_INACTIVE
							Trace.Verbose("WndProc: Lost Fucus");
							if (!this.game.GraphicsDeviceManager.IsWindowed) {
								// フルスクリーンモード
								bClosingFullScreenWindow = true;
								if (IconicFullScreen != null) {
									IconicFullScreen(this, System.EventArgs.Empty);
								}
							}
							break;

						case 1: // WA_ACTIVE
							Trace.Verbose("WndProc: Activate");
							if (bClosingFullScreenWindow) {
								// The high word must be nonzero to clear the flag; for example,
								// WParam 0x00010001 passes and 0x00000001 is ignored.
								if ((m.WParam.ToInt32() & 0xffff0000) == 0) {
									Trace.Verbose("WndProc: Ignore Activate without Iconic flags");
								}
								else {
									if (this.ActivateFullScreen != null) {
										this.ActivateFullScreen(this, System.EventArgs.Empty);
									}
									bClosingFullScreenWindow = false;
								}
							}
							break;
					}
					break;

				case (int)Win32.WindowMessages.WM_SYSCOMMAND:
					// Masking with 0xfff0 drops the low four bits before the command is compared.
					int type = m.WParam.ToInt32() & 0xfff0;
					// The rewritten message has WParam 2, so the recursive call finds no matching
					// activation case and only passes WM_ACTIVATE to base.
					if (bClosingFullScreenWindow && type != 0xf060) { // SC_CLOSE
						m.Msg = 0x0006;	// WM_ACTIVATE
						m.WParam = (System.IntPtr)2; // WA_CLICKACTIVE
						WndProcImpl(ref m);
						return;
					}
					if (type == 0xf030) { // SC_MAXIMIZE
						if (this.ToFullScreen != null) {
							this.ToFullScreen(this, System.EventArgs.Empty);
						}
						// Returning without base handling stops the normal maximize, so
						// ToFullScreen subscribers decide what happens.
						m.Result = System.IntPtr.Zero;
						return;
					}
					break;

				case 0x0106: // WM_SYSCHAR
					// Bit 29 of LParam is set when Alt is held; returning 1 without base handling
					// suppresses default processing of the character.
					if (m.WParam.ToInt32() == 13 && (m.LParam.ToInt32() & (1 << 29)) != 0) { // Alt+Enter
						m.Result = (System.IntPtr)1;
						return;
					}
					break;
				case 0x0105: // WM_SYSKEYUP
					int key = m.WParam.ToInt32();
					// The fullscreen toggle fires on key-up of Enter with Alt held, and the
					// message never reaches base.
					if (key == 13 && (m.LParam.ToInt64() & (1 << 29)) != 0) { // Alt+Enter
						Trace.Verbose("Alt+Enter!!");
						if (this.ToggleFullScreen != null) {
							this.ToggleFullScreen(this, System.EventArgs.Empty);
						}
						return;
					}
					break;
				case 0x8001: // WM_GRAPHNOTIFY
					if (this.GraphNotify != null) {
						this.GraphNotify(this, System.EventArgs.Empty);
					}
					// Returns without base handling whether or not GraphNotify has subscribers.
					return;
			}
			base.WndProc(ref m);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// GameFullScreenWindow
			// 
			this.ClientSize = new System.Drawing.Size(284, 263);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "GameFullScreenWindow";
			this.ResumeLayout(false);

		}
	}
}
