/*
 * Named bit values for license status, combined with | and tested with &.
 */
namespace SyvaLor.Const
{
    public class LicenseFlags
    {
        /// <summary>
        /// Zero, so x &amp; GraceMode is always 0; test it with == instead.
        /// </summary>
        public const int GraceMode = 0;
        public const int WarningNearLimitation = 1 << 0;
        public const int WarningQuotaExceeded = 1 << 1;
        public const int WarningHighProcRate = 1 << 2;
        public const int WarningVeryHighProcRate = 1 << 3;
        public const int WarningBackupLs = 1 << 4;
        public const int Scaniqa = 1 << 5;
        public const int Imageiqua = 1 << 6;
        public const int Dmr = 1 << 7;
    }
}
