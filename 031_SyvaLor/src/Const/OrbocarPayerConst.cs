/*
 * Maximum sizes for payer detail fields, used as plain lengths.
 */
namespace SyvaLor.Const
{
    public class OrbocarPayerConst
    {
        public const int MaxPayerName = 64;

        public const int MaxSsnSize = 32;

        public const int MaxLicense = 24;

        public const int MaxDob = 24;

        public const int MaxStreetSize = 64;

        public const int MaxAptSize = 8;

        public const int MaxTownSize = 32;

        public const int MaxStateSize = 32;

        public const int MaxZipSize = 16;

        public const int MaxPoBox = 16;

        public const int MaxPhoneSize = 32;

        public const int MaxFaxSize = 32;

        public const int MaxEmailSize = 32;

        /// <summary>
        /// At 255, the largest limit here, it still fits in a single byte; MaxAptSize, at 8, is the
        /// smallest.
        /// </summary>
        public const int MaxUnparsed = 255;
    }
}
