/*
 * Sequential struct made only of fixed-length inline strings, filled through ref by
 * orbocar_icr_recv and orbocar_icr_multi_recv.
 */
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    [ComVisible(false)]
    public struct IxvivikIcrResults
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string docName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string regExp;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string cnfExp;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sgrage;
        /// <summary>
        /// SizeConst counts the terminator, so score holds at most 3 characters and stime at most
        /// 5.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)] public string score;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string stime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string extra;
    }
}
