/*
 * Shows the processing date in use and lets the user choose another day. The caller sets GuiConfig
 * and CurrentProcessingDate before showing the dialog and reads SelectedProcessingDate after OK.
 */
using System;
using System.Windows.Forms;
using Syrinex.Direct.Configuration;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// Lets the user pick the processing date of new runs.
	/// </summary>
	public class SelectProcessingDateForm : Form
	{
		private GuiConfiguration _guiConfig;
		private Label currentDateLabel;
		private DateTimePicker processingDatePicker;
		private Button okButton;
		private Button cancelButton;

		public SelectProcessingDateForm()
		{
			InitializeComponent();
		}

		public GuiConfiguration GuiConfig
		{
			get { return _guiConfig; }
			set
			{
				_guiConfig = value;
				if (value != null) BackColor = value.BackgroundColor.Color;
			}
		}

		/// <summary>
		/// The date in use; the picker starts on it.
		/// </summary>
		public DateTime CurrentProcessingDate
		{
			// The full value last set is kept in the picker's Tag, because the picker only holds
			// its date part. Before any set, today is returned.
			get { return processingDatePicker.Tag is DateTime ? (DateTime)processingDatePicker.Tag : DateTime.Today; }
			set
			{
				processingDatePicker.Tag = value;
				processingDatePicker.Value = value.Date;
				// The resource format receives the whole DateTime, so the format string decides
				// whether the time of day shows.
				currentDateLabel.Text = string.Format(Properties.Resources.LabelCurrentProcessingDate, value);
			}
		}

		public DateTime SelectedProcessingDate
		{
			// The time of day is stripped, so the result is always midnight of the chosen day.
			get { return processingDatePicker.Value.Date; }
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.currentDateLabel = new System.Windows.Forms.Label();
			this.processingDatePicker = new System.Windows.Forms.DateTimePicker();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// currentDateLabel
			// 
			this.currentDateLabel.Location = new System.Drawing.Point(12, 9);
			this.currentDateLabel.Name = "currentDateLabel";
			this.currentDateLabel.Size = new System.Drawing.Size(250, 20);
			// 
			// processingDatePicker
			// 
			this.processingDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.processingDatePicker.Location = new System.Drawing.Point(12, 32);
			this.processingDatePicker.Name = "processingDatePicker";
			this.processingDatePicker.Size = new System.Drawing.Size(250, 20);
			this.processingDatePicker.TabIndex = 0;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(106, 64);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(187, 64);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			// 
			// SelectProcessingDateForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(274, 96);
			this.Controls.Add(this.currentDateLabel);
			this.Controls.Add(this.processingDatePicker);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectProcessingDateForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Processing Date";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
