/*
 * Turns a nonzero native result code into a .NET exception: codes below 5000 become Win32-style
 * HRESULTs, and codes in the 5000s and 6000s become IOExceptions with localized messages.
 */
using System.Globalization;
using System.Runtime.InteropServices;

namespace Syrinex.ImageVision
{
	internal sealed class IVExceptionHelper
	{
		internal static void ThrowExceptionForResult(int result)
		{
			// Exactly 5000, exactly 6000, and codes from 7000 up fall through to a bare
			// IOException.
			if (result < 5000)
			{
				Marshal.ThrowExceptionForHR(unchecked((int)(0x80070000 | result)));
			}
			else if (result > 5000 && result < 6000)
			{
				throw new System.IO.IOException(ResourceTable.GetString("IV_NET_" + result.ToString(CultureInfo.InvariantCulture)));
			}
			else if (result > 6000 && result < 7000)
			{
				throw new System.IO.IOException(ResourceTable.GetString("IV_DB_" + result.ToString(CultureInfo.InvariantCulture)));
			}

			throw new System.IO.IOException();
		}
	}
}
