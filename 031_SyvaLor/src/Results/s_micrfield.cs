using System.Runtime.InteropServices;

namespace SyvaLor.Results
{
    /// <summary>
    /// Each char is marshalled as a single byte (U1), so begin and length can only cover positions
    /// 0 to 255.
    /// </summary>
    public struct s_micrfield
    {
        /// <summary>
        /// begin is an offset into micr_line. For example, begin 10 with length 9 covers characters
        /// 10 to 18.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public char begin;            /// field starting position offset value, use this integer as index in \c micr_line.
        [MarshalAs(UnmanagedType.U1)]
        public char length;           /// length of the field.
        [MarshalAs(UnmanagedType.U1)]
        public char grade;            /// grade for the whole field, if exist.
        [MarshalAs(UnmanagedType.R4)]
        public float score;           /// score (in percentages ranging from 0 to 100) for the whole field, if exist.

        [MarshalAs(UnmanagedType.U1)]
        public char prefix_symbol; //!< Type of prefix symbol EPC_PRE_AUX_ONUS, MICR_FRAME_SYMBOL
        [MarshalAs(UnmanagedType.U1)]
        public char suffix_symbol; //!< Type of suffix symbol EPC_SUF_AUX_ONUS, MICR_FRAME_SYMBOL

    }
}
