using System;

namespace SolneRo
{
  #region Enum

  /// <summary>
  /// This is an enumerated type that specifies the compression of a TIFF image.
  /// </summary>
  internal enum TiffCompression : int
  {
    /// <summary>
    /// None (0) is not a TIFF compression code; it lets zero stand for no value.
    /// </summary>
    None         = 0,
    Uncompressed = 1,
    CCITT1D      = 2,
    Group3       = 3,
    Group4       = 4,
    LZW          = 5,
    JPEG         = 6,
    /// <summary>
    /// PackBits uses a large code rather than following on from 6, so the values are not
    /// contiguous.
    /// </summary>
    PackBits     = 32773
  }

  #endregion
}
