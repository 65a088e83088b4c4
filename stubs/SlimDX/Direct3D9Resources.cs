// Stand-in for SlimDX (DirectX wrapper): textures, surfaces and vertex/index buffers. They hand out real unmanaged memory when locked (kept per texture level / per buffer) and are never drawn; ImageInformation really parses PNG, BMP and JPEG headers.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace SlimDX.Direct3D9
{
	/// <summary>
	/// A locked 2D region: the row pitch in bytes and a stream over the memory. It lives in this
	/// namespace because the project names it in a file that imports SlimDX.Direct3D9 but not SlimDX.
	/// </summary>
	public class DataRectangle
	{
		internal DataRectangle(int pitch, DataStream data)
		{
			Pitch = pitch;
			Data = data;
		}

		/// <summary>Bytes from the start of one row to the start of the next.</summary>
		public int Pitch { get; private set; }

		public DataStream Data { get; private set; }
	}

	/// <summary>Common base of textures (the project passes a Texture where a BaseTexture is expected).</summary>
	public class BaseTexture : IDisposable
	{
		internal BaseTexture()
		{
		}

		/// <summary>Nothing is rendered, so there are no sublevels to fill.</summary>
		public void GenerateMipSublevels()
		{
		}

		public virtual void Dispose()
		{
		}
	}

	/// <summary>
	/// A 2D texture. Each level gets zeroed memory of pitch * height bytes (pitch = bytes per pixel *
	/// level width) on its first lock, and keeps it until Dispose, so a later lock sees what an
	/// earlier one wrote. A lock hands out a stream that is closed again by the unlock.
	/// </summary>
	public class Texture : BaseTexture
	{
		readonly Device device;
		readonly int width;
		readonly int height;
		readonly int levelCount;
		readonly Format format;
		readonly UnmanagedBlock[] levels;
		readonly DataStream[] locks;
		bool disposed;

		public Texture(Device device, int width, int height, int levelCount, Usage usage, Format format, Pool pool)
		{
			int max = MaxLevels(width, height);
			if ((usage & Usage.AutoGenerateMipMap) != 0)
				levelCount = 1;
			else if (levelCount == 0)
				levelCount = max;

			this.device = device;
			this.width = width;
			this.height = height;
			this.levelCount = levelCount;
			this.format = format;
			levels = new UnmanagedBlock[levelCount];
			locks = new DataStream[levelCount];
			Call.Ok();
		}

		/// <summary>The size and format that would be used: the request itself, since every size and known format is supported.</summary>
		public static TextureRequirements CheckRequirements(Device device, int width, int height, int mipLevels, Usage usage, Format format, Pool pool)
		{
			Call.Ok();
			return new TextureRequirements
			{
				Width = Math.Max(1, width),
				Height = Math.Max(1, height),
				Format = format == Format.Unknown ? Format.A8R8G8B8 : format,
			};
		}

		/// <summary>
		/// Decodes the image (System.Drawing) into level 0 of a new texture. A width or height of 0 or
		/// less takes the image's own; a different size is scaled to. Pixels are written for the
		/// A8R8G8B8 and X8R8G8B8 formats; a non-zero colorKey (ARGB) becomes transparent black.
		/// </summary>
		public static Texture FromStream(Device device, Stream stream, int width, int height, int levelCount, Usage usage, Format format, Pool pool, Filter filter, Filter mipFilter, int colorKey)
		{
			Image image;
			try
			{
				image = Image.FromStream(stream);
			}
			catch (ArgumentException)
			{
				Call.Fail(ResultCode.InvalidData);
				return null;
			}
			using (image)
			{
				if (width <= 0)
					width = image.Width;
				if (height <= 0)
					height = image.Height;
				var texture = new Texture(device, width, height, levelCount, usage, format, pool);
				if (format == Format.A8R8G8B8 || format == Format.X8R8G8B8)
					texture.Decode(image, filter, colorKey);
				Call.Ok();
				return texture;
			}
		}

		public DataRectangle LockRectangle(int level, LockFlags flags)
		{
			if (!CheckLevel(level))
				return null;
			return Lock(level, new Rectangle(0, 0, LevelWidth(level), LevelHeight(level)));
		}

		/// <summary>The stream starts at the rectangle's top-left pixel, uses the full level pitch and runs to the end of the level.</summary>
		public DataRectangle LockRectangle(int level, Rectangle rect, LockFlags flags)
		{
			if (!CheckLevel(level))
				return null;
			if (rect.X < 0 || rect.Y < 0 || rect.Width < 0 || rect.Height < 0
				|| rect.Right > LevelWidth(level) || rect.Bottom > LevelHeight(level))
			{
				Call.Fail(ResultCode.InvalidCall);
				return null;
			}
			return Lock(level, rect);
		}

		public Result UnlockRectangle(int level)
		{
			if (!CheckLevel(level))
				return ResultCode.InvalidCall;
			CloseLock(level);
			return Call.Ok();
		}

		public Result AddDirtyRectangle()
		{
			return Call.Ok();
		}

		public Result AddDirtyRectangle(Rectangle rect)
		{
			return Call.Ok();
		}

		public Surface GetSurfaceLevel(int level)
		{
			if (!CheckLevel(level))
				return null;
			Call.Ok();
			return new Surface(device, LevelWidth(level), LevelHeight(level), format);
		}

		public override void Dispose()
		{
			if (disposed)
				return;
			disposed = true;
			for (int i = 0; i < levelCount; i++)
			{
				CloseLock(i);
				if (levels[i] != null)
				{
					levels[i].Dispose();
					levels[i] = null;
				}
			}
		}

		/// <summary>Level-by-level memory copy for Device.UpdateTexture (levels of equal size and format only).</summary>
		internal static void CopyLevels(Texture source, Texture destination)
		{
			if (source.disposed || destination.disposed || source.format != destination.format)
				return;
			int count = Math.Min(source.levelCount, destination.levelCount);
			for (int i = 0; i < count; i++)
			{
				if (source.LevelWidth(i) != destination.LevelWidth(i) || source.LevelHeight(i) != destination.LevelHeight(i))
					continue;
				UnmanagedBlock from = source.levels[i];
				if (from == null && destination.levels[i] == null)
					continue;
				UnmanagedBlock to = destination.Level(i);
				unsafe
				{
					if (from == null)
					{
						byte* p = (byte*)to.Pointer;
						for (long b = 0; b < to.Size; b++)
							p[b] = 0;
					}
					else
					{
						Buffer.MemoryCopy((void*)from.Pointer, (void*)to.Pointer, to.Size, Math.Min(from.Size, to.Size));
					}
				}
			}
		}

		static int MaxLevels(int width, int height)
		{
			int size = Math.Max(width, height);
			int count = 1;
			while (size > 1)
			{
				size >>= 1;
				count++;
			}
			return count;
		}

		int LevelWidth(int level)
		{
			return Math.Max(1, width >> level);
		}

		int LevelHeight(int level)
		{
			return Math.Max(1, height >> level);
		}

		int Pitch(int level)
		{
			return LevelWidth(level) * FormatInfo.BytesPerPixel(format);
		}

		bool CheckLevel(int level)
		{
			if (disposed)
				throw new ObjectDisposedException("Texture");
			if (level < 0 || level >= levelCount)
			{
				Call.Fail(ResultCode.InvalidCall);
				return false;
			}
			return true;
		}

		UnmanagedBlock Level(int level)
		{
			if (levels[level] == null)
				levels[level] = new UnmanagedBlock((long)Pitch(level) * LevelHeight(level));
			return levels[level];
		}

		DataRectangle Lock(int level, Rectangle rect)
		{
			// A second lock without an unlock closes the first stream instead of failing.
			CloseLock(level);
			UnmanagedBlock block = Level(level);
			int pitch = Pitch(level);
			long offset = (long)rect.Y * pitch + (long)rect.X * FormatInfo.BytesPerPixel(format);
			var stream = new DataStream(block, offset, block.Size - offset);
			locks[level] = stream;
			Call.Ok();
			return new DataRectangle(pitch, stream);
		}

		void CloseLock(int level)
		{
			if (locks[level] != null)
			{
				locks[level].Dispose();
				locks[level] = null;
			}
		}

		void Decode(Image image, Filter filter, int colorKey)
		{
			using (var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.CompositingMode = CompositingMode.SourceCopy;
					g.InterpolationMode = (filter == Filter.None || (image.Width == width && image.Height == height))
						? InterpolationMode.NearestNeighbor : InterpolationMode.HighQualityBilinear;
					g.PixelOffsetMode = PixelOffsetMode.Half;
					g.DrawImage(image, new Rectangle(0, 0, width, height));
				}
				BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				try
				{
					UnmanagedBlock block = Level(0);
					int pitch = Pitch(0);
					var row = new int[width];
					for (int y = 0; y < height; y++)
					{
						Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, width);
						for (int x = 0; x < width; x++)
						{
							if (colorKey != 0 && row[x] == colorKey)
								row[x] = 0;
							else if (format == Format.X8R8G8B8)
								row[x] |= unchecked((int)0xFF000000);
						}
						Marshal.Copy(row, 0, new IntPtr(block.Pointer.ToInt64() + (long)y * pitch), width);
					}
				}
				finally
				{
					bitmap.UnlockBits(data);
				}
			}
		}
	}

	/// <summary>A surface: only its size and format are kept (nothing is ever drawn into it).</summary>
	public class Surface : IDisposable
	{
		readonly Device device;

		internal Surface(Device device, int width, int height, Format format)
		{
			this.device = device;
			Width = width;
			Height = height;
			Format = format;
		}

		internal int Width { get; private set; }

		internal int Height { get; private set; }

		internal Format Format { get; private set; }

		/// <summary>A second handle on the same surface (what Direct3D hands out from Get* calls).</summary>
		internal Surface NewReference()
		{
			return new Surface(device, Width, Height, Format);
		}

		public static Surface CreateRenderTarget(Device device, int width, int height, Format format, MultisampleType multisampleType, int multisampleQuality, bool lockable)
		{
			return Create(device, width, height, format);
		}

		public static Surface CreateOffscreenPlain(Device device, int width, int height, Format format, Pool pool)
		{
			return Create(device, width, height, format);
		}

		/// <summary>Writes a real JPEG file of the surface's size; it is black, as nothing is drawn.</summary>
		public static Result ToFile(Surface surface, string fileName, ImageFileFormat format)
		{
			try
			{
				using (var bitmap = new Bitmap(surface.Width, surface.Height, PixelFormat.Format24bppRgb))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
						g.Clear(Color.Black);
					bitmap.Save(fileName, ImageFormat.Jpeg);
				}
			}
			catch (Exception ex)
			{
				if (ex is ArgumentException || ex is IOException || ex is UnauthorizedAccessException || ex is ExternalException)
					return Call.Fail(ResultCode.Failure);
				throw;
			}
			return Call.Ok();
		}

		public void Dispose()
		{
		}

		static Surface Create(Device device, int width, int height, Format format)
		{
			Call.Ok();
			return new Surface(device, width, height, format);
		}
	}

	/// <summary>The memory of a vertex or index buffer and its lock.</summary>
	internal sealed class BufferMemory
	{
		readonly UnmanagedBlock block;
		DataStream locked;

		public BufferMemory(int sizeInBytes)
		{
			block = new UnmanagedBlock(sizeInBytes);
		}

		/// <summary>offset 0 and size 0 lock the whole buffer; size 0 alone locks from offset to the end.</summary>
		public DataStream Lock(int offset, int size)
		{
			if (offset < 0 || size < 0 || offset + (long)size > block.Size)
			{
				Call.Fail(ResultCode.InvalidCall);
				return null;
			}
			if (size == 0)
				size = (int)(block.Size - offset);
			Unlock();
			locked = new DataStream(block, offset, size);
			Call.Ok();
			return locked;
		}

		public Result Unlock()
		{
			if (locked != null)
			{
				locked.Dispose();
				locked = null;
			}
			return Call.Ok();
		}

		public void Dispose()
		{
			Unlock();
			block.Dispose();
		}
	}

	public class VertexBuffer : IDisposable
	{
		readonly BufferMemory memory;

		public VertexBuffer(Device device, int sizeInBytes, Usage usage, VertexFormat format, Pool pool)
		{
			memory = new BufferMemory(sizeInBytes);
			Call.Ok();
		}

		public DataStream Lock(int offset, int size, LockFlags flags)
		{
			return memory.Lock(offset, size);
		}

		public Result Unlock()
		{
			return memory.Unlock();
		}

		public void Dispose()
		{
			memory.Dispose();
		}
	}

	public class IndexBuffer : IDisposable
	{
		readonly BufferMemory memory;

		public IndexBuffer(Device device, int sizeInBytes, Usage usage, Pool pool, bool sixteenBit)
		{
			memory = new BufferMemory(sizeInBytes);
			Call.Ok();
		}

		public DataStream Lock(int offset, int size, LockFlags flags)
		{
			return memory.Lock(offset, size);
		}

		public Result Unlock()
		{
			return memory.Unlock();
		}

		public void Dispose()
		{
			memory.Dispose();
		}
	}

	public struct TextureRequirements
	{
		public int Width { get; set; }
		public int Height { get; set; }
		public Format Format { get; set; }
	}

	/// <summary>Size and file format of an image, read from the PNG (IHDR) or JPEG (SOF) header.</summary>
	public struct ImageInformation
	{
		public int Width { get; set; }
		public int Height { get; set; }
		public ImageFileFormat ImageFileFormat { get; set; }

		/// <summary>
		/// Reads the header from the current position. With peek the stream is put back where it
		/// was; without, it is left at its end (the image counts as consumed).
		/// </summary>
		public static ImageInformation FromStream(Stream stream, bool peek)
		{
			long start = stream.CanSeek ? stream.Position : -1;
			ImageInformation info;
			bool ok;
			try
			{
				ok = ImageHeader.TryRead(stream, out info);
			}
			finally
			{
				if (start >= 0)
				{
					if (peek)
						stream.Position = start;
					else
						stream.Seek(0, SeekOrigin.End);
				}
			}
			if (!ok)
			{
				Call.Fail(ResultCode.InvalidData);
				return new ImageInformation();
			}
			Call.Ok();
			return info;
		}
	}

	internal static class ImageHeader
	{
		public static bool TryRead(Stream stream, out ImageInformation info)
		{
			info = new ImageInformation();
			var head = new byte[2];
			if (!ReadExactly(stream, head, 2))
				return false;
			if (head[0] == 0x89 && head[1] == 0x50)
				return ReadPng(stream, ref info);
			if (head[0] == 0xFF && head[1] == 0xD8)
				return ReadJpeg(stream, ref info);
			return false;
		}

		// Signature 89 'P' 'N' 'G' 0D 0A 1A 0A, then the IHDR chunk: length, "IHDR", width, height (big-endian).
		static bool ReadPng(Stream stream, ref ImageInformation info)
		{
			var b = new byte[22];
			if (!ReadExactly(stream, b, 22))
				return false;
			if (b[0] != (byte)'N' || b[1] != (byte)'G' || b[2] != 0x0D || b[3] != 0x0A || b[4] != 0x1A || b[5] != 0x0A)
				return false;
			if (b[10] != (byte)'I' || b[11] != (byte)'H' || b[12] != (byte)'D' || b[13] != (byte)'R')
				return false;
			info.Width = BigEndian32(b, 14);
			info.Height = BigEndian32(b, 18);
			info.ImageFileFormat = ImageFileFormat.Png;
			return info.Width > 0 && info.Height > 0;
		}

		// After SOI (FF D8), walks the marker segments up to the first start-of-frame marker
		// (C0..CF except C4 DHT, C8 JPG and CC DAC), whose data is precision, height, width.
		static bool ReadJpeg(Stream stream, ref ImageInformation info)
		{
			var len = new byte[2];
			while (true)
			{
				int b = stream.ReadByte();
				if (b < 0)
					return false;
				if (b != 0xFF)
					continue;
				int marker;
				do
				{
					marker = stream.ReadByte();
				} while (marker == 0xFF);
				if (marker < 0)
					return false;
				if (marker == 0x00 || marker == 0x01 || marker == 0xD8 || (marker >= 0xD0 && marker <= 0xD7))
					continue;
				if (marker == 0xD9 || marker == 0xDA)
					return false;
				if (!ReadExactly(stream, len, 2))
					return false;
				int length = (len[0] << 8) | len[1];
				if (length < 2)
					return false;
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					var sof = new byte[5];
					if (!ReadExactly(stream, sof, 5))
						return false;
					info.Height = (sof[1] << 8) | sof[2];
					info.Width = (sof[3] << 8) | sof[4];
					info.ImageFileFormat = ImageFileFormat.Jpg;
					return info.Width > 0 && info.Height > 0;
				}
				if (!Skip(stream, length - 2))
					return false;
			}
		}

		static int BigEndian32(byte[] b, int offset)
		{
			return (b[offset] << 24) | (b[offset + 1] << 16) | (b[offset + 2] << 8) | b[offset + 3];
		}

		static bool ReadExactly(Stream stream, byte[] buffer, int count)
		{
			int done = 0;
			while (done < count)
			{
				int n = stream.Read(buffer, done, count - done);
				if (n <= 0)
					return false;
				done += n;
			}
			return true;
		}

		static bool Skip(Stream stream, int count)
		{
			if (stream.CanSeek)
			{
				if (stream.Position + count > stream.Length)
					return false;
				stream.Seek(count, SeekOrigin.Current);
				return true;
			}
			var buffer = new byte[Math.Min(count, 4096)];
			while (count > 0)
			{
				int n = stream.Read(buffer, 0, Math.Min(count, buffer.Length));
				if (n <= 0)
					return false;
				count -= n;
			}
			return true;
		}
	}
}
