namespace Syrinex.Direct
{
	/// <summary>
	/// Modes of Syrinex.Direct.CaptureEngine - capture ops or AT ops.
	/// </summary>
	public enum DirectMode
	{
		/// <summary>
		/// Unknown mode.
		/// </summary>
		Unknown = 0x00,
		/// <summary>
		/// Mode used for doing SYRINEX Direct capture ops, which images can be AT'ed.
		/// </summary>
		CaptureOps = 0x01,
		/// <summary>
		/// Mode used for SYRINEX Check or Direct@T.  Capture ops not allowed.
		/// </summary>
		RetailTeller = 0x02,
	}
}
