/*
 * Checks how the game's Keyboard and Mouse classes see input that reaches the game view, with each
 * Refresh moving the input state on by one frame. Events go to the view's own protected handlers
 * by reflection, on the window thread through GameHost.Run. Current holds what is down, while
 * Pressed holds a one-frame edge: a key counts on the frame it goes down, a mouse button on the
 * frame it is released. The last test switches to the DirectInput keyboard and posts key messages
 * to the window's queue instead of calling handlers.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Dalverex.Input;
using Key = SlimDX.DirectInput.Key;
using Xunit;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class InputTests
	{
		/// <summary>
		/// Hands an event to the game view as Windows Forms does when it arrives.
		/// </summary>
		static void Raise(Control view, string handler, System.EventArgs e)
		{
			// OnKeyDown and the other handlers are protected members of Control, so they can only
			// be reached through reflection with NonPublic.
			view.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { e });
		}

		[Fact]
		public void KeyOnTheGameViewIsPressedForOneFrame()
		{
			var view = GameHost.Sample.GameView;
			GameHost.Run(() =>
			{
				Raise(view, "OnKeyDown", new KeyEventArgs(Keys.Space));
				Keyboard.Refresh();
				Assert.True(Keyboard.Current[(int)Key.Space]);
				Assert.True(Keyboard.Pressed[(int)Key.Space]);
				// A second Refresh with no new event keeps the key in Current but clears Pressed,
				// so a held key is pressed for one frame only.
				Keyboard.Refresh();
				Assert.True(Keyboard.Current[(int)Key.Space]);
				Assert.False(Keyboard.Pressed[(int)Key.Space]);
				Raise(view, "OnKeyUp", new KeyEventArgs(Keys.Space));
				Keyboard.Refresh();
				Assert.False(Keyboard.Current[(int)Key.Space]);
			});
		}

		[Fact]
		public void ClickOnTheGameViewIsPressedOnceAtBaseSizeCoordinates()
		{
			var game = GameHost.Sample;
			GameHost.Run(() =>
			{
				// A 400 by 300 client area is half the 800 by 600 base size, so the view point
				// 100, 150 maps to 200, 300, as the asserts below expect.
				game.Window.SetSizeByClientSize(new Size(400, 300));
				// DoEvents lets the resize, and below the cursor move, be handled before the
				// button events arrive.
				Application.DoEvents();
				Cursor.Position = game.GameView.PointToScreen(new Point(100, 150));
				Application.DoEvents();

				Raise(game.GameView, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 100, 150, 0));
				Mouse.Refresh();
				Assert.True(Mouse.Current[(int)MouseButton.Right]);
				// While the button is held Pressed stays false; it turns true on the Refresh after
				// the release.
				Assert.False(Mouse.Pressed[(int)MouseButton.Right]);
				Raise(game.GameView, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 100, 150, 0));
				Mouse.Refresh();
				Assert.True(Mouse.Pressed[(int)MouseButton.Right]);
				Assert.Equal(200, Mouse.Location.X, 0);
				Assert.Equal(300, Mouse.Location.Y, 0);
				Mouse.Refresh();
				Assert.False(Mouse.Pressed[(int)MouseButton.Right]);
			});
		}
	
		/// <summary>
		/// Puts a key message in the window thread's queue, as the window system does.
		/// </summary>
		static void Post(Control view, int message, Keys key)
		{
			// XplatUI and Msg are internal types of the Windows Forms assembly, so both are
			// fetched by name and PostMessage is found by its exact parameter types.
			var xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
			var msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
			xplat.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(System.IntPtr), msg, typeof(System.IntPtr), typeof(System.IntPtr) }, null)
				.Invoke(null, new object[] { view.Handle, System.Enum.ToObject(msg, message), (System.IntPtr)(int)key, System.IntPtr.Zero });
			// Pumping the queue hands the posted message to the window before Keyboard.Refresh
			// reads the state.
			Application.DoEvents();
		}

		[Fact]
		public void DirectInputKeyboardSeesTheKeysHeldInTheWindow()
		{
			var view = GameHost.Sample.GameView;
			var initialized = typeof(Keyboard).GetField("DKeyboardInitialized", BindingFlags.Static | BindingFlags.NonPublic);
			GameHost.Run(() =>
			{
				Config.Current.UseDirectInput = true;
				Keyboard.Initialize();
				try
				{
					// 0x100 and 0x101 are the Win32 WM_KEYDOWN and WM_KEYUP messages.
					Post(view, 0x100, Keys.Down);
					Keyboard.Refresh();
					Assert.True(Keyboard.Current[(int)Key.DownArrow]);
					Post(view, 0x101, Keys.Down);
					Keyboard.Refresh();
					Assert.False(Keyboard.Current[(int)Key.DownArrow]);
				}
				finally
				{
					// The finally runs even when an assert fails, so the shared game goes back to
					// the non-DirectInput keyboard and its initialized flag is cleared.
					Config.Current.UseDirectInput = false;
					initialized.SetValue(null, false);
				}
			});
		}
	}
}
