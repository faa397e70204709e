/*
 * Result struct with a numeric doctype and float score ahead of fixed-length strings. Unlike
 * IxvivikIcrResults, it keeps score as a number.
 */
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    [ComVisible(false)]
    public struct Orbores
    {
        public ushort doctype;
        public float score;	//confidence score
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string docName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string regExp;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string cnfExp;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string sgrage;
        /// <summary>
        /// stime holds at most 5 characters. Field order and SizeConst values define the native
        /// layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] 	    public string stime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] 	    public string extra;
    }
}
