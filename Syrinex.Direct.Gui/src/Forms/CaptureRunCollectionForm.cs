/*
 * Hosts a run list whose pane shows the items of the chosen run. Runs are set on the list control,
 * but the configuration, the paste event and PasteCompleted all go to its RunControl. Only OK and
 * Cancel close the form.
 */
using System.Windows.Forms;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Gui.Controls;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// A dialog with a list of runs and the items of the chosen one.
	/// </summary>
	public class CaptureRunCollectionForm : FormWithDisplayProperties
	{
		private CaptureRunCollectionControl runCollectionControl;
		private FlowLayoutPanel buttonPanel;
		private Button okButton;
		private Button cancelButton;

		public CaptureRunCollectionForm()
		{
			InitializeComponent();
		}

		public CaptureRunCollectionControl RunCollectionControl { get { return runCollectionControl; } }
		public CaptureRunCollection Runs { get { return runCollectionControl.Runs; } set { runCollectionControl.Runs = value; } }
		/// <summary>
		/// Configuration and GuiConfiguration belong to the items pane (RunControl), not to the run
		/// list control.
		/// </summary>
		public CaptureRunControlConfiguration Configuration { get { return runCollectionControl.RunControl.Configuration; } set { runCollectionControl.RunControl.Configuration = value; } }
		public GuiConfiguration GuiConfiguration { get { return runCollectionControl.RunControl.GuiConfiguration; } set { runCollectionControl.RunControl.GuiConfiguration = value; } }

		public event CaptureItemCutPasteEventHandler PasteRequested
		{
			// This subscribes to the items pane's paste event, so pastes from the run list itself
			// are not forwarded.
			add { runCollectionControl.RunControl.PasteRequested += value; }
			remove { runCollectionControl.RunControl.PasteRequested -= value; }
		}

		public void PasteCompleted(object sender, CaptureItemCutPasteEventArgs e)
		{
			runCollectionControl.RunControl.PasteCompleted(sender, e);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Cancel is added before OK in a right-to-left flow, so Cancel sits at the right edge with
		/// OK to its left.
		/// </summary>
		private void InitializeComponent()
		{
			this.runCollectionControl = new Syrinex.Direct.Gui.Controls.CaptureRunCollectionControl();
			this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// runCollectionControl
			// 
			this.runCollectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.runCollectionControl.Name = "runCollectionControl";
			this.runCollectionControl.TabIndex = 0;
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(800, 32);
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.Text = "Cancel";
			// 
			// CaptureRunCollectionForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(800, 482);
			this.Controls.Add(this.runCollectionControl);
			this.Controls.Add(this.buttonPanel);
			this.Name = "CaptureRunCollectionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Runs";
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
