using Syrinex.Direct.Collections;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// Lets the user pick the kind of transaction (group constraint) to add.
	/// </summary>
	public class GroupConstraintSelectForm : ListSelectForm
	{
		private CaptureGroupConstraintCollection _constraints;

		public GroupConstraintSelectForm()
		{
			Text = "Select Transaction Type";
			listBox.Name = "constraintListBox";
			listBox.DisplayMember = "Name";
		}

		/// <summary>
		/// The constraints offered, listed by name.
		/// </summary>
		public CaptureGroupConstraintCollection GroupConstraints
		{
			get { return _constraints; }
			set { _constraints = value; SetEntries(value); }
		}

		/// <summary>
		/// The constraint chosen, or null.
		/// </summary>
		public CaptureGroupConstraint SelectedConstraint
		{
			get { return SelectedEntry as CaptureGroupConstraint; }
		}
	}
}
