namespace Torvodex.Updates.Common.ClientServiceCommunication
{
	/// <summary>
	/// Marks which side of the client program a message concerns.
	/// </summary>
	public enum User
	{
		UI,					// UI component
		Service,			// Client Service component
		None				// No data
	}
}
