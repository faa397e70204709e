/*
 * Declares the P/Invoke surface of the native "ivio" library for file open, close, read, write,
 * seek, info and size calls, directory creation, and database open and close. Also declares the
 * enums and the struct those calls take. Each entry point returns an int result code; IVFileStream
 * treats zero as success and passes other codes to IVExceptionHelper.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Syrinex.ImageVision
{
	internal enum CreationFlag
	{
		Normal = 0,
	}

	internal enum FileInfoLevel
	{
		Standard = 1,
	}

	[Flags]
	internal enum OpenFlag
	{
		None = 0,
		OpenIfExists = 0x0001,
		ReplaceIfExists = 0x0002,
		CreateIfNew = 0x0010,
	}

	[Flags]
	internal enum OpenMode
	{
		ReadOnly = 0x0000,
		WriteOnly = 0x0001,
		ReadWrite = 0x0002,
		DenyReadWrite = 0x0010,
		DenyWrite = 0x0020,
		DenyRead = 0x0030,
		DenyNone = 0x0040
	}

	/// <summary>
	/// Six 4-byte fields, 24 bytes in all; the same layout is used to receive IVQueryFileInfo
	/// output.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	internal struct FileStatus
	{
		public int Creation;
		public int LastAccess;
		public int LastWrite;
		public int Size;
		public int AllocatedSize;
		public int Attributes;
	}

	internal sealed class Ivio
	{
		#region ファイル

		[DllImport("ivio", EntryPoint = "IVOpen")]
		public static extern int Open(
			string fileName,
			out IntPtr handle,
			out int action,
			int fileSize,
			CreationFlag creationFlag,
			OpenFlag openFlag,
			OpenMode openMode,
			IntPtr reserved);

		[DllImport("ivio", EntryPoint = "IVClose")]
		public static extern int Close(
			IntPtr handle);

		[DllImport("ivio", EntryPoint = "IVRead")]
		public static extern int Read(
			IntPtr handle,
			byte[] buffer,
			int bufferLength,
			out int bytesRead);

		[DllImport("ivio", EntryPoint = "IVWrite")]
		public static extern int Write(
			IntPtr handle,
			byte[] buffer,
			int bufferLength,
			out int bytesWritten);

		/// <summary>
		/// These overloads use the same entry points as the byte[] versions, but take a raw pointer
		/// so callers can pass a pinned buffer at an offset.
		/// </summary>
		[DllImport("ivio", EntryPoint = "IVRead")]
		public static extern int Read(
			IntPtr handle,
			IntPtr buffer,
			int bufferLength,
			out int bytesRead);

		[DllImport("ivio", EntryPoint = "IVWrite")]
		public static extern int Write(
			IntPtr handle,
			IntPtr buffer,
			int bufferLength,
			out int bytesWritten);

		/// <summary>
		/// Passes SeekOrigin's integer value straight through as the native origin argument.
		/// </summary>
		[DllImport("ivio", EntryPoint = "IVSetFilePtr")]
		public static extern int Seek(
			IntPtr handle,
			int distance,
			SeekOrigin origin,
			out int newPosition);

		[DllImport("ivio", EntryPoint = "IVQueryFileInfo")]
		public static extern int QueryFileInfo(
			IntPtr handle,
			FileInfoLevel level,
			ref FileStatus status,
			int size);

		[DllImport("ivio", EntryPoint = "IVSetFileSize")]
		public static extern int SetFileSize(
			IntPtr handle,
			int size);

		#endregion

		#region ディレクトリ

		[DllImport("ivio", EntryPoint = "IVCreateDir")]
		public static extern int CreateDirectory(
			string dirName,
			IntPtr reserved);

		#endregion

		#region DB

		[DllImport("ivio", EntryPoint = "DbOpenDatabase")]
		public static extern int OpenDbf(
			out IntPtr handle,
			string fileName,
			OpenMode openMode,
			byte[] recordDefinition,
			long sortPattern);

		[DllImport("ivio", EntryPoint = "DbCloseDatabase")]
		public static extern int CloseDbf(
			IntPtr handle);

		#endregion
	}
}
