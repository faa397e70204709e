/*
 * Fixed sizes and limits, kept as plain int and string constants; they are lengths and counts, not
 * flags, so they are used directly as numbers.
 */
namespace SyvaLor.Const
{
    public class OrbocarConst
    {
        public const int ErrMsgSize = 128;
        
        public const int MaxAdvDocname = 32;

        public const int MaxAdvRexp = 1024;

        public const int MaxAdvRef = 64;

        public const int MaxAdvCbuf = 64;

        public const int MaxAdvReserved = 874;

        public const int DocnameSize = 32;

        public const int DocnameSize2 = 64;

        public const int FmaskSize = 32;

        public const int RecowinRefSize = 32;

        public const int MaxIqaFieldsNumber = 15;

        public const int MaxDetectorsNumber = 22;

        public const int MaxKeyers = 3;

        public const int VersionIdSize = 8;

        public const int InfoResvSize = 512;

        public const int LicenseResvSize = 1024;

        public const int AiqaResSize = 32;

        public const int AiqaCnfgSize = 64;

        public const int MicrSize = 128;

        public const int MaxAiqaCfgSize = 32;

        /// <summary>
        /// The high default, 24, is above the low default, 16, which leaves a band of 8 between
        /// them.
        /// </summary>
        public const int DfltHighWatermark = 24;

        public const int DfltLowWatermark = 16;

        public const int MaxFieldsNumber = 32;

        public const int MaxImageWidth = 15;

        public const int MaxImageHeight = 5;

        /// <summary>
        /// Thirteen characters: the ten digits, then '?', ',' and a space.
        /// </summary>
        public const string RecowinMultiRefString = "0123456789?, ";

        public const int MaxMicrString = 128;

        public const int MicrFieldsCount = 7;

        /// <summary>
        /// A one-character string rather than a char, so it fits where a string separator is
        /// expected.
        /// </summary>
        public const string MicrSeparator = ".";

        /// <summary>
        /// 65536, that is 2^16.
        /// </summary>
        public const int MaxDictionaryLength = 65536;

        public const int MaxBatchidSize = 64;

        public const int NdocSize = 40;

        public const int RecowinMultiRefSize = 512;

        public const int SubsetSize = 32;
    }
}
