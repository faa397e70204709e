namespace DalriDor
{
	public enum SendMode
	{
		REGULAR=0,
		SERIAL,
		PAYEE
	};

	/// <summary>
	/// Detector order here differs from DetectorType2Idx, which has GENERAL_UNREADABLE at 9.
	/// </summary>
	public enum DetectorType
	{
		TOO_DARK=0,
		TOO_BRIGHT,
		PIGGY_BACK,
		MIN_SIZE,
		MAX_SIZE,
		SKEW,
		LONG_STREAKS,
		UPSIDE_DOWN,
		DOGS_EAR,
		TORN_EDGES,
		FRAMING_ERROR,
		EXCESSIVE_SPOT,
		FRONT_REAR,
		CARBON_STRIP,
		MIN_COMPRESSED_SIZE,
		MAX_COMPRESSED_SIZE
	};

	public enum FieldType
	{
		CAR=0,
		LAR,
		MICR,
		PAYEE,
		PAYER,
		SERIAL,
		DATE
	};

}
