using SlimDX.Direct3D9;

namespace Dalverex.Drawing
{
	/// <summary>
	/// A Direct3D font with the sprite it draws through; the font is made Enlargement times larger
	/// than it shows.
	/// </summary>
	public class FontEx
	{
		public double Enlargement { get; set; }
		public Sprite Sprite { get; set; }
		public Font Font { get; set; }
	}
}
