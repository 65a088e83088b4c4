// Stand-in for SlimDX (DirectX wrapper): Effect, Sprite and Font. Effects compile or run nothing; Sprite and Font, which the project names but never creates, draw and measure nothing.
using System;
using System.Drawing;
using System.IO;

namespace SlimDX.Direct3D9
{
	/// <summary>Names an effect parameter; a string converts to it.</summary>
	public class EffectHandle
	{
		public static implicit operator EffectHandle(string name)
		{
			return name == null ? null : new EffectHandle();
		}
	}

	/// <summary>
	/// An effect whose code is never compiled. Begin reports one pass, and passes draw nothing.
	/// </summary>
	public class Effect : IDisposable
	{
		Effect(Device device)
		{
			Device = device;
		}

		public static Effect FromMemory(Device device, byte[] memory, ShaderFlags flags)
		{
			if (memory.Length == 0)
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
			return Call.Ok();
		}

		public Result SetTexture(EffectHandle parameter, BaseTexture texture)
		{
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
		}
	}

	/// <summary>A sprite batch that keeps its transform and draws nothing.</summary>
	public class Sprite
	{
		public Matrix Transform { get; set; }

		public Result Begin(SpriteFlags flags)
		{
			return Call.Ok();
		}

		public Result End()
		{
			return Call.Ok();
		}
	}

	/// <summary>A text font that draws and measures nothing.</summary>
	public class Font
	{
		/// <summary>Draws nothing; returns the height of the text, 0.</summary>
		public int DrawString(Sprite sprite, string text, int x, int y, Color4 color)
		{
			Call.Ok();
			return 0;
		}

		public Rectangle MeasureString(Sprite sprite, string text, DrawTextFormat format)
		{
			Call.Ok();
			return Rectangle.Empty;
		}
	}
}
