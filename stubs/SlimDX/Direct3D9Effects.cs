// Stand-in for SlimDX (DirectX wrapper): Effect, Sprite and Font. Effects keep the values set on them and compile or run nothing; Sprite/Font draw nothing, and Font measures text for real with System.Drawing (GDI+, no window system needed).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace SlimDX.Direct3D9
{
	/// <summary>Names an effect parameter; a string converts to it.</summary>
	public class EffectHandle
	{
		readonly string name;

		EffectHandle(string name)
		{
			this.name = name;
		}

		internal string Name
		{
			get { return name; }
		}

		public static implicit operator EffectHandle(string name)
		{
			return name == null ? null : new EffectHandle(name);
		}
	}

	/// <summary>
	/// An effect whose code is never compiled. Parameter values and textures are kept
	/// by name; Begin reports one pass, and passes draw nothing.
	/// </summary>
	public class Effect : IDisposable
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		readonly Dictionary<string, BaseTexture> textures = new Dictionary<string, BaseTexture>();

		Effect(Device device)
		{
			Device = device;
		}

		public static Effect FromMemory(Device device, byte[] memory, ShaderFlags flags)
		{
			if (device == null)
				throw new ArgumentNullException("device");
			if (memory == null || memory.Length == 0)
			{
				Call.Fail(ResultCode.InvalidData);
				return null;
			}
			Call.Ok();
			return new Effect(device);
		}

		/// <summary>Reads the stream from its current position to the end.</summary>
		public static Effect FromStream(Device device, Stream stream, ShaderFlags flags)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			using (var copy = new MemoryStream())
			{
				stream.CopyTo(copy);
				return FromMemory(device, copy.ToArray(), flags);
			}
		}

		/// <summary>The device the effect was created on.</summary>
		public Device Device { get; private set; }

		public Result SetValue<T>(EffectHandle parameter, T value) where T : struct
		{
			if (parameter == null)
				return Call.Fail(ResultCode.InvalidCall);
			values[parameter.Name] = value;
			return Call.Ok();
		}

		public Result SetTexture(EffectHandle parameter, BaseTexture texture)
		{
			if (parameter == null)
				return Call.Fail(ResultCode.InvalidCall);
			textures[parameter.Name] = texture;
			return Call.Ok();
		}

		public Result CommitChanges()
		{
			return Call.Ok();
		}

		/// <summary>Returns the number of passes: always 1.</summary>
		public int Begin()
		{
			Call.Ok();
			return 1;
		}

		public Result BeginPass(int pass)
		{
			if (pass < 0)
				return Call.Fail(ResultCode.InvalidCall);
			return Call.Ok();
		}

		public Result EndPass()
		{
			return Call.Ok();
		}

		public Result End()
		{
			return Call.Ok();
		}

		public Result OnLostDevice()
		{
			return Call.Ok();
		}

		public Result OnResetDevice()
		{
			return Call.Ok();
		}

		public void Dispose()
		{
			values.Clear();
			textures.Clear();
		}
	}

	/// <summary>A sprite batch that keeps its transform and draws nothing.</summary>
	public class Sprite : IDisposable
	{
		public Sprite(Device device)
		{
			if (device == null)
				throw new ArgumentNullException("device");
			Transform = new Matrix { M11 = 1, M22 = 1, M33 = 1, M44 = 1 };
			Call.Ok();
		}

		public Matrix Transform { get; set; }

		public Result Begin(SpriteFlags flags)
		{
			return Call.Ok();
		}

		public Result End()
		{
			return Call.Ok();
		}

		public void Dispose()
		{
		}
	}

	/// <summary>A text font that draws nothing but measures text with the System.Drawing font it was made from.</summary>
	public class Font : IDisposable
	{
		static readonly object measureLock = new object();
		static Bitmap measureBitmap;
		static Graphics measureGraphics;

		System.Drawing.Font font;

		public Font(Device device, System.Drawing.Font font)
		{
			if (device == null)
				throw new ArgumentNullException("device");
			if (font == null)
				throw new ArgumentNullException("font");
			this.font = (System.Drawing.Font)font.Clone();
			Call.Ok();
		}

		/// <summary>Draws nothing; returns the height of the text, as D3DX does.</summary>
		public int DrawString(Sprite sprite, string text, int x, int y, Color4 color)
		{
			Call.Ok();
			return Measure(text).Height;
		}

		public Rectangle MeasureString(Sprite sprite, string text, DrawTextFormat format)
		{
			Call.Ok();
			return new Rectangle(Point.Empty, Measure(text));
		}

		public void Dispose()
		{
			if (font != null)
			{
				font.Dispose();
				font = null;
			}
		}

		Size Measure(string text)
		{
			if (font == null)
				throw new ObjectDisposedException("Font");
			if (string.IsNullOrEmpty(text))
				return Size.Empty;
			// GDI+ on an off-screen bitmap, so no window system is needed.
			lock (measureLock)
			{
				if (measureGraphics == null)
				{
					measureBitmap = new Bitmap(1, 1);
					measureGraphics = Graphics.FromImage(measureBitmap);
				}
				var format = (StringFormat)StringFormat.GenericTypographic.Clone();
				format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
				SizeF size = measureGraphics.MeasureString(text, font, int.MaxValue, format);
				return new Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
			}
		}
	}
}
