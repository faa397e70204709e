using System;

namespace SolneRo
{
	#region Enum

	/// <summary>
	/// List of item sides.
	/// </summary>
	[Flags]
	public enum ItemSide
	{
    /// <summary>
    /// These are bit flags, so Front | Back (3) means both sides.
    /// </summary>
    Front = 0x001,
    Back = 0x002
	}

	#endregion
}
