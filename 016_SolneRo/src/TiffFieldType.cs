using System;

namespace SolneRo
{
  #region Enum

  /// <summary>
  /// This is an enumerated type that specifies the field type of a TIFF Tag.
  /// </summary>
  internal enum TiffFieldType : int
  {
    /// <summary>
    /// None (0) is not a valid field type; real field types run from 1 to 12.
    /// </summary>
    None = 0,
    Byte = 1,
    ASCII = 2,
    Short = 3,
    Long = 4,
    Rational = 5,
    /// <summary>
    /// The names SByte and after match the display strings that TiffTag builds.
    /// </summary>
    SByte = 6,
    Undefined = 7,
    SShort = 8,
    SLong = 9,
    SRational = 10,
    Float = 11,
    Double = 12
  }

  #endregion
}
