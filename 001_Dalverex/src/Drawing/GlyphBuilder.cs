/*
 * Renders single characters with GDI into a 1024x1024 A8L8 cache texture, one 39-pixel square
 * block per glyph, and reports each glyph's advance and vertical offset. The constructor selects a
 * 35-pixel font into a device context of the game view and registers the builder with the game's
 * resources. Dispose restores the previous font, releases the context and unregisters.
 * BuildCharGlyph first asks GetGlyphOutline for the bitmap's byte count and allocates that much
 * unmanaged memory. BuildCharGlyphImp then fetches the 8-bit gray bitmap, clears the target block
 * and copies the pixels, scaled to 0-255, into the locked texture.
 */
using System;
using System.Drawing;
using SlimDX;
using SlimDX.Direct3D9;
using Dalverex.Win32;


namespace Dalverex.Drawing
{
	public class GlyphBuilder : Dalverex.Collections.ManagedResource
	{
		/// <summary>
		/// Device context that holds the selected font; prev keeps the object it replaced so
		/// Dispose can put it back.
		/// </summary>
		IntPtr hdc;
		IntPtr prev;
		int fontsz;

		public const int FontSz = 35;
		public const int BlockSz = 39;
		/// <summary>
		/// A8L8 texels are two bytes wide, alpha and luminance, and the copy loop writes the same
		/// gray into both.
		/// </summary>
		public const int BytesPerPixel = 2;
		public Size BlockCount;
		public TextureEx CacheTexture { get; private set; }
		public Size Size { get; private set; }
		public Size BlockOfSize { get; private set; }

		Dalverex.Win32.Structures.GLYPHMETRICS metrics = new Structures.GLYPHMETRICS();
		Dalverex.Win32.Structures.MAT2 matrix = new Structures.MAT2();
		System.Drawing.Font font;

		
		/// <summary>
		/// GGO_GRAY8_BITMAP returns one byte per pixel with levels 0 to 64, and each row is padded
		/// to a 4-byte boundary.
		/// </summary>
		uint glyphFormat =
			Win32.NativeMethods.GGO_GRAY8_BITMAP;

		public GlyphBuilder(string fontname)
		{
			fontsz = FontSz;
			font = new System.Drawing.Font(new FontFamily(fontname), fontsz,
				FontStyle.Regular, GraphicsUnit.Pixel);
			hdc = Win32.NativeMethods.GetDC(Game.Core.GameView.Handle);
			prev = Win32.NativeMethods.SelectObject(hdc, font.ToHfont());

			Size texture_size = new Size(1024, 1024);
			CacheTexture = TextureEx.Plane(texture_size, Format.A8L8);
			Size = new Size(FontSz, FontSz);
			BlockOfSize = new Size(BlockSz, BlockSz);
			// 1024 / 39 = 26 blocks in each direction, so the last block starts at pixel 25 * 39 =
			// 975.
			BlockCount = new Size(texture_size.Width / BlockOfSize.Width,
									texture_size.Height / BlockOfSize.Height);

			// Registered here and removed again in Dispose.
			Game.Core.Resources.Add(this);
		}

		public void BuildCharGlyph(ref GlyphInfo glyph, char c,
				Point pt)
		{
			BuildCharGlyph(ref glyph, c, pt, false);
		}


		public void BuildCharGlyph(ref GlyphInfo glyph, char c,
			Point pt, bool OverWrite)
		{
			// Fresh metrics and an identity matrix are built on every call: eM11 and eM22 have
			// integer part 1, so the glyph is neither scaled nor rotated.
			metrics = new Structures.GLYPHMETRICS();
			matrix = new Structures.MAT2();

			matrix.eM11.value = 1;
			matrix.eM12.value = 0;
			matrix.eM21.value = 0;
			matrix.eM22.value = 1;
			// This first call passes a zero size and a null buffer, so it returns only the byte
			// count the bitmap needs, which then sizes the buffer.
			var ret = (int)Win32.NativeMethods.GetGlyphOutline(
				hdc, c, glyphFormat, out metrics, 0, IntPtr.Zero, ref matrix);
			var buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(ret);
			// Failures while copying are traced instead of thrown, and finally frees the buffer in
			// either case.
			try
			{
				if (c == '/')
				{
					Console.WriteLine("/");
				}
				BuildCharGlyphImp(ref glyph, buffer, ret, c, pt, OverWrite);
			}
			catch(Exception e)
			{
				Trace.Error(e.ToString());
			}
			finally
			{
				System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
			}
		}

