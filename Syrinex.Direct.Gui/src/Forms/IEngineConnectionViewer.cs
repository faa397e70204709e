using System;
using System.Windows.Forms;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// A window that shows whether the capture engine can be reached; a listener polls while it is visible.
	/// </summary>
	public interface IEngineConnectionViewer
	{
		event FormClosingEventHandler FormClosing;
		event EventHandler VisibleChanged;
		void SetEngineStatus(bool connectionAvailable);
	}
}
