/*
 * Document description passed by ref to orbocar_set_recodoc. It is laid out sequentially with Pack
 * = 4, so no field is aligned beyond 4 bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    [ComVisible(false)]
    public struct IxvivikRecodoc
    {
        public uint imglen;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string docname;
        public ushort dpi;
        public ushort nrows;
        public ushort ncols;
        public ushort doctype;
        public ushort docalign;
        public ushort imgorient;
        public ushort imgformat;
        public ushort flags;
        public ushort numWins;
        /// <summary>
        /// IntPtr fields take 4 or 8 bytes depending on process bitness, so the struct's size
        /// differs between 32-bit and 64-bit processes.
        /// </summary>
        public IntPtr win;
        public IntPtr p;
        public byte[] img;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string fmask;
    }
}
