/*
 * Second set of image-quality flags, 18 single bits from 0x00000001 to 0x00020000 that combine in
 * one value. NoError and None both equal 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Syrinex.Direct.Utility
{
    [Serializable]
    [ComVisible(false)]
    [Flags]
    public enum ImageQualityResults2
    {
        NoError = 0x00000000,
        /// <summary>
        /// The four corner flags fill the low four bits, so value &amp; 0x0F is nonzero when any
        /// corner is missing and equals 0x0F when all four are.
        /// </summary>
        UpperLeftCornerMissing = 0x00000001,
        LowerLeftCornerMissing = 0x00000002,
        UpperRightCornerMissing = 0x00000004,
        LowerRightCornerMissing = 0x00000008,
        SignatureNotUsable = 0x00000010,
        CarNotUsable = 0x00000020,
        LarNotUsable = 0x00000040,
        PayeeNotUsable = 0x00000080,
        PayorNameNotUsable = 0x00000100,
        PayorBankNotUsable = 0x00000200,
        DateNotUsable = 0x00000400,
        SerialNotUsable = 0x00000800,
        MemoNotUsable = 0x00001000,
        CustomerEndorsementNotUsable = 0x00002000,
        BankEndorsementNotUsable = 0x00004000,
        TransitEndorsementNotUsable = 0x00008000,
        HasStrip = 0x00010000,
        ItemSkewedInCarrier = 0x00020000,
        None = NoError
    }
}
