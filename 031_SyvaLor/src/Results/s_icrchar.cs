using System;
using System.Runtime.InteropServices;

namespace SyvaLor.Results
{
    /// <summary>
    /// Layout of one recognised handwritten character. reserved is a fixed inline string of 9
    /// characters.
    /// </summary>
    public struct s_icrchar
    {
        public Rect win;               /// ICR character position window
        public float score;             /// ICR character score
        public UInt16 flags;             /// ICR character flags, see #ORBOCAR_RECOCHAR_FLAGS
        public char value;              /// ICR character value
        /// <summary>
        /// SizeConst fixes the inline length; changing it shifts every later field in native
        /// memory.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string reserved;          /// reserved (result from inner table recochar)
    };

}
