/*
 * Shows the extraction control with Extract and Close buttons. Neither button sets a DialogResult;
 * a click only raises ExtractClicked or CloseClicked. The form therefore does nothing on its own,
 * and a subscriber must do the extracting and call Close.
 */
using System;
using System.Windows.Forms;
using Syrinex.Direct.Gui.Controls;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// The support dialog that extracts a cached run; its controller does the extracting and closing.
	/// </summary>
	public class CaptureRunExtractionForm : Form
	{
		private CaptureRunExtractionControl extractionControl;
		private Button extractButton;
		private Button closeButton;

		public event EventHandler ExtractClicked;
		public event EventHandler CloseClicked;

		public CaptureRunExtractionForm()
		{
			InitializeComponent();
		}

		public CaptureRunExtractionControl ExtractionControl { get { return extractionControl; } }

		/// <summary>
		/// Callers use this to turn Extract on or off, for example while an extraction is running.
		/// </summary>
		public void EnabledExtractButton(bool enabled)
		{
			extractButton.Enabled = enabled;
		}

		private void extractButton_Click(object sender, EventArgs e)
		{
			// With no subscriber attached, clicking Extract does nothing.
			if (ExtractClicked != null) ExtractClicked(this, e);
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			if (CloseClicked != null) CloseClicked(this, e);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.extractionControl = new Syrinex.Direct.Gui.Controls.CaptureRunExtractionControl();
			this.extractButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// extractionControl
			// 
			this.extractionControl.Location = new System.Drawing.Point(9, 9);
			this.extractionControl.Name = "extractionControl";
			this.extractionControl.TabIndex = 0;
			// 
			// extractButton
			// 
			this.extractButton.Location = new System.Drawing.Point(218, 100);
			this.extractButton.Name = "extractButton";
			this.extractButton.Size = new System.Drawing.Size(75, 23);
			this.extractButton.TabIndex = 1;
			this.extractButton.Text = "Extract";
			this.extractButton.Click += new System.EventHandler(this.extractButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Location = new System.Drawing.Point(299, 100);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 2;
			this.closeButton.Text = "Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// CaptureRunExtractionForm
			// 
			this.ClientSize = new System.Drawing.Size(386, 132);
			this.Controls.Add(this.extractionControl);
			this.Controls.Add(this.extractButton);
			this.Controls.Add(this.closeButton);
			this.Name = "CaptureRunExtractionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Extract Run";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
