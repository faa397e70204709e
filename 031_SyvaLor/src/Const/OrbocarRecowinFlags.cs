/*
 * Flag sets for recowin settings and IQA modes, plus validation method bits. Each class lists bit
 * values and ends with an All mask that ORs them, so members are combined with | and tested with
 * &.
 */
namespace SyvaLor.Const
{
	public class OrbocarRecowinFlags
	{
		public const int Dollar = 1;

		public const int Frame = 2;

		public const int Undrln = 4;

		public const int PersClip = 8;

		public const int DfltCent = 16;

		public const int FltrBkgd = 32;

		public const int Constrain = 64;

		public const int MachPrnt = 128;

		public const int HandPrnt = 256;

		public const int SetWin = 512;

		public const int InverseVideo = 1024;

		public const int BottomMicrRequest = 2048;

		public const int Advres = 4096;

		public const int GeminiInactive = 8192;

		public const int LarInactive = 16384;

		public const int KeyingInactive = 32768;

		/// <summary>
		/// ORs bits 0 to 15, so All is 65535.
		/// </summary>
		public const int All = Dollar | Frame | Undrln | PersClip | DfltCent | FltrBkgd | Constrain | MachPrnt | HandPrnt | SetWin | InverseVideo | BottomMicrRequest | Advres | GeminiInactive | LarInactive | KeyingInactive;

		/// <summary>
		/// The N-prefixed flags sit above All, at bits 16 to 25, so All never includes them.
		/// </summary>
		public const int NrmNoises = 65536;

		public const int NrmVline = 131072;

		public const int Nconnectivity = 262144;

		public const int NrmText = 524288;

		public const int NbackImage = 1048576;

		public const int NskipEngine = 2097152;

		public const int NapexInternal = 4194304;

		public const int NfrontImage = 8388608;

		public const int NdropImage = 16777216;

		public const int Ntarget = 33554432;

		/// <summary>
		/// Bits 0 to 25 together: (1 &lt;&lt; 26) - 1 = 67108863.
		/// </summary>
		public const int Nall = NrmNoises | NrmVline | Nconnectivity | NrmText | NbackImage | NskipEngine | NapexInternal | NfrontImage | NdropImage | Ntarget | All;
	}

	public class OrbocarValidMethods
	{
		public const int Low = 0x1;
		public const int High = 0x2;
		public const int Subset = 0x4;
		public const int Pattern = 0x8;
		public const int Count = 0x10;
		/// <summary>
		/// 0x1F = 1 | 2 | 4 | 8 | 0x10, which covers all five methods.
		/// </summary>
		public const int All = 0x1F;
	}

	public class OrbocarRecowinIqaModes
	{
		/// <summary>
		/// Off is zero and can't be tested with &amp;; compare with == instead.
		/// </summary>
		public const int Off = 0;
		public const int ModeGeneral = 1;
		public const int RecoDisabled = (1 << 1);
		public const int EnabledOnField = (1 << 2);
		public const int VerfiedEnabled = (1 << 3);
		public const int CarFirst = (1 << 4);
		public const int FastMode = (1 << 5);
		public const int LarOnCar = (1 << 6);
		public const int MicrOnCar = (1 << 7);
		public const int PayerOnCar = (1 << 8);
		public const int SignatureOnCar = (1 << 9);
		public const int DateOnCar = (1 << 10);
		/// <summary>
		/// (1 &lt;&lt; 11) - 1 = 2047 sets bits 0 to 10, ModeGeneral through DateOnCar.
		/// </summary>
		public const int All = (1 << 11) - 1;
	}
}
