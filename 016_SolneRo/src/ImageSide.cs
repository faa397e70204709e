namespace SolneRo
{
  /// <summary>
  /// This is an enumerated type that specifies which side of an item a graphic image is.
  /// </summary>
  internal enum ImageSide : int
  {
    /// <summary>
    /// There was a problem determining which side of an item an graphic image is.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// The image names no side; this is the side an image has until its description gives one.
    /// </summary>
    Unspecified = Unknown,

    /// <summary>
    /// This image is of the front of an item.
    /// </summary>
    Front = 1,

    /// <summary>
    /// This image is of the back of an item.
    /// </summary>
    Back = 2
  }
}
