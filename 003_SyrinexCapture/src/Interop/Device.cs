using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Syrinex.Capture.Interop
{
	/// <summary>
	/// The native capture library's API. Calls that return int give an XCaptureStatus value; the
	/// item calls write the path of the item XML they produce into the StringBuilder (or, for
	/// GetProcessedItem, to itemPath + guid + ".xml").
	/// </summary>
	[ComVisible(false)]
	public static class Device
	{
		private const string Library = "XCapture.dll";

		[DllImport(Library)]
		public static extern IntPtr GetNewHandle();

		/// <summary>
		/// The table goes to the library by reference: Mono's by-value copy of this packed struct of
		/// function pointers crashes now and then.
		/// </summary>
		public static int RegisterCallbackTable(IntPtr handle, CallbackTable callbackTable, bool registerCallbacks)
		{
			return RegisterCallbackTable(handle, ref callbackTable, registerCallbacks);
		}

		[DllImport(Library)]
		private static extern int RegisterCallbackTable(IntPtr handle, ref CallbackTable callbackTable, bool registerCallbacks);

		/// <summary>
		/// The config goes to the library by reference, as a Windows x64 caller passes a struct this
		/// large; Mono refuses to pass it by value.
		/// </summary>
		public static int SetConfig(IntPtr handle, CaptureConfig config)
		{
			return SetConfig(handle, ref config);
		}

		[DllImport(Library)]
		private static extern int SetConfig(IntPtr handle, ref CaptureConfig config);

		[DllImport(Library)]
		public static extern int StartUp(IntPtr handle);

		[DllImport(Library)]
		public static extern int ShutDown(IntPtr handle);

		[DllImport(Library)]
		public static extern int StartFeed(IntPtr handle);

		[DllImport(Library)]
		public static extern int StartFeedNoSequence(IntPtr handle);

		[DllImport(Library)]
		public static extern int StopFeed(IntPtr handle);

		[DllImport(Library)]
		public static extern int GetStatus(IntPtr handle);

		[DllImport(Library)]
		public static extern int SetSymbol(IntPtr handle, string fieldName, string fieldValue);

		[DllImport(Library)]
		public static extern int GetVirtualItem(IntPtr handle, string micr, StringBuilder itemPath);

		[DllImport(Library)]
		public static extern int GetVirtualItemNoSequence(IntPtr handle, string micr, StringBuilder itemPath);

		[DllImport(Library)]
		public static extern int GetVirtualItemPredefined(IntPtr handle, IntPtr[] itemFields, int fieldCount, StringBuilder itemPath);

		[DllImport(Library)]
		public static extern int GetVirtualItemPredefinedNoSequence(IntPtr handle, IntPtr[] itemFields, int fieldCount, StringBuilder itemPath);

		[DllImport(Library)]
		public static extern int GetProcessedItem(IntPtr handle, string guid, string micr, double sequence, string itemPath);

		[DllImport(Library)]
		public static extern int GetProcessedItemEx(IntPtr handle, string guid, string micr, double sequence, string itemPath, IntPtr[] itemFields, int fieldCount);

		[DllImport(Library)]
		public static extern int SetRescanProperties(IntPtr handle, string origMICR);

		[DllImport(Library)]
		public static extern int SetAdminRescan(IntPtr handle, bool adminRescan);

		[DllImport(Library)]
		public static extern int ApproveSuspendedItem(IntPtr handle, bool approve);

		[DllImport(Library)]
		public static extern int SubmitCalled(IntPtr handle);
	}
}
