namespace Dalverex.Drawing
{
	/// <summary>
	/// How RenderSet2D draws. Text and Texture2 are the names the game uses for BltText and
	/// BltMask.
	/// </summary>
	public enum RenderMode
	{
		Blt,
		BltMask,
		BltText,
		BltMix,
		Text = BltText,
		Texture2 = BltMask,
	}

	/// <summary>
	/// Fixed-function blending, or, cast to int, the technique of a shader-driven set. The names
	/// after MulX2 are the game's names for the same values; Linear is the mask shader's first
	/// technique.
	/// </summary>
	public enum BlendState
	{
		Alpha,
		Add,
		Sub,
		Mul,
		Screen,
		Reverse,
		Lightten,
		Darken,
		Contrast,
		MulX2,
		Default = Alpha,
		Subtract = Sub,
		Multiply = Mul,
		Lighten = Lightten,
		Linear = Alpha,
	}

	public enum TextRenderMode
	{
		Normal,
		Shadow,
		Sac,
		SacLite,
		Edge,
	}

	/// <summary>
	/// Where a StructuredString continues from the one before it; None starts a new line.
	/// </summary>
	public enum ContinuationPositions
	{
		None,
		Continued,
		Redo,
		Ruby,
	}
}
