namespace Syrinex.Direct.Gui.Controls
{
	/// <summary>
	/// How the item images are shown: Grayscale and Bitonal pick the image kind; BestFit, OriginalFormat and
	/// Default show grayscale where an item has it and bitonal otherwise; Traditional shows the bitonal front and back.
	/// </summary>
	public enum ImageFormat
	{
		Default,
		BestFit,
		OriginalFormat,
		Grayscale,
		Bitonal,
		Traditional
	}
}
