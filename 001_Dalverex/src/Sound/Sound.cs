using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using NVorbis;
using SlimDX.Multimedia;
using SlimDX.XAudio2;

namespace Dalverex.Sound
{
	/// <summary>
	/// A clip (Ogg Vorbis or WAV) decoded whole to PCM and played on its own XAudio2 source voice.
	/// The voice lives from Play until Stop, Dispose or the end of the clip. EndPlaying follows a
	/// Stopwatch started by Play, so timing works without a device too (NoUseXAudio2, or no audio
	/// device). Every member may be called from any thread.
	/// </summary>
	public sealed class Sound : IDisposable
	{
		/// <summary>
		/// One lock for the device, the mute flag, the playing list and the state of every Sound.
		/// </summary>
		static readonly object sync = new object();

		static bool initialized;
		static XAudio2 device;
		static MasteringVoice masteringVoice;
		static bool muted;

		/// <summary>
		/// Sounds between Play and Stop. A clip that ended by itself stays here until the next Play,
		/// MuteSound or UnmuteSound removes it and frees its voice.
		/// </summary>
		static readonly List<Sound> playing = new List<Sound>();

		readonly WaveFormat format;
		readonly byte[] data;

		/// <summary>
		/// The clip's length in TimeSpan ticks, rounded up.
		/// </summary>
		readonly long lengthTicks;

		readonly Stopwatch clock = new Stopwatch();
		SourceVoice voice;
		double volume = 1.0;
		bool isLoop;
		bool isPlaying;
		bool disposed;

		/// <summary>
		/// While not looping: the time since Play at which playback ends.
		/// </summary>
		long endTicks;

		/// <summary>
		/// While looping: the time since Play at which the looping copy began.
		/// </summary>
		long loopFromTicks;

		Sound(WaveFormat format, byte[] data)
		{
			this.format = format;
			this.data = data;
			long frames = data.Length / format.BlockAlignment;
			lengthTicks = (frames * TimeSpan.TicksPerSecond + format.SamplesPerSecond - 1) / format.SamplesPerSecond;
		}

		/// <summary>
		/// Creates the XAudio2 engine and its mastering voice, once. With Config.Base.NoUseXAudio2,
		/// or when XAudio2 cannot start, no device is made and sounds are timed but not heard.
		/// </summary>
		public static void Initialize()
		{
			lock (sync)
			{
				if (initialized)
				{
					return;
				}
				initialized = true;

				if (Config.Base != null && Config.Base.NoUseXAudio2)
				{
					Trace.Info("Sound: XAudio2 is turned off; sounds will not be heard.");
					return;
				}
				try
				{
					device = new XAudio2();
					masteringVoice = new MasteringVoice(device);
				}
				catch (Exception ex)
				{
					Trace.Error("Sound: XAudio2 cannot start; sounds will not be heard. {0}", ex.Message);
					ReleaseDevice();
				}
			}
		}

		/// <summary>
		/// Frees the voices still playing, then the engine. Sounds used afterwards are timed but not
		/// heard, until Initialize runs again.
		/// </summary>
		public static void SystemDispose()
		{
			lock (sync)
			{
				foreach (Sound sound in playing)
				{
					sound.ReleaseVoice();
				}
				playing.Clear();
				ReleaseDevice();
				initialized = false;
			}
		}

		/// <summary>
		/// Silences every sound, those playing and those started later, until UnmuteSound. Called
		/// when the game is suspended, so it does nothing when Config.Current.MuteSoundOnSuspend is
		/// off. Volume keeps returning the value that was set.
		/// </summary>
		public static void MuteSound()
		{
			lock (sync)
			{
				if (Config.Current != null && !Config.Current.MuteSoundOnSuspend)
				{
					return;
				}
				muted = true;
				ApplyVolumeToAll();
			}
		}

