/*
 * Numeric TIFF tag ids that TiffTag.ReadFrom switches on to choose each tag's display name and how
 * its value is decoded. An id not listed here falls to the unknown-tag name.
 */
using System;

namespace SolneRo
{
  #region Enum

  /// <summary>
  /// This is an enumerated type that specifies the type of a TIFF Tag.
  /// </summary>
  internal enum TiffTagType : int
  {
    /// <summary>
    /// None has no case in TiffTag.ReadFrom, so an entry with id 0 is reported as an unknown tag.
    /// </summary>
    None = 0,
    NewSubfileType = 254,
    SubfileType = 255,
    ImageWidth = 256,
    ImageLength = 257,
    BitsPerSample = 258,
    Compression = 259,
    PhotometricInterpretation = 262,
    Thresholding = 263,
    CellWidth = 264,
    CellLength = 265,
    FillOrder = 266,
    DocumentName = 269,
    ImageDescription = 270,
    Make = 271,
    Model = 272,
    /// <summary>
    /// TiffTag formats this tag's data differently for one strip than for several.
    /// </summary>
    StripOffsets = 273,
    Orientation = 274,
    SamplesPerPixel = 277,
    RowsPerStrip = 278,
    StripByteCounts = 279,
    MinSampleValue = 280,
    MaxSampleValue = 281,
    XResolution = 282,
    YResolution = 283,
    PlanarConfiguration = 284,
    PageName = 285,
    XPosition = 286,
    YPosition = 287,
    FreeOffsets = 288,
    FreeByteCounts = 289,
    GrayResponseUnit = 290,
    GrayResponseCurve = 291,
    Group3Options = 292,
    Group4Options = 293,
    ResolutionUnit = 296,
    PageNumber = 297,
    ColorResponseCurves = 301,
    Software = 305,
    DateTime = 306,
    Artist = 315,
    HostComputer = 316,
    Predictor = 317,
    WhitePoint = 318,
    PrimaryChromaticities = 319,
    ColorMap = 320,
    HalftoneHints = 321,
    TileWidth = 322,
    TileLength = 323,
    TileOffsets = 324,
    TileByteCounts = 325,
    InkSet = 332,
    InkNames = 333,
    NumberOfInks = 334,
    DotRange = 336,
    TargetPrinter = 337,
    ExtraSamples = 338,
    SampleFormat = 339,
    SMinSampleValue = 340,
    SMaxSampleValue = 341,
    TransferRange = 342,
    JPEGProc = 512,
    /// <summary>
    /// TiffIFD keeps this tag's value as JpegIndex, found through the display name TiffTag gives
    /// it.
    /// </summary>
    InterchangeFormat = 513,
    InterchangeFormatLength = 514,
    RestartInterval = 515,
    LosslessPredictors = 517,
    PointTransforms = 518,
    QTableOffset = 519,
    DCTableOffset = 520,
    ACTableOffset = 521,
    YCbCrCoefficients = 529,
    YCbCrSubSampling = 530,
    YCbCrPositioning = 531,
    ReferenceBlackWhite = 532,
    Copyright = 33432,
    /// <summary>
    /// SYRINEX1 to SYRINEX5 are the consecutive ids 33775 to 33779; TiffTag only names them and
    /// does not decode their values.
    /// </summary>
    SYRINEX1 = 33775,
    SYRINEX2 = 33776,
    SYRINEX3 = 33777,
    SYRINEX4 = 33778,
    SYRINEX5 = 33779
  }
  #endregion
}
