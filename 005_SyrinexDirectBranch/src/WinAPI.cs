/*
 * Finds the name of the client computer the user works from, and falls back to the local machine
 * name. It first asks Remote Desktop Services for the current session's client name through
 * Wtsapi32, and uses Environment.MachineName if that call fails or gives no usable name. If the
 * result matches the local machine name, a non-blank ClientName environment variable that differs
 * from it takes its place.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Syrinex.Direct.Branch
{
    public class WinAPI
    {
        /// <summary>
        /// The members have no explicit values, so each takes its position (WTSClientName is 10);
        /// the native call receives these numbers, so their order must not change.
        /// </summary>
        enum WTS_INFO_CLASS
        {
            WTSInitialProgram,
            WTSApplicationName,
            WTSWorkingDirectory,
            WTSOEMId,
            WTSSessionId,
            WTSUserName,
            WTSWinStationName,
            WTSDomainName,
            WTSConnectState,
            WTSClientBuildNumber,
            WTSClientName,
            WTSClientDirectory,
            WTSClientProductId,
            WTSClientHardwareId,
            WTSClientAddress,
            WTSClientDisplay,
            WTSClientProtocolType,
            WTSIdleTime,
            WTSLogonTime,
            WTSIncomingBytes,
            WTSOutgoingBytes,
            WTSIncomingFrames,
            WTSOutgoingFrames,
            WTSClientInfo,
            WTSSessionInfo
        }
        [DllImport("Wtsapi32.dll", EntryPoint = "WTSQuerySessionInformation", SetLastError = true)]
        static extern bool WTSQuerySessionInformation(IntPtr hServer, int sessionId, WTS_INFO_CLASS wtsInfoClass, out IntPtr ppBuffer, out uint pBytesReturned);
        [DllImport("Wtsapi32.dll", EntryPoint = "WTSFreeMemory")]
        static extern void WTSFreeMemory(IntPtr pointer);

        // Remote Desktop Services
        public static string GetHostName()
        {
            string hostName = "localhost";
            IntPtr pBuff;
            uint ioSize;

            // Check for TS session first.
            if (WTSQuerySessionInformation(IntPtr.Zero, -1, WTS_INFO_CLASS.WTSClientName, out pBuff, out ioSize) && ioSize > 2)
            {
                hostName = Marshal.PtrToStringAnsi(pBuff);
                // The buffer is allocated by the WTS API and has to be released with WTSFreeMemory
                // once the string has been copied out.
                WTSFreeMemory(pBuff);
            }
            else
            {
                hostName = Environment.MachineName;
            }

            // Fall back to the ClientName environment variable when the name is the local machine's.
            if (hostName.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                string envClientName = Environment.GetEnvironmentVariable("ClientName");
                if (!string.IsNullOrWhiteSpace(envClientName) && !envClientName.Equals(hostName, StringComparison.OrdinalIgnoreCase))
                {
                    hostName = envClientName;
                }
            }

            return hostName;
        }
    }
}