		/// <summary>
		/// Gives every sound its own Volume again.
		/// </summary>
		public static void UnmuteSound()
		{
			lock (sync)
			{
				muted = false;
				ApplyVolumeToAll();
			}
		}

		/// <summary>
		/// Reads the stream to its end, closes it and decodes it: Ogg Vorbis (starts with "OggS")
		/// or WAV ("RIFF"…"WAVE", PCM 8/16/24/32 bits or 32-bit float). Other data throws
		/// InvalidDataException, a WAV in another encoding NotSupportedException.
		/// </summary>
		public static Sound FromStream(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream", "Sound.FromStream: no stream (sound file not found?).");
			}

			byte[] bytes;
			try
			{
				using (MemoryStream buffer = new MemoryStream())
				{
					stream.CopyTo(buffer);
					bytes = buffer.ToArray();
				}
			}
			finally
			{
				stream.Dispose();
			}

			if (StartsWith(bytes, 0, "OggS"))
			{
				return DecodeOgg(bytes);
			}
			if (StartsWith(bytes, 0, "RIFF") && StartsWith(bytes, 8, "WAVE"))
			{
				return DecodeWave(bytes);
			}
			throw new InvalidDataException(string.Format(
				"Sound.FromStream: the data ({0} bytes) is neither Ogg Vorbis nor WAV.", bytes.Length));
		}

		/// <summary>
		/// 0 (silent) to 1 (as recorded); values outside are clamped.
		/// </summary>
		public double Volume
		{
			get
			{
				lock (sync)
				{
					return volume;
				}
			}
			set
			{
				lock (sync)
				{
					volume = double.IsNaN(value) ? 0.0 : Math.Max(0.0, Math.Min(1.0, value));
					ApplyVolume();
				}
			}
		}

		/// <summary>
		/// A looping sound never reports EndPlaying. Set during playback, looping carries on after
		/// the current pass (a clip that has already ended stays ended); cleared during playback,
		/// the current pass is the last.
		/// </summary>
		public bool IsLoop
		{
			get
			{
				lock (sync)
				{
					return isLoop;
				}
			}
			set
			{
				lock (sync)
				{
					if (value == isLoop)
					{
						return;
					}
					if (isPlaying)
					{
						long now = clock.Elapsed.Ticks;
						if (value)
						{
							if (now >= endTicks)
							{
								Finish();
							}
							else
							{
								// The looping copy is queued behind the pass now playing.
								loopFromTicks = endTicks;
								if (voice != null)
								{
									voice.SubmitSourceBuffer(CreateBuffer(true));
								}
							}
						}
						else
						{
							if (now < loopFromTicks || lengthTicks == 0)
							{
								endTicks = Math.Max(loopFromTicks, now);
							}
							else
							{
								endTicks = loopFromTicks + ((now - loopFromTicks) / lengthTicks + 1) * lengthTicks;
							}
							if (voice != null)
							{
								// Ends the current loop pass and drops a looping copy still queued.
								voice.ExitLoop();
								voice.FlushSourceBuffers();
							}
						}
					}
					isLoop = value;
				}
			}
		}

		/// <summary>
		/// True before the first Play, after Stop or Dispose, and once the clip's length has passed
		/// since Play; never while looping.
		/// </summary>
		public bool EndPlaying
		{
			get
			{
				lock (sync)
				{
					if (!isPlaying)
					{
						return true;
					}
					if (isLoop)
					{
						return false;
					}
					return clock.Elapsed.Ticks >= endTicks;
				}
			}
		}

		/// <summary>
		/// Starts the clip from its beginning, on a new voice; a sound already playing restarts.
		/// </summary>
		public void Play()
		{
			lock (sync)
			{
				if (disposed)
				{
					throw new ObjectDisposedException("Sound");
				}
				PruneEnded();
				ReleaseVoice();

				isPlaying = true;
				endTicks = lengthTicks;
				loopFromTicks = 0;
				if (!playing.Contains(this))
				{
					playing.Add(this);
				}

				if (device != null && data.Length > 0)
				{
					voice = new SourceVoice(device, format);
					ApplyVolume();
					voice.SubmitSourceBuffer(CreateBuffer(isLoop));
					voice.Start();
				}
				clock.Restart();
			}
		}

