using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Dalverex.FileFormat
{
	public static class Png
	{
		/// <summary>
		/// Decodes the PNG in stream into 32-bit ARGB pixels at data, one row every pitch bytes;
		/// bytes past each row's pixels are left as they are.
		/// </summary>
		public static void FromStream(Stream stream, IntPtr data, int pitch)
		{
			using (var image = new Bitmap(stream))
			{
				var bits = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				try
				{
					var row = new byte[image.Width * 4];
					for (int y = 0; y < image.Height; y++)
					{
						Marshal.Copy(bits.Scan0 + y * bits.Stride, row, 0, row.Length);
						Marshal.Copy(row, 0, data + y * pitch, row.Length);
					}
				}
				finally
				{
					image.UnlockBits(bits);
				}
			}
		}
	}
}
