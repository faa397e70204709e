using System;
using System.Runtime.InteropServices;

namespace Syrinex.Capture.Interop
{
    /// <summary>
    /// Represents session information returned from an RDS host
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct WFSession
    {
        /// <summary>
        /// Managed summary of one session, built from the queries below. The strings are declared
        /// without marshalling attributes.
        /// </summary>
        public int SessionID;
        public string StationName;
        public WF_CONNECTSTATE_CLASS ConnectionState;
        public string UserName;
        public string DomainName;
        public string ClientName;
        public string IpAddress; 
    }

    /// <summary>
    /// The client address as returned for WFClientAddress. Address is a fixed 20-byte array whose
    /// layout depends on AddressFamily.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct WF_CLIENT_ADDRESS
    {
       public Int32 AddressFamily;
       
       /// <summary>
       /// SizeConst fixes the array at exactly 20 bytes. Assign an array of that length before
       /// marshalling to native code.
       /// </summary>
       [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
       public byte[] Address;
    }

    /// <summary>
    /// Source: TSAdmin.dll
    /// Represents the object returned from a method call to WinFrame
    /// API call WinStationQueryInformation.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct WF_SESSION_INFO
    {
        /// <summary>
        /// Here the name is marshalled as a pointer to an ANSI string rather than as an inline
        /// buffer.
        /// </summary>
        public int SessionID;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pWinStationName;
        public WF_CONNECTSTATE_CLASS State;
    }

    /// <summary>
    /// Source: TSAdmin.DLL Enumeration
    /// </summary>
    public enum WF_INFO_CLASS
    {
       /// <summary>
       /// WinFrame version
       /// </summary>
       WFVersion = 0,

       /// <summary>
       /// Name of the initial program set to execute when a client connects
       /// </summary>
       WFInitialProgram,

       /// <summary>
       /// Name of the initial working directory set when a client connects
       /// </summary>
       WFWorkingDirectory,

       /// <summary>
       /// OEM Id
       /// </summary>
       WFOEMId,

       /// <summary>
       /// Session Id
       /// </summary>
       WFSessionId,

       /// <summary>
       /// Name of the user logged in on the WinStation
       /// </summary>
       WFUserName,

       /// <summary>
       /// Name of the WinStation
       /// </summary>
       WFWinStationName,

       /// <summary>
       /// Name of the domain that the users logged into
       /// </summary>
       WFDomainName,

       /// <summary>
       /// Connect State.  See WINSTATIONSTATECLASS
       /// </summary>
       WFConnectState,
       /// <summary>
       /// Members have implicit sequential values counted from WFVersion = 0. The numbers must
       /// match the native enumeration, so no member may be removed or reordered.
       /// </summary>
       WFClientBuildNumber,
       WFClientName,
       WFClientDirectory,
       WFClientProductId,
       WFClientHardwareId,
       WFClientAddress,
       WFClientDisplay,
       WFClientCache,
       WFClientDrives,
       WFICABufferLength,
       WFLicenseEnabler,
       /// <summary>
       /// This placeholder keeps the numbering of the members after it aligned.
       /// </summary>
       RESERVED2,

       /// <summary>
       /// Name of the application that this TS session is currently running
       /// </summary>
       WFApplicationName,

       /// <summary>
       /// Version of client with additional info
       /// </summary>
       WFVersionEx,

       /// <summary>
       /// Client information
       /// </summary>
       WFClientInfo,

       /// <summary>
       /// Local user information
       /// </summary>
       WFUserInfo,
       /// <summary>
       /// Implicit values continue in sequence after WFUserInfo.
       /// </summary>
       WFAppInfo,
       WFClientLatency,
       WFSessionTime
    }

    /// <summary>
    /// Source: TSAdmin.dll Enumeration
    /// </summary>
    public enum WF_CONNECTSTATE_CLASS
    {
       /// <summary>
       /// WinStation is in the active connected state
       /// </summary>
       WFActive,

       /// <summary>
       /// The WinStation is connected to the client
       /// </summary>
       WFConnected,

       /// <summary>
       /// The WinStation is in the process of connecting to the client
       /// </summary>
       WFConnectQuery,

       /// <summary>
       /// The WinStation is shadowing another WinStation 
       /// </summary>
       WFShadow,

       /// <summary>
       /// The WinStation is active but the client has disconnected from it
       /// </summary>
       WFDisconnected,

       /// <summary>
       /// The WinStation is waiting for a client to connect
       /// </summary>
       WFIdle,

       /// <summary>
       /// The WinStation is listening for a connection
       /// </summary>
       WFListen,

       /// <summary>
       /// The WinStation is being reset
       /// </summary>
       WFReset,

       /// <summary>
       /// The WinStation is down due to a failure
       /// </summary>
       WFDown,

       /// <summary>
       /// The WinStation is initializing
       /// </summary>
       WFInit
    }
}
