using System;

namespace SolneRo
{
	#region Enum

	/// <summary>
	/// List of item color depths.
	/// </summary>
	[Flags]
	public enum ItemColorDepth
	{
		/// <summary>
		/// Black and white.
		/// </summary>
    Bitonal = 0x001,

		/// <summary>
		/// 256 Shades of gray.
		/// </summary>
    Grayscale = 0x002,

		/// <summary>
		/// Full color.
		/// </summary>
    Color = 0x004,

		/// <summary>
		/// The depth is chosen at capture.
		/// </summary>
    Auto = 0x008
	}

	#endregion
}
