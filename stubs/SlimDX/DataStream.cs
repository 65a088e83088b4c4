// Stand-in for SlimDX (DirectX wrapper): DataStream is a real stream over real unmanaged memory (the memory behind locked textures and buffers); nothing is faked here.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace SlimDX
{
	/// <summary>
	/// A block of zeroed unmanaged memory owned by a resource (a texture level, a vertex or index
	/// buffer). Freed by Dispose or, failing that, by the finalizer.
	/// </summary>
	internal sealed class UnmanagedBlock : IDisposable
	{
		IntPtr pointer;
		readonly long size;

		public UnmanagedBlock(long size)
		{
			this.size = size;
			pointer = Marshal.AllocHGlobal(new IntPtr(Math.Max(size, 1)));
			unsafe
			{
				byte* p = (byte*)pointer;
				for (long i = 0; i < size; i++)
					p[i] = 0;
			}
			if (size > 0)
				GC.AddMemoryPressure(size);
		}

		public IntPtr Pointer
		{
			get
			{
				if (pointer == IntPtr.Zero)
					throw new ObjectDisposedException("UnmanagedBlock");
				return pointer;
			}
		}

		public long Size
		{
			get { return size; }
		}

		public void Dispose()
		{
			Free();
			GC.SuppressFinalize(this);
		}

		~UnmanagedBlock()
		{
			Free();
		}

		void Free()
		{
			if (pointer == IntPtr.Zero)
				return;
			Marshal.FreeHGlobal(pointer);
			pointer = IntPtr.Zero;
			if (size > 0)
				GC.RemoveMemoryPressure(size);
		}
	}

	/// <summary>
	/// A Stream over a window of unmanaged memory. It does not own the memory (it only keeps the
	/// owning block alive): the resource that handed it out closes it on Unlock or Dispose, after
	/// which any use throws.
	/// </summary>
	public class DataStream : Stream
	{
		readonly UnmanagedBlock owner;
		IntPtr buffer;
		readonly long size;
		long position;

		internal DataStream(UnmanagedBlock owner, long offset, long sizeInBytes)
		{
			this.owner = owner;
			buffer = new IntPtr(owner.Pointer.ToInt64() + offset);
			size = sizeInBytes;
		}

		/// <summary>Address of the first byte of the stream (independent of Position).</summary>
		public IntPtr DataPointer
		{
			get
			{
				CheckOpen();
				return buffer;
			}
		}

		public override bool CanRead
		{
			get { return buffer != IntPtr.Zero; }
		}

		public override bool CanSeek
		{
			get { return buffer != IntPtr.Zero; }
		}

		public override bool CanWrite
		{
			get { return buffer != IntPtr.Zero; }
		}

		public override long Length
		{
			get
			{
				CheckOpen();
				return size;
			}
		}

		public override long Position
		{
			get
			{
				CheckOpen();
				return position;
			}
			set { Seek(value, SeekOrigin.Begin); }
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			CheckOpen();
			if (origin == SeekOrigin.Current)
				offset += position;
			else if (origin == SeekOrigin.End)
				offset += size;
			return position = offset;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			CheckOpen();
			int n = (int)Math.Min(count, size - position);
			if (n <= 0)
				return 0;
			Marshal.Copy(Current, buffer, offset, n);
			GC.KeepAlive(owner);
			position += n;
			return n;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			CheckOpen();
			if (count > size - position)
				throw new EndOfStreamException("Cannot write beyond the end of the stream.");
			if (count == 0)
				return;
			Marshal.Copy(buffer, offset, Current, count);
			GC.KeepAlive(owner);
			position += count;
		}

		/// <summary>Writes the elements back to back at the current position.</summary>
		public void WriteRange<T>(T[] data) where T : struct
		{
			CheckOpen();
			int total = Marshal.SizeOf(typeof(T)) * data.Length;
			if (total > size - position)
				throw new EndOfStreamException("Cannot write beyond the end of the stream.");
			var bytes = new byte[total];
			Buffer.BlockCopy(data, 0, bytes, 0, total);
			Marshal.Copy(bytes, 0, Current, total);
			position += total;
			GC.KeepAlive(owner);
		}

		public override void Flush()
		{
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException("A DataStream has a fixed length.");
		}

		protected override void Dispose(bool disposing)
		{
			buffer = IntPtr.Zero;
			base.Dispose(disposing);
		}

		IntPtr Current
		{
			get { return new IntPtr(buffer.ToInt64() + position); }
		}

		void CheckOpen()
		{
			if (buffer == IntPtr.Zero)
				throw new ObjectDisposedException("DataStream", "The stream was closed (its resource was unlocked or disposed).");
		}
	}
}
