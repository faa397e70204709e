using System.Runtime.InteropServices;

namespace Syrinex.Capture.Utility
{
	/// <summary>
	/// Trace output of the duplicate checker: errors always, the rest once EnableLog(true) is called.
	/// </summary>
	[ComVisible(false)]
	public static class DupTrace
	{
		private static bool _enabled = false;

		public static void EnableLog(bool enable)
		{
			_enabled = enable;
		}

		public static void Trace(string message)
		{
			if (_enabled)
				System.Diagnostics.Trace.WriteLine(message, "DuplicateChecker");
		}

		public static void TraceStart(string method)
		{
			Trace("Enter " + method);
		}

		public static void TraceStop(string method)
		{
			Trace("Exit " + method);
		}

		public static void TraceError(string message)
		{
			System.Diagnostics.Trace.WriteLine(message, "Error");
		}
	}
}
