using System;
using System.Runtime.InteropServices;

namespace SyvaLor.Results
{
    /// <summary>
    /// Field order and fixed string sizes must match the native layout byte for byte.
    /// </summary>
    public struct s_micrmap
    {
        /// <summary>
        /// Strings are inline buffers: 32 characters for the name and 128 for each line, truncated
        /// by the marshaller.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string docname;             //!< name of the document
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string micr_line;           //!< MICR recognition string
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string parsed_line;         //!< designates a result of parsing of 'micr_line' by 'ParserLayout', it is field stuffing subset of MICR character
        [MarshalAs(UnmanagedType.Struct)]
        public s_micrfield aux;            //!< auxiliary on-us symbol
        /// <summary>
        /// A single byte sits between structures, so padding depends on the native packing.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public char epc;                   //!< end of path character
        [MarshalAs(UnmanagedType.Struct)]
        public s_micrfield routing;        //!< ABA bank routing number
        [MarshalAs(UnmanagedType.Struct)]
        public s_micrfield onus_account;   //!< on-us account
        [MarshalAs(UnmanagedType.Struct)]
        public s_micrfield onus_check;     //!< on-us check or serial number
        [MarshalAs(UnmanagedType.Struct)]
        public s_micrfield onus_trans;     //!< on-us transaction code
        [MarshalAs(UnmanagedType.Struct)]
        public s_micrfield amount;         //!< amount field
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 flags;               //!< MICR control flags \a see #micr_flags
        [MarshalAs(UnmanagedType.R4)]
        public float micrlinescore;      //!< MICR line score 
    }
}
