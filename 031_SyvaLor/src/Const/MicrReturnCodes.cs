/*
 * Bit flags for MICR result codes, each a distinct bit from 0 to 18, so several outcomes can be
 * held in one int.
 */
namespace SyvaLor.Const
{
    public class MicrReturnCodes
    {
        /// <summary>
        /// Zero means no bit is set; compare with == because code &amp; ValidOk is always 0.
        /// </summary>
        public const int ValidOk = 0;
        /// <summary>
        /// Written as 1, but it is bit 0, the same value as 1 &lt;&lt; 0.
        /// </summary>
        public const int ValidAux = 1;
        public const int ValidEpc = (1 << 1);
        public const int ValidRouting = (1 << 2);
        public const int ValidAccount = (1 << 3);
        public const int ValidCheck = (1 << 4);
        public const int ValidTrans = (1 << 5);
        public const int ValidAmount = (1 << 6);
        public const int ValidParsing = (1 << 7);
        public const int ValidInvalidChar = (1 << 8);
        public const int ValidInvalidLength = (1 << 9);
        public const int ValidValidityCharFailed = (1 << 10);
        public const int ValidInvalidFormat = (1 << 11);
        public const int ValidFieldNotFound = (1 << 12);
        public const int ValidFieldsConflict = (1 << 13);
        public const int ValidFieldsOrder = (1 << 14);
        public const int ValidBufferSize = (1 << 15);
        public const int RepairFar = (1 << 16);
        public const int RepairMismatch = (1 << 17);
        public const int MatchNotConducted = (1 << 18);
    }
}