		/// <summary>
		/// Ends playback at once and frees the voice; EndPlaying is true from here on.
		/// </summary>
		public void Stop()
		{
			lock (sync)
			{
				Finish();
			}
		}

		/// <summary>
		/// Stops the sound and frees its voice; Play throws afterwards.
		/// </summary>
		public void Dispose()
		{
			lock (sync)
			{
				Finish();
				disposed = true;
			}
		}

		void Finish()
		{
			isPlaying = false;
			clock.Stop();
			ReleaseVoice();
			playing.Remove(this);
		}

		void ReleaseVoice()
		{
			if (voice != null)
			{
				voice.Stop();
				voice.Dispose();
				voice = null;
			}
		}

		void ApplyVolume()
		{
			if (voice != null)
			{
				voice.Volume = muted ? 0.0f : (float)volume;
			}
		}

		AudioBuffer CreateBuffer(bool loop)
		{
			return new AudioBuffer
			{
				AudioData = new MemoryStream(data, false),
				AudioBytes = data.Length,
				Flags = BufferFlags.EndOfStream,
				LoopCount = loop ? XAudio2.LoopInfinite : 0,
			};
		}

		static void ApplyVolumeToAll()
		{
			PruneEnded();
			foreach (Sound sound in playing)
			{
				sound.ApplyVolume();
			}
		}

		/// <summary>
		/// Frees the voices of the clips that have ended by themselves.
		/// </summary>
		static void PruneEnded()
		{
			for (int i = playing.Count - 1; i >= 0; i--)
			{
				Sound sound = playing[i];
				if (!sound.isLoop && sound.clock.Elapsed.Ticks >= sound.endTicks)
				{
					sound.Finish();
				}
			}
		}

		static void ReleaseDevice()
		{
			if (masteringVoice != null)
			{
				masteringVoice.Dispose();
				masteringVoice = null;
			}
			if (device != null)
			{
				device.Dispose();
				device = null;
			}
		}

		static Sound DecodeOgg(byte[] bytes)
		{
			try
			{
				// Only the first logical stream is read; NVorbis keeps any chained stream apart.
				using (VorbisReader reader = new VorbisReader(new MemoryStream(bytes, false), true))
				using (MemoryStream pcm = new MemoryStream())
				{
					int channels = reader.Channels;
					int rate = reader.SampleRate;
					if (channels <= 0 || rate <= 0)
					{
						throw new InvalidDataException("the Vorbis header gives no channels or no sample rate");
					}

					float[] samples = new float[4096 * channels];
					byte[] chunk = new byte[samples.Length * 2];
					int count;
					while ((count = reader.ReadSamples(samples, 0, samples.Length)) > 0)
					{
						for (int i = 0; i < count; i++)
						{
							float s = samples[i] * 32767.0f;
							int v = s >= 32767.0f ? 32767 : s <= -32768.0f ? -32768 : (int)Math.Round(s);
							chunk[2 * i] = (byte)v;
							chunk[2 * i + 1] = (byte)(v >> 8);
						}
						pcm.Write(chunk, 0, count * 2);
					}
					return new Sound(CreateFormat(WaveFormatTag.Pcm, channels, rate, 16), pcm.ToArray());
				}
			}
			catch (Exception ex)
			{
				throw new InvalidDataException("Sound.FromStream: cannot decode the Ogg Vorbis data: " + ex.Message, ex);
			}
		}

