namespace SolneRo
{
	/// <summary>
	/// Names the item whose image an ImageProvider returns.
	/// </summary>
	public class ImageTicket
	{
	}
}
