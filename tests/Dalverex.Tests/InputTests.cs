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
			view.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { e });
		}

		[Fact]
		public void KeyOnTheGameViewIsPressedForOneFrame()
		{
			var view = GameHost.Sample.GameView;
			GameHost.Run(() =>
			{
				Raise(view, "OnKeyDown", new KeyEventArgs(Keys.Space));
				Keyboard.Reflesh();
				Assert.True(Keyboard.Current[(int)Key.Space]);
				Assert.True(Keyboard.Pressed[(int)Key.Space]);
				Keyboard.Reflesh();
				Assert.True(Keyboard.Current[(int)Key.Space]);
				Assert.False(Keyboard.Pressed[(int)Key.Space]);
				Raise(view, "OnKeyUp", new KeyEventArgs(Keys.Space));
				Keyboard.Reflesh();
				Assert.False(Keyboard.Current[(int)Key.Space]);
			});
		}

		[Fact]
		public void ClickOnTheGameViewIsPressedOnceAtBaseSizeCoordinates()
		{
			var game = GameHost.Sample;
			GameHost.Run(() =>
			{
				game.Window.SetSizeByClientSize(new Size(400, 300));
				Application.DoEvents();
				Cursor.Position = game.GameView.PointToScreen(new Point(100, 150));
				Application.DoEvents();

				Raise(game.GameView, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 100, 150, 0));
				Mouse.Reflesh();
				Assert.True(Mouse.Current[(int)MouseButton.Right]);
				Assert.False(Mouse.Pressed[(int)MouseButton.Right]);
				Raise(game.GameView, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 100, 150, 0));
				Mouse.Reflesh();
				Assert.True(Mouse.Pressed[(int)MouseButton.Right]);
				Assert.Equal(200, Mouse.Location.X, 0);
				Assert.Equal(300, Mouse.Location.Y, 0);
				Mouse.Reflesh();
				Assert.False(Mouse.Pressed[(int)MouseButton.Right]);
			});
		}
	}
}
