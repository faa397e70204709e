using System;

namespace SolneRo
{
  #region Enum

  /// <summary>
  /// This is an enumerated type that specifies the resolution unit of a TIFF image.
  /// </summary>
  internal enum TiffResolution : int
  {
    /// <summary>
    /// TiffTag also uses these values to label the Gray response unit tag, where 1 to 3 mean 0.1,
    /// 0.01 and 0.001.
    /// </summary>
    None = 1,
		Inch = 2,
		Centimeter = 3
  }

  #endregion
}
