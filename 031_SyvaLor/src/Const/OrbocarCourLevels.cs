/*
 * Confidence level constants; several are written in hex.
 */
namespace SyvaLor.Const
{
    public class OrbocarCourLevels
    {
        /// <summary>
        /// In decimal, 0xFF0 is 4080, 0xA0 is 160 and 0x50 is 80.
        /// </summary>
        public const int Reject = 0xFF0;
        public const int Certain = 3;
        public const int High = 0xA0;
        public const int Low = 0x50;
        public const int GenRead = 49;
        public const int GenTorvodex = 194;
        public const int MaxConf = 100;
        public const int MinConf = 1;
        public const int NoConf = 0;
    }
}
