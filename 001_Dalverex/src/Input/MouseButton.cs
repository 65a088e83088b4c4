namespace Dalverex
{
	/// <summary>
	/// Indexes of Mouse.Current, Before and Pressed.
	/// </summary>
	public enum MouseButton
	{
		Left = 0,
		Right = 1,
		Middle = 2,
	}
}
