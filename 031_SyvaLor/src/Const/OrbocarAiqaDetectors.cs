/*
 * Bit masks for image-quality detectors and for document types, plus small flag and filter codes.
 * The masks can be ORed into one int and checked with &. None of these classes hold state or
 * methods.
 */
namespace SyvaLor.Const
{
	public class OrbocarAiqaDetectors
	{
        /// <summary>
        /// Counts the masks below: MissField at bit 0 through ApexMicrMatch at bit 22 gives 23
        /// detectors, filling bits 0 to 22.
        /// </summary>
        public const int NDetectors = 23;

        public const int MissField = (1 << 0);

        public const int TooDark = (1 << 1);

        public const int TooBright = (1 << 2);

        public const int PiggyBack = (1 << 3);

        public const int MinSize = (1 << 4);

        public const int MaxSize = (1 << 5);

        public const int Skew = (1 << 6);

        public const int LongStreaks = (1 << 7);

        public const int UpsideDown = (1 << 8);

        public const int DogsEar = (1 << 9);

        public const int GenUnreadability = (1 << 10);

        public const int TornEdges = (1 << 11);

        public const int FramingError = (1 << 12);

        public const int ExcessiveSpot = (1 << 13);

        public const int FrontRear = (1 << 14);

        public const int CarbonStrip = (1 << 15);

        public const int MinCompressedSize = (1 << 16);

        public const int MaxCompressedSize = (1 << 17);

        public const int BacksideTooDark = (1 << 18);

        public const int BacksideTooBright = (1 << 19);

        public const int BacksideLongStreaks = (1 << 20);

        public const int BacksideExcessiveSpot = (1 << 21);

        /// <summary>
        /// Highest detector bit; with all 23 detectors set, the mask is (1 &lt;&lt; 23) - 1 =
        /// 8388607.
        /// </summary>
        public const int ApexMicrMatch = (1 << 22);
    }

    public class OrbocarAiqaFlags
    {
        /// <summary>
        /// Shares the value 1 with FlagsIqaNotRequested.
        /// </summary>
        public const int BackwardComptability = 1;

        public const int FlagsIqaNotRequested = 1;
    }

    public class OrbocarAiqaFilters
    {
        /// <summary>
        /// Off is zero; the other filters are separate bits (1, 2, 4, 8), so IqScore | Amount = 5
        /// selects both.
        /// </summary>
        public const int Off = 0;

        public const int IqScore = 1;

        public const int Metric = 2;

        public const int Amount = 4;

        public const int Doctype = 8;
    }

    public class OrbocarAiqaDocTypes
    {
        /// <summary>
        /// One bit per document type across bits 0 to 15; all types together make 65535.
        /// </summary>
        public const int Check = (1 << 0);

        public const int Stub = (1 << 1);

        public const int Pers = (1 << 2);

        public const int Busn = (1 << 3);

        public const int Cashin = (1 << 4);

        public const int Cashout = (1 << 5);

        public const int Deposit = (1 << 6);

        public const int Numeric = (1 << 7);

        public const int Micr = (1 << 8);

        public const int Misc = (1 << 9);

        public const int MoneyOrder = (1 << 10);

        public const int TravelerCheck = (1 << 11);

        public const int AtmEndorsementString = (1 << 12);

        public const int InternalReserved = (1 << 13);

        public const int Form = (1 << 14);

        public const int Ird = (1 << 15);
    }
}
