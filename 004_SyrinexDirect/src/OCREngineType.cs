namespace Syrinex.Direct
{
	/// <summary>
	/// OCR / ICR types currently supported in Direct
	/// </summary>
	public enum OCREngineType
	{
		/// <summary>
		/// This engine does not perform OCR.
		/// </summary>
		None,
		/// <summary>
		/// Licensed on a per-product basis
		/// </summary>
		Code7,
		/// <summary>
		/// Licensed on a per-product basis
		/// </summary>
		Lever,
	}
}
