using System;
using System.Windows.Forms;

namespace Syrinex.Direct.Gui
{
	/// <summary>
	/// Marshals calls onto the thread that owns a control.
	/// </summary>
	public static class GuiExtensions
	{
		/// <summary>
		/// Runs the action on the control's thread and waits for it.
		/// </summary>
		public static void Invoke(Control control, Action action)
		{
			control.Invoke(action);
		}

		/// <summary>
		/// Runs the action at once on the control's thread, or through Invoke from any other thread.
		/// </summary>
		public static void InvokeIfRequired(this Control control, Action action)
		{
			if (control.InvokeRequired)
				control.Invoke(action);
			else
				action();
		}
	}
}
