namespace SolneRo
{
  /// <summary>
  /// This is an enumerated type that specifies the type of a zone.
  /// </summary>
  public enum ImageZoneType : int
  {
    /// <summary>
    /// A snippet type zone.
    /// </summary>
    Snippet = 0,

    /// <summary>
    /// A redaction type zone.
    /// </summary>
    Redaction = 1,

    /// <summary>
    /// No zone.
    /// </summary>
    None = 2
  }
}
