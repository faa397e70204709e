/*
 * Bit flags for recodoc settings, combined with |.
 */
namespace SyvaLor.Const
{
	public class OrbocarRecodocFlags
	{
		public const int SetDpi = 1;
		public const int SetOrient = 2;
		public const int SetPhotometric = 4;
		public const int ReversePhotometric = 8;
		public const int SetAlr = 16;
		public const int SetAlr2 = 32;

		public const int ReverseAlr = 64;

		public const int Credit = 128;
		public const int Debit = 256;
		public const int Intermediate = 512;
		public const int SetAppMode = 1024;
		public const int ReverseAppMode = 2048;
		public const int RealTimeMicr = 4096;
		public const int NotPredefined = 8192;

		public const int Ird = 16384;

		/// <summary>
		/// 32767 is bits 0 to 14, every flag from SetDpi through Ird.
		/// </summary>
		public const int All = 32767;

		public const int Nflip = 65536;

		public const int Nskew = 131072;

		/// <summary>
		/// Adds bits 16 and 17 to All, giving 229375; bit 15 has no name and stays clear.
		/// </summary>
		public const int Nall = Nflip | Nskew | All;
	}
}
