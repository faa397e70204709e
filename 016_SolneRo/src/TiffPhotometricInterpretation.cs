using System;

namespace SolneRo
{
  #region Enum

  /// <summary>
  /// This is an enumerated type that specifies the photometric interpretation of a TIFF image.
  /// </summary>
  internal enum TiffPhotometricInterpretation : int
  {
		WhiteIsZero = 0,
		BlackIsZero = 1,
		RGB = 2,
		RGBPalette = 3,
		TransparencyMask = 4,
		CMYK = 5,
		YCbCr = 6,
		/// <summary>
		/// Value 7 has no member here, so TiffTag reports it as an unknown value.
		/// </summary>
		CIELab = 8
  }

  #endregion
}
