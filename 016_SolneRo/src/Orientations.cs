namespace SolneRo
{
  /// <summary>
  /// This is an enumerated type that defines Image orientations.
  /// </summary>
  internal enum Orientations : int
  {
    /// <summary>
    /// Unknown image orientation.
    /// </summary>
    Unknown     = 0,

    /// <summary>
    /// Image is in regular mode.
    /// </summary>
    /// <remarks>
    /// Row 0 is top, Column 0 is left side.
    /// </remarks>
    TopLeft     = 1,

    /// <summary>
    /// Image is mirrored.
    /// </summary>
    /// <remarks>
    /// Row 0 is top, Column 0 is right side.
    /// </remarks>
    TopRight    = 2,

    /// <summary>
    /// Image is upside down.
    /// </summary>
    /// <remarks>
    /// Row 0 is bottom, Column 0 is right side.
    /// </remarks>
    BottomRight = 3,

    /// <summary>
    /// Image is upside down with left-to-right mirroring.
    /// </summary>
    /// <remarks>
    /// Row 0 is bottom, Column 0 is left side.
    /// </remarks>
    BottomLeft  = 4,

    /// <summary>
    /// Image is in "portrait" mode.
    /// </summary>
    /// <remarks>
    /// Row 0 is left, Column 0 is top.
    /// </remarks>
    LeftTop     = 5,

    /// <summary>
    /// Image is rotated to the right.
    /// </summary>
    /// <remarks>
    /// Row 0 is right, Column 0 is top.
    /// </remarks>
    RightTop    = 6,

    /// <summary>
    /// Image is rotated to the right, and mirrored horizontally.
    /// </summary>
    /// <remarks>
    /// Row 0 is right, Column 0 is bottom.
    /// </remarks>
    RightBottom = 7,

    /// <summary>
    /// Image is rotated to the left.
    /// </summary>
    /// <remarks>
    /// Row 0 is left, Column 0 is bottom.
    /// </remarks>
    LeftBottom  = 8
  }
}
