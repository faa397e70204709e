namespace Syrinex.Direct.Branch
{
	/// <summary>
	/// Provides a list of results that are returned by cancel requests.
	/// </summary>
	public enum UpdateCancelResult
	{
		/// <summary>
		/// Indicates the cancel request was successful.
		/// </summary>
		Success = 1,
		/// <summary>
		/// Indicates the run has been submitted to an external system and cannot be
		/// cancelled in the Engine.
		/// </summary>
		Released = 0,
		/// <summary>
		/// Indicates the cancel request could not be completed because the run is
		/// was not found in the Engine.
		/// </summary>
		NotFound = -1,
	}
}
