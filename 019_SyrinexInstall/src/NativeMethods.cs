/*
 * Declares the Windows API entry points that the install steps call, with the structures and flags
 * they take. The methods only marshal arguments; callers check the results and release the handles
 * they get.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Syrinex.Install
{
    /// <summary>
    /// Windows API calls of the install steps (advapi32, kernel32, netapi32).
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Counted UTF-16 string that the LSA calls take. Length and MaximumLength are byte counts,
        /// not character counts, and Buffer need not end with a null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct LSA_UNICODE_STRING
        {
            public ushort Length;
            public ushort MaximumLength;
            public IntPtr Buffer;
        }

        /// <summary>
        /// Attributes passed to LsaOpenPolicy; the policy calls expect this structure zero-filled.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct LSA_OBJECT_ATTRIBUTES
        {
            public int Length;
            public IntPtr RootDirectory;
            public LSA_UNICODE_STRING ObjectName;
            public uint Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        /// <summary>
        /// Bit flags for MoveFileEx that can be combined with OR. MOVEFILE_DELAY_UNTIL_REBOOT
        /// queues the move for the next restart instead of doing it now.
        /// </summary>
        [Flags]
        internal enum MoveFileFlags
        {
            MOVEFILE_REPLACE_EXISTING = 0x00000001,
            MOVEFILE_COPY_ALLOWED = 0x00000002,
            MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004,
            MOVEFILE_WRITE_THROUGH = 0x00000008
        }

        /// <summary>
        /// No CharSet is given, so strings marshal as ANSI and the A variant is called. The logon
        /// token comes back in phToken and is later passed to CloseHandle.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out int phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(int handle);

        /// <summary>
        /// When the buffers are too small, the call fails and writes the needed SID and domain
        /// sizes into cbsid and cbdomainLength, so a caller can allocate and call again.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool LookupAccountName(string lpSystemName, string lpAccountName, IntPtr psid, ref int cbsid, StringBuilder domainName, ref int cbdomainLength, ref int use);

        [DllImport("kernel32.dll")]
        internal static extern int GetLastError();

        /// <summary>
        /// Returns an NTSTATUS that is 0 on success; LsaNtStatusToWinError turns a nonzero status
        /// into a Win32 error code.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, PreserveSig = true)]
        internal static extern uint LsaOpenPolicy(ref LSA_UNICODE_STRING systemName, ref LSA_OBJECT_ATTRIBUTES objectAttributes, int desiredAccess, out IntPtr policyHandle);

        [DllImport("advapi32.dll", SetLastError = true, PreserveSig = true)]
        internal static extern uint LsaAddAccountRights(IntPtr policyHandle, IntPtr accountSid, LSA_UNICODE_STRING[] userRights, int countOfRights);

        [DllImport("advapi32.dll")]
        internal static extern int LsaNtStatusToWinError(uint status);

        [DllImport("advapi32.dll")]
        internal static extern int LsaClose(IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        internal static extern void FreeSid(IntPtr pSid);

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        internal static extern int NetGetJoinInformation(string server, out IntPtr domain, out NetJoinStatus status);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);
    }
}
