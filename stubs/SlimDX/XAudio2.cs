// Stand-in for SlimDX (DirectX wrapper): XAudio2, the audio device. Voices keep their volume; they play nothing. AudioBuffer.AudioData is a plain Stream here (a DataStream in SlimDX).
using System;
using System.IO;
using SlimDX.Multimedia;

namespace SlimDX.XAudio2
{
	public class XAudio2 : IDisposable
	{
		/// <summary>AudioBuffer.LoopCount that loops until ExitLoop.</summary>
		public const int LoopInfinite = 255;

		public XAudio2()
		{
			Result.Record(default(Result));
		}

		public void Dispose()
		{
		}
	}

	public abstract class Voice : IDisposable
	{
		float volume = 1.0f;
		bool disposed;

		/// <summary>Linear amplitude factor; 1 is unchanged, 0 is silent.</summary>
		public float Volume
		{
			get
			{
				CheckDisposed();
				return volume;
			}
			set
			{
				CheckDisposed();
				volume = value;
			}
		}

		public void Dispose()
		{
			disposed = true;
		}

		protected void CheckDisposed()
		{
			if (disposed)
				throw new ObjectDisposedException(GetType().Name);
		}
	}

	public class MasteringVoice : Voice
	{
		public MasteringVoice(XAudio2 device)
		{
		}
	}

	public class SourceVoice : Voice
	{
		public SourceVoice(XAudio2 device, WaveFormat format)
		{
		}

		public Result SubmitSourceBuffer(AudioBuffer buffer)
		{
			CheckDisposed();
			return Result.Record(default(Result));
		}

		public Result Start()
		{
			CheckDisposed();
			return Result.Record(default(Result));
		}

		public Result Stop()
		{
			CheckDisposed();
			return Result.Record(default(Result));
		}

		/// <summary>Drops the queued buffers (all of them once the voice is stopped).</summary>
		public Result FlushSourceBuffers()
		{
			CheckDisposed();
			return Result.Record(default(Result));
		}

		/// <summary>Lets the looping buffer play to the end of its current pass, then stop.</summary>
		public Result ExitLoop()
		{
			CheckDisposed();
			return Result.Record(default(Result));
		}
	}

	public class AudioBuffer
	{
		public Stream AudioData { get; set; }
		public int AudioBytes { get; set; }

		/// <summary>0 plays once; XAudio2.LoopInfinite loops until ExitLoop.</summary>
		public int LoopCount { get; set; }
		public BufferFlags Flags { get; set; }
	}

	[Flags]
	public enum BufferFlags
	{
		None = 0,
		EndOfStream = 0x40,
	}
}

namespace SlimDX.Multimedia
{
	public enum WaveFormatTag : short
	{
		Pcm = 1,
		IeeeFloat = 3,
	}

	public class WaveFormat
	{
		public WaveFormatTag FormatTag { get; set; }
		public short Channels { get; set; }
		public int SamplesPerSecond { get; set; }
		public int AverageBytesPerSecond { get; set; }
		public short BlockAlignment { get; set; }
		public short BitsPerSample { get; set; }
	}
}
