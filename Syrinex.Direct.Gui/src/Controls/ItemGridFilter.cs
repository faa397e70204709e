namespace Syrinex.Direct.Gui.Controls
{
	/// <summary>
	/// Which items the item grid shows: all of them, those a user edited, or those that failed analysis.
	/// </summary>
	public enum ItemGridFilter
	{
		AllItems,
		EditedItems,
		FailedItems
	}
}
