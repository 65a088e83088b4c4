/*
 * Takes the hosted game window through fullscreen and back. The windowed client size is first set
 * to 640x480. Fullscreen must then cover the screen with a 4:3 game area that fits inside the
 * view. The auto-hiding menu strip reappears when the pointer reaches the top edge, and returning
 * to windowed mode restores the exact earlier bounds.
 */
using System.Drawing;
using System.Windows.Forms;
using Dalverex.Forms;
using Xunit;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class WindowTests
	{
		[Fact]
		public void FullscreenAndBackKeepsTheWindowedSize()
		{
			var window = GameHost.Sample.Window;
			var bounds = Rectangle.Empty;
			GameHost.Run(() =>
			{
				window.SetSizeByClientSize(new Size(640, 480));
				Application.DoEvents();
				Assert.Equal(new Size(640, 480), GameHost.Sample.GameView.ClientSize);
				Assert.Equal(new Size(640, 480), window.GameSize);
				// The windowed bounds are saved here so the return from fullscreen can be compared
				// against them.
				bounds = window.Bounds;

				window.Windowed2Fullscreen();
				Application.DoEvents();
				Assert.Equal(FullScreenWindowState.Fullscreen, window.FullScreenWindowState);
				Assert.Equal(Screen.FromControl(window).Bounds, window.Bounds);
				var view = GameHost.Sample.GameView.ClientSize;
				Assert.True(window.GameSize.Width <= view.Width && window.GameSize.Height <= view.Height);
				// Width × 3 == Height × 4 holds only for 4:3, for example 1440x1080 scaled up from
				// 640x480.
				Assert.Equal(window.GameSize.Width * 3, window.GameSize.Height * 4);
			});

			// The hidden menu bar comes back, above the game view, with the pointer at the top edge.
			var menu = GamePlay.Field<AutoHideMenuStrip>(window, "menuStrip1");
			var content = GamePlay.Field<ToolStripContainer>(window, "toolStripContainer1").ContentPanel;
			// Moving the pointer away first ensures the menu starts hidden, so its reappearance
			// comes from the move to the top edge.
			GameHost.Run(() => Cursor.Position = new Point(300, 400));
			GamePlay.Until(() => !menu.Visible);
			GameHost.Run(() => Cursor.Position = new Point(300, 0));
			// content.Top at or below the menu's height shows the menu pushes the content down
			// rather than covering it.
			GamePlay.Until(() => menu.Visible && content.Top >= menu.Height);

			GameHost.Run(() =>
			{
				window.Fullscreen2Windowed();
				Application.DoEvents();
				Assert.Equal(FullScreenWindowState.Windowed, window.FullScreenWindowState);
				Assert.Equal(bounds, window.Bounds);
				Assert.Equal(new Size(640, 480), GameHost.Sample.GameView.ClientSize);
			});
		}
	}
}
