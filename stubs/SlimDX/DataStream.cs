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
			if (size < 0)
				throw new ArgumentOutOfRangeException("size");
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
		readonly bool canRead;
		readonly bool canWrite;

		internal DataStream(UnmanagedBlock owner, long offset, long sizeInBytes, bool canRead, bool canWrite)
		{
			if (owner == null)
				throw new ArgumentNullException("owner");
			if (offset < 0 || sizeInBytes < 0 || offset + sizeInBytes > owner.Size)
				throw new ArgumentOutOfRangeException("sizeInBytes");
			this.owner = owner;
			buffer = new IntPtr(owner.Pointer.ToInt64() + offset);
			size = sizeInBytes;
			this.canRead = canRead;
			this.canWrite = canWrite;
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
			get { return buffer != IntPtr.Zero && canRead; }
		}

		public override bool CanSeek
		{
			get { return buffer != IntPtr.Zero; }
		}

		public override bool CanWrite
		{
			get { return buffer != IntPtr.Zero && canWrite; }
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
			long target;
			switch (origin)
			{
				case SeekOrigin.Begin:
					target = offset;
					break;
				case SeekOrigin.Current:
					target = position + offset;
					break;
				case SeekOrigin.End:
					target = size + offset;
					break;
				default:
					throw new ArgumentException("Unknown SeekOrigin.", "origin");
			}
			if (target < 0 || target > size)
				throw new ArgumentOutOfRangeException("offset", "Seek position is outside the stream.");
			position = target;
			return position;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			CheckRange(buffer, offset, count);
			if (!CanRead)
				throw new NotSupportedException("The stream does not support reading.");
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
			CheckRange(buffer, offset, count);
			if (!CanWrite)
				throw new NotSupportedException("The stream does not support writing.");
			if (count > size - position)
				throw new EndOfStreamException("Cannot write beyond the end of the stream.");
			if (count == 0)
				return;
			Marshal.Copy(buffer, offset, Current, count);
			GC.KeepAlive(owner);
			position += count;
		}

		/// <summary>Reads one struct at the current position and advances past it.</summary>
		public T Read<T>() where T : struct
		{
			CheckOpen();
			if (!CanRead)
				throw new NotSupportedException("The stream does not support reading.");
			int sz = Marshal.SizeOf(typeof(T));
			if (sz > size - position)
				throw new EndOfStreamException("Cannot read beyond the end of the stream.");
			T value = (T)Marshal.PtrToStructure(Current, typeof(T));
			GC.KeepAlive(owner);
			position += sz;
			return value;
		}

		/// <summary>Writes one struct at the current position and advances past it.</summary>
		public void Write<T>(T value) where T : struct
		{
			CheckOpen();
			if (!CanWrite)
				throw new NotSupportedException("The stream does not support writing.");
			int sz = Marshal.SizeOf(typeof(T));
			if (sz > size - position)
				throw new EndOfStreamException("Cannot write beyond the end of the stream.");
			Marshal.StructureToPtr(value, Current, false);
			GC.KeepAlive(owner);
			position += sz;
		}

		/// <summary>Writes the elements back to back at the current position.</summary>
		public void WriteRange<T>(T[] data) where T : struct
		{
			if (data == null)
				throw new ArgumentNullException("data");
			WriteRange(data, 0, data.Length);
		}

		public void WriteRange<T>(T[] data, int offset, int count) where T : struct
		{
			if (data == null)
				throw new ArgumentNullException("data");
			if (offset < 0 || count < 0 || offset + count > data.Length)
				throw new ArgumentOutOfRangeException("count");
			CheckOpen();
			if (!CanWrite)
				throw new NotSupportedException("The stream does not support writing.");
			int sz = Marshal.SizeOf(typeof(T));
			long total = (long)sz * count;
			if (total > size - position)
				throw new EndOfStreamException("Cannot write beyond the end of the stream.");
			if (typeof(T).IsPrimitive)
			{
				var bytes = new byte[total];
				Buffer.BlockCopy(data, offset * sz, bytes, 0, (int)total);
				Marshal.Copy(bytes, 0, Current, (int)total);
				position += total;
			}
			else
			{
				for (int i = 0; i < count; i++)
				{
					Marshal.StructureToPtr(data[offset + i], Current, false);
					position += sz;
				}
			}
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

		void CheckRange(byte[] array, int offset, int count)
		{
			CheckOpen();
			if (array == null)
				throw new ArgumentNullException("buffer");
			if (offset < 0 || count < 0 || offset + count > array.Length)
				throw new ArgumentOutOfRangeException("count");
		}
	}
}
