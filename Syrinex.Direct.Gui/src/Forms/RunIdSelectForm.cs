using System;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// Lets the user pick one run id from a list.
	/// </summary>
	public class RunIdSelectForm : ListSelectForm
	{
		public RunIdSelectForm(Guid[] runIds)
		{
			Text = "Select Run";
			listBox.Name = "runIdListBox";
			SetEntries(runIds);
		}

		/// <summary>
		/// The run id chosen with OK, or Guid.Empty.
		/// </summary>
		public Guid SelectedId
		{
			get { return SelectedEntry == null ? Guid.Empty : (Guid)SelectedEntry; }
		}
	}
}
