/*
 * Exposes a native "ivio" file handle as a .NET Stream. The constructor maps FileMode, FileAccess
 * and FileShare onto native open flags and modes, opens the file, and caches its length. For paths
 * containing "dbf", the constructor also opens a database handle. Read, Write, Seek and SetLength
 * call the native functions, hand any nonzero result to IVExceptionHelper, and keep the cached
 * _position and _length in step. Dispose closes the database handle before the file handle and
 * zeros both, which later I/O calls detect as disposal.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

namespace Syrinex.ImageVision
{
	public class IVFileStream : Stream
	{
		private bool _canRead;
		private bool _canWrite;
		private bool _canSeek;

		private long _position;
		private long _length;

		/// <summary>
		/// Holds the last native result code; every native call overwrites it, including the close
		/// calls in Dispose.
		/// </summary>
		private int _result;

		[SecuritySafeCritical]
		public IVFileStream(string path) : this(path, FileMode.Open)
		{
		}

		/// <summary>
		/// Append defaults to write-only access and every other mode to read/write; the default
		/// FileShare.Read maps below to denying other writers.
		/// </summary>
		[SecuritySafeCritical]
		public IVFileStream(string path, FileMode mode) : this(path, mode, (mode == FileMode.Append) ? FileAccess.Write : FileAccess.ReadWrite, FileShare.Read)
		{
		}

		[SecuritySafeCritical]
		public IVFileStream(string path, FileMode mode, FileAccess access) : this(path, mode, access, FileShare.Read)
		{
		}

		/// <summary>
		/// Zero means never opened or already disposed; Read, Write, Seek, SetLength and Flush
		/// check it first.
		/// </summary>
		private IntPtr _handle = IntPtr.Zero;

		// DB ファイルのハンドル
		private IntPtr _dbfHandle = IntPtr.Zero;

		[SecuritySafeCritical]
		public IVFileStream(string path, FileMode mode, FileAccess access, FileShare share)
		{
			if (!path.StartsWith(@"\"))
			{
				throw new ArgumentException(String.Empty, nameof(path));
			}

			// Worked mapping: Create gives ReplaceIfExists|CreateIfNew = 0x12, OpenOrCreate gives
			// 0x11, and Truncate gives 0x02; an unlisted mode keeps OpenIfExists.
			OpenFlag openFlag = OpenFlag.OpenIfExists;
			OpenMode openMode = OpenMode.ReadOnly;

			// Append opens only an existing file; moving to its end happens after the length has
			// been read.
			if (mode == FileMode.Append)
			{
				openFlag = OpenFlag.OpenIfExists;
			}
			else if (mode == FileMode.Create)
			{
				openFlag = OpenFlag.ReplaceIfExists | OpenFlag.CreateIfNew;
			}
			else if (mode == FileMode.CreateNew)
			{
				openFlag = OpenFlag.CreateIfNew;
			}
			else if (mode == FileMode.Open)
			{
				openFlag = OpenFlag.OpenIfExists;
			}
			else if (mode == FileMode.OpenOrCreate)
			{
				openFlag = OpenFlag.OpenIfExists | OpenFlag.CreateIfNew;
			}
			else if (mode == FileMode.Truncate)
			{
				openFlag = OpenFlag.ReplaceIfExists;
			}

			// FileAccess.Read keeps ReadOnly, which is zero.
			if (access == FileAccess.Write)
			{
				openMode = OpenMode.WriteOnly;
			}
			else if (access == FileAccess.ReadWrite)
			{
				openMode = OpenMode.ReadWrite;
			}

			// Sharing adds a deny flag to the access bits; for example, ReadWrite with
			// FileShare.Read gives 0x02|0x20 = 0x22. Combined values such as Read|Delete match no
			// branch and add no deny flag.
			if (share == FileShare.Inheritable)
			{
				throw new ArgumentException(String.Empty, nameof(share));
			}
			else if (share == FileShare.None)
			{
				openMode |= OpenMode.DenyReadWrite;
			}
			else if (share == FileShare.Read)
			{
				openMode |= OpenMode.DenyWrite;
			}
			else if (share == FileShare.Write)
			{
				openMode |= OpenMode.DenyRead;
			}
			else if (share == FileShare.ReadWrite)
			{
				openMode |= OpenMode.DenyNone;
			}

			int action = 0;

			// The match is a case-sensitive substring test anywhere in the path. The database is
			// always opened read/write, and the file open below replaces its result code.
			if (path.Contains("dbf"))
			{
				_result = Ivio.OpenDbf(out _dbfHandle, path, OpenMode.ReadWrite, null, 0);
			}

			// NOTE: 2013/05/30 現在、IVOpen は openFlag に None が指定できない。
			_result = Ivio.Open(path, out _handle, out action, 0, CreationFlag.Normal, openFlag, openMode, IntPtr.Zero);
			// A result in the 5000s gets exactly one retry with the same arguments, and only the
			// retry's code is checked.
			if (_result > 5000 && _result < 6000)
			{
				_result = Ivio.Open(path, out _handle, out action, 0, CreationFlag.Normal, openFlag, openMode, IntPtr.Zero);
			}

			try
			{
				// Any exception from here on goes through the catch, so the handles opened above
				// are closed before the exception reaches the caller.
				if (_result != 0)
				{
					IVExceptionHelper.ThrowExceptionForResult(_result);
				}

				// CanRead and CanWrite come from the requested access, not from the native open
				// mode.
				_canRead = ((access & FileAccess.Read) != 0);
				_canWrite = ((access & FileAccess.Write) != 0);
				_canSeek = true;
				// Length is cached here; Write and SetLength keep it, and Flush re-reads it.
				_length = GetLength();
				if (mode == FileMode.Append)
				{
					// SeekCore moves the native pointer and sets _position to the position the
					// native call reports.
					SeekCore(0, SeekOrigin.End);
				}
			}
			catch
			{
				// A failed open or length query closes the handles opened above, the database included.
				Dispose(true);
				throw;
			}
		}

		public override bool CanRead
		{
			get { return _canRead; }
		}

		public override bool CanWrite
		{
			get { return _canWrite; }
		}

		public override bool CanSeek
		{
			get { return _canSeek; }
		}

		public override long Length
		{
			get { return _length; }
		}

		public override long Position
		{
			get
			{
				return _position;
			}
			set
			{
				// The position is set through the native seek, so the stored value is whatever the
				// native call reports.
				_position = SeekCore(value, SeekOrigin.Begin);
			}
		}

		/// <summary>
		/// Lets derived classes change the cached position without calling the native seek.
		/// </summary>
		protected long InnerPosition
		{
			get
			{
				return _position;
			}
			set
			{
				_position = value;
			}
		}

		public override void Close()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Writes nothing itself; it only refreshes the cached Length from native file info.
		/// </summary>
		public override void Flush()
		{
			if (_handle == IntPtr.Zero)
			{
				throw new ObjectDisposedException(null);
			}
			_length = GetLength();
		}

		[SecuritySafeCritical]
		public override int Read(byte[] buffer, int offset, int count)
		{
			if (_handle == IntPtr.Zero)
			{
				throw new ObjectDisposedException(null);
			}
			if (buffer == null)
			{
				throw new ArgumentNullException("buffer");
			}
			if (offset < 0)
			{
				throw new ArgumentException(String.Empty, nameof(offset));
			}
			if (count < 0)
			{
				throw new ArgumentException(String.Empty, nameof(count));
			}
			// Example: a 10-byte buffer with offset 8 leaves 2 bytes, so a count of 3 is rejected.
			if ((buffer.Length - offset) < count)
			{
				throw new ArgumentException(String.Empty, nameof(offset));
			}
			if (!CanRead)
			{
				throw new InvalidOperationException();
			}

			// buffer をピン止め（GC のヒープ移動を発生させない）する。
			GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			int bytesRead = 0;
			try
			{
				// Passes the address of buffer[offset]; pinning keeps that address valid for the
				// native call.
				_result = Ivio.Read(_handle, Marshal.UnsafeAddrOfPinnedArrayElement((Array)handle.Target, offset), count, out bytesRead);
				if (_result != 0)
				{
					IVExceptionHelper.ThrowExceptionForResult(_result);
				}
				// Advances by the bytes actually read, which can be fewer than count.
				_position += bytesRead;
			}
			finally
			{
				// Runs on both success and failure, so the pin is never left behind.
				if (handle.IsAllocated)
				{
					handle.Free();
				}
			}

			return bytesRead;
		}

		[SecuritySafeCritical]
		public override long Seek(long offset, SeekOrigin origin)
		{
			return SeekCore(offset, origin);
		}

		[SecuritySafeCritical]
		private long SeekCore(long offset, SeekOrigin origin)
		{
			if (_handle == IntPtr.Zero)
			{
				throw new ObjectDisposedException(null);
			}
			if (!CanSeek)
			{
				throw new InvalidOperationException();
			}

			int newPosition = 0;
			// The offset is cast to int before the call, and the position the native call returns
			// replaces the cached one.
			_result = Ivio.Seek(_handle, (int)offset, origin, out newPosition);
			if (_result != 0)
			{
				IVExceptionHelper.ThrowExceptionForResult(_result);
			}
			_position = newPosition;

			return _position;
		}

		[SecuritySafeCritical]
		public override void SetLength(long value)
		{
			if (_handle == IntPtr.Zero)
			{
				throw new ObjectDisposedException(null);
			}
			if (!CanSeek)
			{
				throw new InvalidOperationException();
			}
			if (!CanWrite)
			{
				throw new InvalidOperationException();
			}
			_result = Ivio.SetFileSize(_handle, (int)value);
			// _position is updated before the result check, whereas Length changes only after the
			// call succeeds; the native file pointer is not moved here.
			_position = value;
			if (_result != 0)
			{
				IVExceptionHelper.ThrowExceptionForResult(_result);
			}
			_length = value;
		}

		[SecuritySafeCritical]
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (_handle == IntPtr.Zero)
			{
				throw new ObjectDisposedException(null);
			}
			if (buffer == null)
			{
				throw new ArgumentNullException("buffer");
			}
			if (offset < 0)
			{
				throw new ArgumentException(String.Empty, nameof(offset));
			}
			if (count < 0)
			{
				throw new ArgumentException(String.Empty, nameof(count));
			}
			if ((buffer.Length - offset) < count)
			{
				throw new ArgumentException(String.Empty, nameof(offset));
			}
			if (!CanWrite)
			{
				throw new InvalidOperationException();
			}

			// buffer をピン止め（GC のヒープ移動を発生させない）する。
			GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			int bytesWritten = 0;
			try
			{
				_result = Ivio.Write(_handle, Marshal.UnsafeAddrOfPinnedArrayElement((Array)handle.Target, offset), count, out bytesWritten);
				if (_result != 0)
				{
					IVExceptionHelper.ThrowExceptionForResult(_result);
				}
				_position += bytesWritten;
				// Grows the cached length when a write passes the end; for example, 10 bytes
				// written at position 95 of a 100-byte file give a Length of 105.
				if (_position > _length)
				{
					_length = _position;
				}
			}
			finally
			{
				if (handle.IsAllocated)
				{
					handle.Free();
				}
			}

			// A short write throws after _position and _length have already advanced by
			// bytesWritten.
			if (bytesWritten != count)
			{
				throw new IOException();
			}
		}

		[SecuritySafeCritical]
		protected virtual long GetLength()
		{
			FileStatus status = new FileStatus();

			// Marshal.SizeOf reports the struct size to the native call: 24 bytes, for six 4-byte
			// fields.
			_result = Ivio.QueryFileInfo(_handle, FileInfoLevel.Standard, ref status, Marshal.SizeOf(status));
			if (_result != 0)
			{
				IVExceptionHelper.ThrowExceptionForResult(_result);
			}

			// Size is an int field, so the length is widened from 32 bits.
			return status.Size;
		}

		[SecuritySafeCritical]
		protected virtual void Dispose(bool disposing)
		{
			// DB ファイルがオープンしていればクローズする。
			if (_dbfHandle != IntPtr.Zero)
			{
				_result = Ivio.CloseDbf(_dbfHandle);
			}
			// Zeroing the handles makes a second Dispose or Close skip the native calls, and makes
			// later I/O throw ObjectDisposedException.
			_dbfHandle = IntPtr.Zero;

			// NOTE: 2013/05/30 現在、ファイルクローズ時にエラーは発生しない。
			if (_handle != IntPtr.Zero)
			{
				_result = Ivio.Close(_handle);
			}
			_handle = IntPtr.Zero;
		}
	}
}
