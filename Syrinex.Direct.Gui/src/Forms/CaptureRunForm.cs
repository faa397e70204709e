using Syrinex.Direct.Gui.Controls;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// A dialog with the items of one run.
	/// </summary>
	public class CaptureRunForm : CaptureItemCollectionForm
	{
		/// <summary>
		/// The run shown; the title names it.
		/// </summary>
		public CaptureRun Run
		{
			get { return ((CaptureRunControl)ItemsControl).Run; }
			set
			{
				((CaptureRunControl)ItemsControl).Run = value;
				Text = value == null ? string.Empty : string.Format(Properties.Resources.TitleRun, value.Id, value.ProcessingDate);
			}
		}

		protected override CaptureItemCollectionControl CreateItemsControl()
		{
			return new CaptureRunControl();
		}
	}
}
