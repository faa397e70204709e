/*
 * Fixed-layout structs passed as arrays to orbocar_adv_multi_recv. IxvivikAdvres is one element of
 * icrRes, and IxvivikField is a single 32-character string slot used for name_buf.
 */
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    public struct IxvivikAdvres
    {
        /// <summary>
        /// Each ByValTStr field is an inline buffer of SizeConst characters that includes the
        /// terminator, so docName keeps at most 31 characters and longer strings are cut. Field
        /// order fixes the native layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string docName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string regExp;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string reference;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2048)]
        public string cbuf;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2048)]
        public string cmap;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string win;
        /// <summary>
        /// The numeric fields follow the string buffers in declared order, so changing a type or
        /// the order shifts every later offset.
        /// </summary>
        public uint flags;
        public uint engnmask;
        public uint grade;
        public uint ptime;
        public float score;
        public ushort doctype;
        public ushort imgformat;
        public ushort imgorient;
        public ushort dpi;
        public ushort bpp;
        public ushort imgalign;
        public ushort imgquality;
        public ushort lockscore;
        public ushort wintype;
        public ushort winorient;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 874)]
        public string reserved;

    }
    /// <summary>
    /// Holds one string of at most 31 characters.
    /// </summary>
    public struct IxvivikField
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string reserved;
    }

}
