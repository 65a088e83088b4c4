/*
 * Exercises the drawing layer on the game's window thread: GlyphCache turns text into textured
 * quads with per-glyph waits, its cache texture stores two equal bytes per texel, RenderSet2D
 * copies keep their own vertex buffer and opacity, and TextureEx.FromFile keeps PNG pixels. Pixels
 * locks level 0 of a texture, copies Pitch times Height bytes and unlocks it; InkIn counts the
 * non-zero bytes among them.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Dalverex.Drawing;
using SlimDX;
using SlimDX.Direct3D9;
using Xunit;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class DrawingTests
	{
		[Fact]
		public void GlyphCacheLaysOutTextIntoQuadsAndWaits()
		{
			GameHost.Run(() =>
			{
				var cache = new GlyphCache("DejaVu Sans");
				var record = new TextRecords();
				record.Add(new StructuredString { Text = "AB C", Point = new Vector2(10, 20), Scaling = 1, Wait = 3, Color = Color.White });
				cache.UpdateString(record);

				// Spaces are dropped from the rendered text. With Wait 3, A, B and C start at
				// waits 0, 3 and 6, and each glyph adds 2 to the running Count, giving 2, 4, 6.
				Assert.Equal("ABC", record.RenderedText);
				Assert.Equal(new[] { 0, 3, 6 }, System.Array.ConvertAll(record.Chars4Waits, w => w.Wait));
				Assert.Equal(new[] { 2, 4, 6 }, System.Array.ConvertAll(record.Chars4Waits, w => w.Count));
				Assert.Equal(2 * 6, record.VertexBufferEx.PrimitiveLength);
				Assert.True(InkIn(cache.CacheTexture) > 0);

				var blank = new GlyphCache("DejaVu Sans");
				var spaces = new TextRecords();
				// An ASCII space, an ideographic space and another space: no glyph gets drawn, so
				// Chars4Waits stays null and the texture has no ink.
				spaces.Add(new StructuredString { Text = " \u3000 ", Scaling = 1 });
				blank.UpdateString(spaces);
				Assert.Null(spaces.Chars4Waits);
				Assert.Equal(0, InkIn(blank.CacheTexture));

				// A space has no ink but keeps its advance.
				Assert.True(blank.MeasureString("A A").Width > 2 * blank.MeasureString("A").Width);
			});
		}

		[Fact]
		public void GlyphsStayInTheirBlockWithLuminanceAndAlphaPaired()
		{
			GameHost.Run(() =>
			{
				var cache = new GlyphCache("DejaVu Sans");
				var record = new TextRecords();
				record.Add(new StructuredString { Text = "lij|", Scaling = 1, Color = Color.White });
				cache.UpdateString(record);
				var bytes = Pixels(cache.CacheTexture);
				// Each texel is two bytes, and for every texel the first byte must equal the
				// second.
				for (int i = 0; i < bytes.Length; i += 2)
					Assert.Equal(bytes[i], bytes[i + 1]);

				// Wider than a block but not taller: it is not drawn into the next block.
				var wide = new GlyphCache("DejaVu Sans");
				var perMille = new TextRecords();
				perMille.Add(new StructuredString { Text = "\u2030", Scaling = 1 });
				wide.UpdateString(perMille);
				// Two bytes per texel; this pitch assumes rows carry no padding.
				var pitch = 2 * wide.CacheTexture.Size.Width;
				bytes = Pixels(wide.CacheTexture);
				for (int y = 0; y < GlyphBuilder.BlockSz; y++)
					for (int x = 2 * GlyphBuilder.BlockSz; x < 4 * GlyphBuilder.BlockSz; x++)
						Assert.Equal(0, bytes[y * pitch + x]);
			});
		}

		[Fact]
		public void CopiesAndMaskModeKeepTheirOwnSetAndABufferIsRegisteredOnce()
		{
			GameHost.Run(() =>
			{
				var texture = TextureEx.Plane(new Size(4, 4), Format.A8R8G8B8);
				var image = new RenderSet2D();
				image.AddTexture(texture);
				image.VertexBufferEx = VertexBufferEx.FromRectangle(texture.ToTexturePart(), Point.Empty);
				// The copy gets its own vertex buffer, so changing its opacity leaves the original
				// at 1.
				var copy = RenderSet2D.Clone(image);
				copy.Opacity = 0.5;
				Assert.Equal(1, image.Opacity);
				Assert.NotSame(image.VertexBufferEx, copy.VertexBufferEx);

				var buffer = image.VertexBufferEx;
				// Switching to mask mode keeps the same buffer, and disposing that buffer removes
				// it from Game.Core.Resources.
				image.RenderMode = RenderMode.BltMask;
				Assert.Same(buffer, image.VertexBufferEx);
				buffer.Dispose();
				Assert.DoesNotContain(buffer, Game.Core.Resources);
			});
		}

		static int InkIn(TextureEx texture)
		{
			return System.Array.FindAll(Pixels(texture), b => b != 0).Length;
		}

		static byte[] Pixels(TextureEx texture)
		{
			var rect = texture.Texture.LockRectangle(0, LockFlags.None);
			var bytes = new byte[rect.Pitch * texture.Size.Height];
			rect.Data.Read(bytes, 0, bytes.Length);
			texture.Texture.UnlockRectangle(0);
			return bytes;
		}

		[Fact]
		public void TextureFromPngHoldsItsPixels()
		{
			// The PNG is written before the game thread is involved and is deleted only after the
			// Run call returns.
			var path = Path.GetTempFileName();
			using (var bitmap = new Bitmap(3, 2, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
			{
				bitmap.SetPixel(0, 0, Color.FromArgb(255, 10, 20, 30));
				bitmap.SetPixel(2, 1, Color.FromArgb(128, 200, 100, 50));
				bitmap.Save(path, ImageFormat.Png);
			}

			GameHost.Run(() =>
			{
				var texture = TextureEx.FromFile(path);
				Assert.Equal(new Size(3, 2), texture.SizeImage);

				var rect = texture.SystemMemory.LockRectangle(0, LockFlags.None);
				var row0 = new byte[12];
				var row1 = new byte[12];
				rect.Data.Read(row0, 0, 12);
				// Row 1 starts at Pitch, which may be larger than 3 * 4 bytes, hence the seek.
				rect.Data.Seek(rect.Pitch, SeekOrigin.Begin);
				rect.Data.Read(row1, 0, 12);
				texture.SystemMemory.UnlockRectangle(0);

				// Texels are stored as B, G, R, A: FromArgb(255, 10, 20, 30) reads back as 30, 20,
				// 10, 255. Texel (2, 1) starts at byte 2 * 4 = 8 of row 1.
				Assert.Equal(new byte[] { 30, 20, 10, 255 }, new[] { row0[0], row0[1], row0[2], row0[3] });
				Assert.Equal(new byte[] { 50, 100, 200, 128 }, new[] { row1[8], row1[9], row1[10], row1[11] });
				texture.Dispose();
			});
			File.Delete(path);
		}
	}
}
