/*
 * Fills the window with the review control above a full-width Close button. That button returns
 * DialogResult.Cancel and is the form's CancelButton, so Escape closes the form too.
 */
using System.Windows.Forms;
using Syrinex.Direct.Gui.Controls;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// The dialog that reviews runs by processing date and status.
	/// </summary>
	public class CaptureRunCollectionReviewForm : FormWithDisplayProperties
	{
		private CaptureRunCollectionReviewControl reviewControl;
		private Button closeButton;

		public CaptureRunCollectionReviewForm()
		{
			InitializeComponent();
		}

		public CaptureRunCollectionReviewControl ReviewControl { get { return reviewControl; } }

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.reviewControl = new Syrinex.Direct.Gui.Controls.CaptureRunCollectionReviewControl();
			this.closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// reviewControl
			// 
			this.reviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reviewControl.Name = "reviewControl";
			this.reviewControl.TabIndex = 0;
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(800, 26);
			this.closeButton.TabIndex = 1;
			this.closeButton.Text = "Close";
			// 
			// CaptureRunCollectionReviewForm
			// 
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(800, 526);
			this.Controls.Add(this.reviewControl);
			this.Controls.Add(this.closeButton);
			this.Name = "CaptureRunCollectionReviewForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Review Runs";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
