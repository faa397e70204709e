/*
 * Wraps the Citrix WFAPI.dll native functions to report where client sessions connect from.
 * CitrixApi holds one server handle: set ServerName, call Open to get the handle, then query
 * through it with GetClientAddress or ListSessions, and call Dispose to close it. Each query
 * receives a buffer allocated by the native library, copies it into a managed WF_CLIENT_ADDRESS or
 * WF_SESSION_INFO, and returns the buffer with WFFreeMemory. CitrixWFApi only declares the
 * P/Invoke entry points and holds no state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Syrinex.Capture.Interop
{
    /// <summary>
    /// Wrapping of Citrix API
    /// </summary>
    public class CitrixApi : IDisposable
    {
        /// <summary>
        /// Standard Winsock address family numbers; AF_INET is IPv4.
        /// </summary>
        public const Int32 AF_UNSPEC = 0;
        public const Int32 AF_INET = 2;
        public const Int32 AF_IPX = 6;
        public const Int32 AF_NETBIOS = 17;
        /// <summary>
        /// Passing session id -1 to the server API selects the session the calling process runs in.
        /// GetClientAddress uses it.
        /// </summary>
        public const Int32 WF_CURRENT_SESSION = -1;

        /// <summary>
        /// Zero until Open stores the handle WFOpenServer returns, and zero again after Dispose.
        /// Every query passes it to the native calls.
        /// </summary>
        private IntPtr ServerHandle = IntPtr.Zero;

        /// <summary>
        /// constructor
        /// </summary>
        public CitrixApi()
        {
            ServerName = string.Empty;
        }

        /// <summary>
        /// set or get Citrix server name
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// open Citrix server
        /// </summary>
        public void Open()
        {
            // Must run before either query. ServerName is the empty string unless the caller sets
            // it first.
            ServerHandle = CitrixWFApi.WFOpenServer(ServerName);
        }

        /// <summary>
        /// get client address of the current session
        /// </summary>
        /// <returns>ip address</returns>
        public string GetClientAddress()
        {
            IntPtr pBytesReturned;
            int count;

            // On success the native call returns true and points pBytesReturned at a buffer the
            // library owns. On failure the method returns the empty string.
            if (CitrixWFApi.WFQuerySessionInformation(ServerHandle, WF_CURRENT_SESSION, WF_INFO_CLASS.WFClientAddress, out pBytesReturned, out count))
            {
                var client = new WF_CLIENT_ADDRESS();

                client = (WF_CLIENT_ADDRESS)Marshal.PtrToStructure(pBytesReturned, client.GetType());

                string address = string.Format("{0}.{1}.{2}.{3}", client.Address[2], client.Address[3], client.Address[4], client.Address[5]);

                // PtrToStructure has already copied the data into the managed struct, so the
                // native buffer can be handed back to the library that allocated it.
                CitrixWFApi.WFFreeMemory(pBytesReturned);

                return address;
            }

            return string.Empty;
        }

        /// <summary>
        /// enumerate sessions and client addresses
        /// </summary>
        /// <returns>connection session state</returns>
        public IEnumerable<WFSession> ListSessions()
        {
            // As an iterator, none of this runs until the caller enumerates the result. Native
            // calls then happen only as items are pulled.
            IntPtr pSessionInfo = IntPtr.Zero;
            Int32 count = 0;
            // Reserved 0 and Version 1 are passed. A nonzero result means success, with
            // pSessionInfo pointing at count consecutive WF_SESSION_INFO records.
            int result = CitrixWFApi.WFEnumerateSessions(ServerHandle, 0, 1, ref pSessionInfo, ref count);
            int dataSize = Marshal.SizeOf(typeof(WF_SESSION_INFO));
            // The pointer is walked as a 64-bit integer, so record i starts at pSessionInfo + i ×
            // dataSize. If dataSize were 12, the third record would start 24 bytes in.
            Int64 current = (Int64)pSessionInfo;

            if (result != 0)
            {
                for (int i = 0; i < count; i++)
                {
                    var wfSessionInfo = (WF_SESSION_INFO)Marshal.PtrToStructure((IntPtr)current, typeof(WF_SESSION_INFO));

                    current += dataSize;

                    IntPtr pBytesReturned = IntPtr.Zero;
                    int returnSize = 0;
                    var wfsession = new WFSession();

                    wfsession.ConnectionState = wfSessionInfo.State;

                    // Sessions whose client address cannot be queried are skipped, not yielded
                    // with an empty address.
                    if (CitrixWFApi.WFQuerySessionInformation(ServerHandle, wfSessionInfo.SessionID, WF_INFO_CLASS.WFClientAddress, out pBytesReturned, out returnSize) == true)
                    {
                        var wfaddress = new WF_CLIENT_ADDRESS();

                        wfaddress = (WF_CLIENT_ADDRESS)Marshal.PtrToStructure(pBytesReturned, wfaddress.GetType());
                        wfsession.IpAddress = string.Format("{0}.{1}.{2}.{3}", wfaddress.Address[2], wfaddress.Address[3], wfaddress.Address[4], wfaddress.Address[5]);

                        CitrixWFApi.WFFreeMemory(pBytesReturned);

                        yield return wfsession;
                    }
                }

                // The session array is released only once the loop completes, which happens when
                // the caller enumerates to the end.
                CitrixWFApi.WFFreeMemory(pSessionInfo);
            }
        }

        /// <summary>
        /// close citrix server
        /// </summary>
        public void Dispose()
        {
            // Checking and then zeroing the handle makes a second Dispose do nothing.
            if (ServerHandle != IntPtr.Zero)
            {
                CitrixWFApi.WFCloseServer(ServerHandle);
                ServerHandle = IntPtr.Zero;
            }
        }
    }

    /// <summary>
    /// wrapping of all WFAPI.dll functions
    /// </summary>
    public class CitrixWFApi
    {
        /// <summary>
        /// Each import binds by name to WFAPI.dll, which must be loadable from the process's DLL
        /// search path when it is first called.
        /// </summary>
        [DllImport("WFAPI.dll")]
        public static extern System.IntPtr WFOpenServer([MarshalAs(UnmanagedType.LPStr)] string pServerName);

        [DllImport("WFAPI.dll")]
        public static extern void WFCloseServer(IntPtr hServer);

        [DllImport("WFAPI.dll")]
        public static extern void WFFreeMemory(IntPtr pMemory);

        [DllImport("WFAPI.dll")]
        public static extern int WFEnumerateSessions(IntPtr hServer,
                                                     [MarshalAs(UnmanagedType.U4)] Int32 Reserved,
                                                     [MarshalAs(UnmanagedType.U4)] Int32 Version,
                                                     ref IntPtr ppSessionInfo,
                                                     [MarshalAs(UnmanagedType.U4)] ref Int32 pCount);

        /// <summary>
        /// Bound to the ANSI entry point, consistent with the LPStr server name passed to
        /// WFOpenServer. The buffer it returns must be released with WFFreeMemory.
        /// </summary>
        [DllImport("WFAPI.dll", EntryPoint = "WFQuerySessionInformationA")]
        public static extern bool WFQuerySessionInformation(IntPtr hServer,
                                                            int iSessionId,
                                                            WF_INFO_CLASS Info,
                                                            out IntPtr ppBuffer,
                                                            out int pBytesReturned);
    
    }
}
