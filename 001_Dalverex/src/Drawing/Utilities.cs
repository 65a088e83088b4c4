using System.Drawing;

namespace Dalverex.Drawing
{
	public static class Utilities
	{
		/// <summary>
		/// The least power of two that is not below value, e.g. 800 gives 1024.
		/// </summary>
		public static int GetLeastBinarySize(int value)
		{
			int size = 1;
			while (size < value)
				size <<= 1;
			return size;
		}

		public static Size GetLeastBinarySize(Size size)
		{
			return new Size(GetLeastBinarySize(size.Width), GetLeastBinarySize(size.Height));
		}
	}
}
