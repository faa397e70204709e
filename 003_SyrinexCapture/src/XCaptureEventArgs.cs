/*
 * Event payloads and an exception that carry a captured item or an XCaptureStatus to listeners and
 * callers. Each value is set once in its constructor. All three are kept out of COM.
 */
using System;
using System.Runtime.InteropServices;

namespace Syrinex.Capture
{
	[ComVisible(false)]
	public class XCaptureItemEventArgs : EventArgs
	{
		public XCaptureItemEventArgs(XCaptureItem item)
		{
			Item = item;
		}

		public XCaptureItem Item { get; private set; }
	}

	[ComVisible(false)]
	public class XCaptureExceptionEventArgs : EventArgs
	{
		public XCaptureExceptionEventArgs(XCaptureStatus status)
		{
			Status = status;
		}

		public XCaptureStatus Status { get; private set; }
	}

	/// <summary>
	/// A device status that stops the requested operation.
	/// </summary>
	[ComVisible(false)]
	public class XCaptureStatusException : ApplicationException
	{
		public XCaptureStatusException(string message, XCaptureStatus status) : base(message)
		{
			Status = status;
		}

		public XCaptureStatus Status { get; private set; }
	}
}