		static Sound DecodeWave(byte[] bytes)
		{
			WaveFormat waveFormat = null;
			int dataOffset = -1;
			int dataLength = 0;

			// Chunks follow the 12-byte RIFF header; each is padded to an even size. A chunk cut
			// short by the end of the data keeps what is there.
			long position = 12;
			while (position + 8 <= bytes.Length)
			{
				string id = Encoding.ASCII.GetString(bytes, (int)position, 4);
				long size = ReadUInt32(bytes, (int)position + 4);
				int body = (int)position + 8;
				int available = (int)Math.Min(size, bytes.Length - body);
				if (id == "fmt ")
				{
					waveFormat = ReadWaveFormat(bytes, body, available);
				}
				else if (id == "data" && dataOffset < 0)
				{
					dataOffset = body;
					dataLength = available;
				}
				position = body + size + (size & 1);
			}

			if (waveFormat == null)
			{
				throw new InvalidDataException("Sound.FromStream: the WAV data has no 'fmt ' chunk.");
			}
			if (dataOffset < 0)
			{
				throw new InvalidDataException("Sound.FromStream: the WAV data has no 'data' chunk.");
			}
			dataLength -= dataLength % waveFormat.BlockAlignment;
			byte[] pcm = new byte[dataLength];
			Buffer.BlockCopy(bytes, dataOffset, pcm, 0, dataLength);
			return new Sound(waveFormat, pcm);
		}

		static WaveFormat ReadWaveFormat(byte[] bytes, int offset, int size)
		{
			if (size < 16)
			{
				throw new InvalidDataException("Sound.FromStream: the WAV 'fmt ' chunk is too short.");
			}
			int tag = ReadUInt16(bytes, offset);
			int channels = ReadUInt16(bytes, offset + 2);
			long rate = ReadUInt32(bytes, offset + 4);
			int bits = ReadUInt16(bytes, offset + 14);
			// WAVE_FORMAT_EXTENSIBLE: the real tag opens the sub-format GUID.
			if (tag == 0xFFFE && size >= 26)
			{
				tag = ReadUInt16(bytes, offset + 24);
			}

			bool pcm = tag == (int)WaveFormatTag.Pcm && (bits == 8 || bits == 16 || bits == 24 || bits == 32);
			bool ieeeFloat = tag == (int)WaveFormatTag.IeeeFloat && bits == 32;
			if (!pcm && !ieeeFloat)
			{
				throw new NotSupportedException(string.Format(
					"Sound.FromStream: WAV format 0x{0:X4} with {1} bits is not supported (only PCM and 32-bit float).",
					tag, bits));
			}
			if (channels == 0 || channels > 64 || rate == 0 || rate > int.MaxValue)
			{
				throw new InvalidDataException(string.Format(
					"Sound.FromStream: the WAV data gives {0} channels at {1} Hz.", channels, rate));
			}
			return CreateFormat((WaveFormatTag)tag, channels, (int)rate, bits);
		}

		static WaveFormat CreateFormat(WaveFormatTag tag, int channels, int rate, int bits)
		{
			int block = channels * bits / 8;
			return new WaveFormat
			{
				FormatTag = tag,
				Channels = (short)channels,
				SamplesPerSecond = rate,
				BitsPerSample = (short)bits,
				BlockAlignment = (short)block,
				AverageBytesPerSecond = rate * block,
			};
		}

		static bool StartsWith(byte[] bytes, int offset, string text)
		{
			if (bytes.Length < offset + text.Length)
			{
				return false;
			}
			for (int i = 0; i < text.Length; i++)
			{
				if (bytes[offset + i] != text[i])
				{
					return false;
				}
			}
			return true;
		}

		static int ReadUInt16(byte[] bytes, int offset)
		{
			return bytes[offset] | bytes[offset + 1] << 8;
		}

		static long ReadUInt32(byte[] bytes, int offset)
		{
			return (uint)(bytes[offset] | bytes[offset + 1] << 8 | bytes[offset + 2] << 16 | bytes[offset + 3] << 24);
		}
	}
}
