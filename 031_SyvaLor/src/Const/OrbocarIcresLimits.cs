/*
 * Size limits grouped with three flag sets: per-character flags, per-result flags and MICR map
 * flags, the last of which also holds the parsing-code letters. The limits are plain sizes. Each
 * of the three flag classes gives one bit per member and adds an All mask that ORs those bits.
 */
namespace SyvaLor.Const
{
    public class OrbocarIcresLimits
    {
        public const int MaxDocname = 32;

        public const int MaxRegexp = 32;

        public const int MaxCnfexp = 32;

        public const int MaxSgrade = 32;

        public const int MaxScore = 4;

        public const int MaxStime = 6;

        public const int MaxExtra = 64;

        /// <summary>
        /// Twice MaxDocname, and the same value as OrbocarConst.DocnameSize2.
        /// </summary>
        public const int MaxDocnameSize2 = 64;

        public const int MicrMaxFieldLength = 16;

        public const int MicrMaxLength = 64;
    }

    public class OrbocarIccharFlags
    {
        public const int Coordinates = (1 << 0);

        public const int Printed = (1 << 1);

        public const int Reject = (1 << 2);

        /// <summary>
        /// Coordinates | Printed | Reject = 1 | 2 | 4 = 7.
        /// </summary>
        public const int All = (Coordinates | Printed | Reject);
    }

    /// <summary>
    /// Uses uint rather than int so that the top bit, CarLarDiscrepancy, can be a positive
    /// constant.
    /// </summary>
    public class OrbocarAdvresFlags
    {
        public const uint Coordinates = (1 << 0);

        public const uint Intermediate = (1 << 1);

        public const uint Credit = (1 << 2);

        public const uint Debit = (1 << 3);

        public const uint Pod = (1 << 4);

        public const uint Rps = (1 << 5);

        public const uint NotPredefined = (1 << 6);

        public const uint Uniform = (1 << 7);

        public const uint UpsideDown = (1 << 8);

        public const uint DualLineMicr = (1 << 9);

        public const uint BottomMicr = (1 << 10);

        public const uint SkewedItem = (1 << 11);

        public const uint LocalKey = (1 << 12);

        public const uint RemoteKey = (1 << 13);

        public const uint Unreadable = (1 << 14);

        public const uint Unscheduled = (1 << 15);

        public const uint Printed = (1 << 16);

        public const uint IgnoreCbuf = (1 << 17);

        public const uint PayeeRefSubstring = (1 << 18);

        public const uint Suspect = (1 << 19);

        public const uint FromDepositTable = (1 << 20);

        public const uint Misencode = (1 << 21);

        public const uint Expired = (1 << 22);

        public const uint Inspected = (1 << 23);

        public const uint BackImage = (1 << 24);

        public const uint Flushed = (1 << 25);

        public const uint DifficultReco = (1 << 26);

        public const uint Ird = (1 << 27);

        /// <summary>
        /// Bit 28 has no named flag, so All, which ORs only the named bits, leaves it clear; All
        /// equals 0xEFFFFFFF.
        /// </summary>
        public const uint BadImage = (1 << 29);

        public const uint InternalError = (1 << 30);

        /// <summary>
        /// Written as 1u &lt;&lt; 31 because 1 &lt;&lt; 31 is the negative int -2147483648, which
        /// can't convert to uint in a constant; as uint it is 2147483648.
        /// </summary>
        public const uint CarLarDiscrepancy = (1u << 31);

        public const uint All = (Coordinates | Intermediate | Credit | Debit | Pod | Rps | NotPredefined | Uniform | UpsideDown |
		     DualLineMicr | BottomMicr | SkewedItem | LocalKey | RemoteKey | Unreadable | Unscheduled | Printed | IgnoreCbuf |
		     PayeeRefSubstring | Suspect | FromDepositTable | Misencode | Expired | Inspected | BackImage | Flushed | 
		     DifficultReco | Ird | BadImage | InternalError | CarLarDiscrepancy);
		}

    public class OrbocarMicrmapFlags
    {
        public const int UpsideDown = (1 << 0);

        public const int DualLineMicr = (1 << 1);

        public const int BottomMicr = (1 << 2);

        public const int SkewedItem = (1 << 3);

        public const int MatchUncertain = (1 << 4);

        /// <summary>
        /// The five map bits together give 31.
        /// </summary>
        public const int All = (UpsideDown | DualLineMicr | BottomMicr | SkewedItem | MatchUncertain);

		    /// <summary>
		    /// These are char constants, not bits; the seven parsing letters are all distinct, so
		    /// one character identifies one code.
		    /// </summary>
		    public const char ParsingCodeAux = 'X';

        public const char ParsingCodeEpc = 'E';

        public const char ParsingCodeRout = 'T';

        public const char ParsingCodeOnusAcc = 'U';

        public const char ParsingCodeOnusChk = 'C';

        public const char ParsingCodeOnusTrn = 'N';

        public const char ParsingCodeAmount = 'A';
    }
}
