/*
 * Declares detector and field kinds as zero-based enums; each member follows the previous by one,
 * so MaxCompressedSize is 15 and Date is 6.
 */
namespace SyvaLor
{
	public enum DetectorType
	{
		TooDark=0,
		TooBright,
		PiggyBack,
		MinSize,
		MaxSize,
		Skew,
		LongStreaks,
		UpsideDown,
		DogsEar,
		TornEdges,
		FramingError,
		ExcessiveSpot,
		FrontRear,
		CarbonStrip,
		MinCompressedSize,
		MaxCompressedSize
	};

	public enum FieldType
	{
		Car=0,
		Lar,
		Micr,
		Payee,
		Payer,
		Serial,
		Date
	};
}
