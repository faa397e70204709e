namespace SolneRo.WinAPI
{
	/// <summary>
	/// Machine settings that change how images are rebuilt. No setting overrides the photometric
	/// interpretation here, so the value read from the image is kept.
	/// </summary>
	internal static class Default
	{
		internal static uint GetCustomPhotometricValue(uint photometricValue, ImageSide imageSide)
		{
			return photometricValue;
		}
	}
}
