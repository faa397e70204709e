/*
 * Holds the shared data types of the capture layer: a configuration block laid out for native
 * code, a key/value record, a status enumeration and delegate signatures for capture events and
 * callbacks. CaptureConfig and CaptureItemField fix their memory layout through sequential
 * ordering and explicit marshalling attributes. The field order and the MarshalAs sizes therefore
 * form the binary contract with whatever native side reads them. XCaptureStatus numbers its codes
 * implicitly from zero and adds two alias names for existing codes.
 */
using System;
using System.Runtime.InteropServices;

namespace Syrinex.Capture
{
    #region Structures

    /// <summary>
    /// Sequential layout means field order here is the native field order, so reordering, inserting
    /// or removing a field shifts every later offset; ComVisible(false) keeps the struct out of the
    /// COM type library.
    /// </summary>
    [ComVisible(false)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct CaptureConfig
    {
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 SortPattern;

        /// <summary>
        /// ByValTStr with SizeConst 256 embeds a fixed 256-byte ANSI buffer inline rather than a
        /// pointer, leaving room for 255 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string DataDirectory;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string Institution;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string VisionPath;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string ProcessDate;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string CaptureDeviceLibrary;

        /// <summary>
        /// UnmanagedType.Bool marshals as a 4-byte Win32 BOOL, so each flag field takes 4 bytes in
        /// the native struct, not 1.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool ICEnabled;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string ICDevice;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string ICServer;

        /// <summary>
        /// U4 is an unsigned 32-bit integer, so port numbers occupy 4 bytes even though valid TCP
        /// ports fit in 16 bits.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 ICPort;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string RemoteDeviceServerName;

        [MarshalAs(UnmanagedType.U4)]
        public UInt32 RemoteDevicePort;

        [MarshalAs(UnmanagedType.Bool)]
        public bool IQA;

        [MarshalAs(UnmanagedType.Bool)]
        public bool InlineDREAM;

        [MarshalAs(UnmanagedType.Bool)]
        public bool DownStreamDREAM;

        [MarshalAs(UnmanagedType.Bool)]
        public bool DupChecking;

        [MarshalAs(UnmanagedType.Bool)]
        public bool IVSpooling;

        [MarshalAs(UnmanagedType.Bool)]
        public bool ContinuousFeed;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string DupCheckingDirectory;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string IVSpoolingDirectory;

        /// <summary>
        /// R8 is an 8-byte double; under default packing it is aligned on 8 bytes, so padding may
        /// be inserted before it after a run of 4-byte and string fields.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double DupCheckingHistorySize;

        [MarshalAs(UnmanagedType.Bool)]
        public bool BitonalOnly;

        /// <summary>
        /// The sequence counters are doubles rather than integers, and their layout follows the
        /// same R8 rule as DupCheckingHistorySize.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double SequenceCurrent;

        [MarshalAs(UnmanagedType.R8)]
        public double SequenceReset;

        [MarshalAs(UnmanagedType.R8)]
        public double SequenceMax;

        [MarshalAs(UnmanagedType.R8)]
        public double SequenceWarn;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string SequenceExpression;

        [MarshalAs(UnmanagedType.R8)]
        public double SequenceIncrement;

        /// <summary>
        /// SequenceLength is a 32-bit unsigned count, unlike the double-typed sequence values
        /// around it.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 SequenceLength;

        [MarshalAs(UnmanagedType.Bool)]
        public bool RearEndorsement;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string EndorsementLine1;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string EndorsementLine2;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string EndorsementLine3;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string ConfigFilesDirectory;
        
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string VirtualInputFilePath;

        [MarshalAs(UnmanagedType.Bool)]
        public bool VirtualDeviceCapture;

        [MarshalAs(UnmanagedType.Bool)]
        public bool VirtualDeviceCaptureGui;

        /// <summary>
        /// BOFDEndorsementType is a plain 32-bit code with no enum type, so the valid values are
        /// not checked here.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 BOFDEndorsementType;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string CaptureProfileName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string InstitutionTR;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string InstitutionName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string InstitutionContactPhone;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string MerchantName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string MerchantContactPhone;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string Account;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string AccountDescription;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string LocationName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string LocationContactName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string LocationContactPhone;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string PayeeEndorsementHorizontalLocation;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string PayeeEndorsementLine1;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string PayeeEndorsementLine2;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string PayeeEndorsementLine3;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string PayeeEndorsementLine4;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string PayeeEndorsementFontName;

        /// <summary>
        /// The font size is carried as a fixed-size string, not a number, so any parsing is left to
        /// the reader.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string PayeeEndorsementFontSize;

        [MarshalAs(UnmanagedType.U4)]
        public UInt32 PayeeEndorsementType;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string SequencePrefix;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string CDATE;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string MDY;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string BranchName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string DeviceId;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string CaptureUserName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string APILocation;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string APIOrganization;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string APIUserName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string CashDrawer;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string ReferenceNumber;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string WorkType;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string ConstraintName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string CustomID1;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string CustomID2;

        [MarshalAs(UnmanagedType.Bool)]
        public bool AdminRescan;

        [MarshalAs(UnmanagedType.Bool)]
        public bool EnableBlankRearImage;
    }

    /// <summary>
    /// CaptureItemField has no access modifier, so it is internal to this assembly. Its strings are
    /// LPStr pointers to null-terminated ANSI text, not inline buffers, so the struct stays two
    /// pointers wide.
    /// </summary>
    [ComVisible(false)]
    struct CaptureItemField
    {
        [MarshalAs(UnmanagedType.LPStr)]
        public string Key;
        [MarshalAs(UnmanagedType.LPStr)]
        public string Value;
    }

    #endregion

    #region Enumerations

    /// <summary>
    /// Values are implicit from zero: Success is 0, Jam is 1 and so on up to ErrorRegistration at
    /// 21. Inserting a member in the middle renumbers every later code.
    /// </summary>
    public enum XCaptureStatus
    {
        Success,
        Jam,
        DoubleFeed,
        PocketFull,
        DeviceLoadFailure,
        DeviceReferenceNull,
        SortPatternLoadFailure,
        NoInkCartridge,
        NoPaper,
        HasPaper,
        CoverOpen,
        Scanning,
        ReadFailure,
        LatePocket,
        Null,
        UnableToLoadDll,
        CommunicationFailure,
        Other,
        NotImplemented,
        CoverClosed,
        SocketError,
        ErrorRegistration,
        // Names that callers use for existing codes
        DeviceDoc = HasPaper,
        /// <summary>
        /// DeviceDoc equals HasPaper (9) and DeviceError equals Other (17); since these aliases
        /// share a value, Enum.ToString on 9 or 17 may return either name.
        /// </summary>
        DeviceError = Other
    }

    #endregion

    #region Events and Delegates

    /// <summary>
    /// The first four delegates follow the (sender, args) event pattern; the rest take or return
    /// plain strings, ints, bools and pointers.
    /// </summary>
    public delegate void UserItemCaptureEvent(object sender, XCaptureItemEventArgs e);
    public delegate void UserCaptureExceptionEvent(object sender, XCaptureExceptionEventArgs e);
    public delegate void UserCaptureEvent(object sender, EventArgs e);
    public delegate void BeforeProcessNewXCaptureItem(object sender, XCaptureItemEventArgs e);
    /// <summary>
    /// ExceptionCaptureEvent passes only an integer index, so the receiver must resolve the item
    /// from that index itself.
    /// </summary>
    public delegate void ExceptionCaptureEvent(int cexIndex);
    public delegate void ItemCaptureEvent(String itemPath);
    /// <summary>
    /// DeviceTraceEvent returns an int, so a handler must supply a value and cannot simply be a
    /// void method.
    /// </summary>
    public delegate int DeviceTraceEvent(String traceInfo);
    /// <summary>
    /// DuplicateCheckEvent takes the same MICR and GUID pair as the two-parameter
    /// _DuplicateChecker.Insert and returns a bool.
    /// </summary>
    public delegate bool DuplicateCheckEvent(string MICR, string GUID);
    /// <summary>
    /// GetLastDupGuidEvent returns a raw IntPtr instead of a string, so the caller has to convert
    /// the pointer itself.
    /// </summary>
    public delegate IntPtr GetLastDupGuidEvent();

    #endregion
}
