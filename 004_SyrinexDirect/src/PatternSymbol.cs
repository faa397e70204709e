using System;

namespace Syrinex.Direct
{
	/// <summary>
	/// This object is used in constructing a CaptureKeyPattern object -
	/// Mask based routines used to validate key based routines in the OCR CAR/LAR engine.
	/// </summary>
	[Serializable()]
	public class PatternSymbol : Attribute
	{
		/// <summary>
		/// The name of the pattern symbol.
		/// </summary>
		public string Name = string.Empty;

		/// <summary>
		/// Initializes a new instance of this PatternSymbol attribute.
		/// </summary>
		/// <param name="name">A string value containing the name of the pattern symbol.</param>
		public PatternSymbol(string name)
		{
			// The name is stored as given; null is not replaced.
			Name = name;
		}

	}
}
