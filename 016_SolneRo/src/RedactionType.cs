namespace SolneRo
{
	/// <summary>
	/// This is an enumerated type that specifies the type of a redaction.
	/// </summary>
	public enum RedactionType : int
	{
		/// <summary>
		/// Draw a solid filled rectangle over the areato be hidden.
		/// </summary>
		Solid = 0,

		/// <summary>
		/// Blur the area to be hidden.
		/// </summary>
    Blur = 1
	}
}