		private void BuildCharGlyphImp(ref GlyphInfo glyph,
			IntPtr rawbuffer, int bufferSize,
			char c, Point pt,
			bool OverWrite)
		{
			Win32.Structures.TEXTMETRIC tm;
			// tmAscent is used at the end to place the glyph vertically inside its cell.
			Win32.NativeMethods.GetTextMetrics(hdc, out tm);
			uint ret;
			// GDI_ERROR throws, and the caller only traces it. A glyph without ink (a space) gives 0
			// bytes: its block is cleared and it keeps its advance.
			if((ret= Win32.NativeMethods.GetGlyphOutline(
				hdc, c, glyphFormat, out metrics, (uint)bufferSize, rawbuffer, ref matrix)) == uint.MaxValue)
				throw new Exception("Could not retrieve glyph (GDI Error: 0x" + ret.ToString("X") + ")");
			// The ink is checked against the 35-pixel glyph size, not the 39-pixel block.
			if (metrics.gmBlackBoxX > this.Size.Width || metrics.gmBlackBoxY > this.Size.Height)
				{
					throw new Exception("キャッシュのブロック領域のサイズに比べてグリフデータが大きすぎます");
				}

			// The horizontal origin becomes the left offset inside the block and is clamped at 0;
			// rows always start at the block's top, and the vertical placement goes into
			// glyph.Offset instead.
			int x = metrics.gmptGlyphOrigin.x;
			int y = 0;
			int w = metrics.gmBlackBoxX;
			// h is 0 when no bitmap bytes came back, so both copy loops are skipped and the block
			// stays blank.
			int h = bufferSize == 0 ? 0 : metrics.gmBlackBoxY;
			// Rows are rounded up to a multiple of 4 to match the padded source, for example w =
			// 10 gives w_pad = 12.
			int w_pad = ((w + 4 - 1) / 4) * 4;
			// max_diff - 1 = 64 is the top gray level, so 64 maps to 255 * 64 / 64 = 255 and 32
			// maps to 127.
			const int max_diff = 65;
			const int n = BytesPerPixel;
			
			if (x < 0)
				x = 0;
			
			// The texture region at pt is marked dirty and locked, and a null texture is reloaded
			// before either step.
			var rect = new Rectangle(pt, this.Size);
			if (CacheTexture.Texture == null)
				CacheTexture.UserReload();
			CacheTexture.Texture.AddDirtyRectangle(new System.Drawing.Rectangle(pt, Size));
			DataRectangle locked;
			locked = CacheTexture.Texture.LockRectangle(0, rect, LockFlags.None);
			
			// Every row of the block is zeroed first so that pixels from a glyph previously stored
			// there do not show through.
			var blankRow = new byte[n * this.BlockOfSize.Width];
			for (int dy = 0; dy < this.BlockOfSize.Height; ++dy)
			{
				// Each row is sought by Pitch because a locked row can be wider than the data
				// written into it.
				locked.Data.Seek(dy * locked.Pitch, System.IO.SeekOrigin.Begin);
				locked.Data.Write(blankRow, 0, blankRow.Length);
			}
			var trg = new byte[n * w];
			var src = new byte[bufferSize];
			System.Runtime.InteropServices.Marshal.Copy(rawbuffer, src, 0, bufferSize);
			if (n == 1)
			{
				for (int dy = 0; dy < h; ++dy)
				{
					locked.Data.Seek(x + (dy + y) * locked.Pitch, System.IO.SeekOrigin.Begin);
					for (int dx = 0; dx < trg.Length; ++dx)
					{
						var color = 255 * src[dx + dy * w_pad] / (max_diff - 1);
						trg[dx] = (byte)color;
					}
					locked.Data.Write(trg, 0, trg.Length);
				}
			}
			else
			{
				for (int dy = 0; dy < h; ++dy)
				{
					// The offset is 2 bytes per texel times x, plus dy rows of Pitch, relative to
					// the locked rectangle.
					locked.Data.Seek(n * x + (dy + y) * locked.Pitch, System.IO.SeekOrigin.Begin);
					for (int dx = 0; dx < w; ++dx)
					{
						var color = 255 * src[dx + dy * w_pad] / (max_diff - 1);
						trg[2 * dx] = (byte)color;
						trg[2 * dx + 1] = (byte)color;
					}
					locked.Data.Write(trg, 0, trg.Length);
				}
			}
			
			// Width is the advance gmCellIncX and height is the fixed 35-pixel cell; HalfSize
			// holds when the advance is at most 17, since 2 * 17 = 34 <= 35.
			glyph.Size = new Size((int)metrics.gmCellIncX, Size.Height);
			glyph.HalfSize = (2 * metrics.gmCellIncX <= Size.Width);
			// Offset.Y is the ascent minus the glyph origin's y, the distance from the cell's top
			// down to the bitmap's first row.
			glyph.Offset = new Point(0,
										(tm.tmAscent - metrics.gmptGlyphOrigin.y));
			CacheTexture.Texture.UnlockRectangle(0);
		}

		public override void LoadContent()
		{
		}

		public override void UnloadContent()
		{
		}

		/// <summary>
		/// The previous font is selected back before the context is released, the handles are
		/// cleared, and the builder leaves the resource list before base disposal.
		/// </summary>
		public override void Dispose()
		{
			if (CacheTexture != null && !CacheTexture.Disposed)
				CacheTexture.Dispose();
			CacheTexture = null;
			if (font != null)
				font.Dispose();
			font = null;
			Win32.NativeMethods.SelectObject(hdc, prev);
			Win32.NativeMethods.ReleaseDC(Game.Core.Window.Handle, hdc);
			prev = IntPtr.Zero;
			hdc = IntPtr.Zero;
			
			Game.Core.Resources.SafeRemove(this);
			base.Dispose();
		}
	}
}
