namespace Syrinex.Direct.Branch
{
	using WELSAVO.AmountRecognition;

	/// <summary>
	/// Indicates the button position for a piece of operator confirmation text.
	/// </summary>
	public enum ButtonPosition
	{
		/// <summary>
		/// Implicit values 0, 1 and 2 follow declaration order, so reordering the members changes
		/// them.
		/// </summary>
		Left,
		Middle,
		Right
	}
}
