using Syrinex.Direct.Gui.Forms;

namespace Syrinex.Direct.Branch
{
	/// <summary>
	/// Middle comes first, so it is the zero value and the default.
	/// </summary>
	public enum ButtonPosition
	{
		/// <summary>
		/// Center of the form
		/// </summary>
		Middle,
		/// <summary>
		/// To the left of the center of the form
		/// </summary>
		Left,
		/// <summary>
		/// To the right of the center of the form
		/// </summary>
		Right
	}
}
