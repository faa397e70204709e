/*
 * Bit flags for MICR operating modes; each takes its own bit, so several can be ORed into one mode
 * value.
 */
namespace SyvaLor.Const
{
    public class MicrOperatingModes
    {
        public const int RejectRepair = (1 << 0);
        public const int Validate = (1 << 1);
        public const int IgnoreMagneticAux = (1 << 2);
        public const int IgnoreMagneticRouting = (1 << 3);
        public const int IgnoreMagneticAccount = (1 << 4);
        public const int IgnoreMagneticCheck = (1 << 5);
        public const int IgnoreMagneticTrans = (1 << 6);
        public const int IgnoreMagneticAmount = (1 << 7);
        public const int DisableCourtesyAmount = (1 << 8);
        public const int DisableSerialNumber = (1 << 9);

	    /// <summary>
	    /// Bit 10, so all eleven flags together fit in the low eleven bits and add up to 2047.
	    /// </summary>
	    public const int Match = (1 << 10);
    }
}
