namespace Syrinex.Gui.WinControls
{
	/// <summary>
	/// Paper sizes offered by PageSizeControl.
	/// </summary>
	public enum PageSize
	{
		A3,
		A4,
		Custom,
		Executive,
		Ledger,
		Legal,
		Letter,
		Statement,
		Tabloid
	}
}
