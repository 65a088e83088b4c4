namespace Dalverex.Forms
{
	/// <summary>
	/// How the main window shows the game. FullScreen is another spelling of Fullscreen.
	/// </summary>
	public enum FullScreenWindowState
	{
		Windowed,
		Fullscreen,
		BorderlessFullscreen,
		ExclusiveOnLostFocus,
		FullScreen = Fullscreen,
	}
}
