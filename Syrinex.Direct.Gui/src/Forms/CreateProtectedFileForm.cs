/*
 * Collects a file name and a password that is typed twice. OK has no DialogResult, so the dialog
 * stays open until its handler passes every check and sets DialogResult to OK. The checks run in
 * order, and only the first failure is shown in the error label. When all checks pass, OkClick
 * subscribers can set Cancel to keep the dialog open. The browse button only fills in the name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syrinex.Direct.Gui.Properties;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// Asks for the name of a file to create and the password that protects it. OK is refused while the name or
	/// the password is empty or the two passwords differ; then OkClick lets the caller refuse it too.
	/// </summary>
	public class CreateProtectedFileForm : Form
	{
		private Label fileNameLabel;
		private TextBox fileNameTextBox;
		private Button browseButton;
		private Label passwordLabel;
		private TextBox passwordTextBox;
		private Label confirmLabel;
		private TextBox confirmTextBox;
		private Label errorLabel;
		private Button okButton;
		private Button cancelButton;

		public event CancelEventHandler OkClick;

		public CreateProtectedFileForm()
		{
			InitializeComponent();
		}

		public string FileName { get { return fileNameTextBox.Text; } set { fileNameTextBox.Text = value; } }
		/// <summary>
		/// Read-only: the confirmation box is checked in the OK handler and is not exposed.
		/// </summary>
		public string Password { get { return passwordTextBox.Text; } }

		private void okButton_Click(object sender, EventArgs e)
		{
			// Only the name is trimmed, so a name of spaces is refused while a password of spaces
			// is accepted.
			if (FileName.Trim().Length == 0)
				errorLabel.Text = Resources.MessageFileNameRequired;
			else if (Password.Length == 0)
				errorLabel.Text = Resources.MessagePasswordRequired;
			else if (Password != confirmTextBox.Text)
				errorLabel.Text = Resources.MessagePasswordsDiffer;
			else
			{
				// The error label is cleared before OkClick runs, so a subscriber that cancels
				// must show its own message.
				errorLabel.Text = string.Empty;
				var args = new CancelEventArgs();
				if (OkClick != null) OkClick(this, args);
				if (args.Cancel) return;
				DialogResult = DialogResult.OK;
			}
		}

		private void browseButton_Click(object sender, EventArgs e)
		{
			// The dialog opens on the current name; FileName changes only when the user confirms.
			using (var dialog = new SaveFileDialog { FileName = FileName, Filter = "Zip|*.zip" })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK) FileName = dialog.FileName;
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.fileNameLabel = new System.Windows.Forms.Label();
			this.fileNameTextBox = new System.Windows.Forms.TextBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.confirmLabel = new System.Windows.Forms.Label();
			this.confirmTextBox = new System.Windows.Forms.TextBox();
			this.errorLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// fileNameLabel
			// 
			this.fileNameLabel.Location = new System.Drawing.Point(12, 15);
			this.fileNameLabel.Name = "fileNameLabel";
			this.fileNameLabel.Size = new System.Drawing.Size(100, 20);
			this.fileNameLabel.Text = "File name:";
			// 
			// fileNameTextBox
			// 
			this.fileNameTextBox.Location = new System.Drawing.Point(118, 12);
			this.fileNameTextBox.Name = "fileNameTextBox";
			this.fileNameTextBox.Size = new System.Drawing.Size(200, 20);
			this.fileNameTextBox.TabIndex = 0;
			// 
			// browseButton
			// 
			this.browseButton.Location = new System.Drawing.Point(324, 10);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(30, 23);
			this.browseButton.TabIndex = 1;
			this.browseButton.Text = "...";
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// passwordLabel
			// 
			this.passwordLabel.Location = new System.Drawing.Point(12, 41);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(100, 20);
			this.passwordLabel.Text = "Password:";
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Location = new System.Drawing.Point(118, 38);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.Size = new System.Drawing.Size(200, 20);
			this.passwordTextBox.TabIndex = 2;
			this.passwordTextBox.UseSystemPasswordChar = true;
			// 
			// confirmLabel
			// 
			this.confirmLabel.Location = new System.Drawing.Point(12, 67);
			this.confirmLabel.Name = "confirmLabel";
			this.confirmLabel.Size = new System.Drawing.Size(100, 20);
			this.confirmLabel.Text = "Confirm:";
			// 
			// confirmTextBox
			// 
			this.confirmTextBox.Location = new System.Drawing.Point(118, 64);
			this.confirmTextBox.Name = "confirmTextBox";
			this.confirmTextBox.Size = new System.Drawing.Size(200, 20);
			this.confirmTextBox.TabIndex = 3;
			this.confirmTextBox.UseSystemPasswordChar = true;
			// 
			// errorLabel
			// 
			this.errorLabel.ForeColor = System.Drawing.Color.Firebrick;
			this.errorLabel.Location = new System.Drawing.Point(12, 92);
			this.errorLabel.Name = "errorLabel";
			this.errorLabel.Size = new System.Drawing.Size(342, 20);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(198, 118);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(279, 118);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			// 
			// CreateProtectedFileForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(366, 152);
			this.Controls.Add(this.fileNameLabel);
			this.Controls.Add(this.fileNameTextBox);
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.passwordTextBox);
			this.Controls.Add(this.confirmLabel);
			this.Controls.Add(this.confirmTextBox);
			this.Controls.Add(this.errorLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateProtectedFileForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Protected File";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
