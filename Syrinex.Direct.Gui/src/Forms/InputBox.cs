/*
 * Shows a modal one-line text prompt and hands back the text. The buttons' DialogResult settings
 * close the dialog, and AcceptButton and CancelButton let Enter and Escape trigger them.
 */
using System.Windows.Forms;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// Asks the user for one line of text.
	/// </summary>
	public class InputBox : Form
	{
		private Label promptLabel;
		private TextBox inputTextBox;
		private Button okButton;
		private Button cancelButton;

		public InputBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the box; returns the text entered, or null when the user cancels.
		/// </summary>
		public static string Show(string title, string prompt)
		{
			using (var box = new InputBox())
			{
				box.Text = title;
				box.promptLabel.Text = prompt;
				// The text is read before the using block disposes the box. OK with an empty box
				// gives an empty string, not null.
				return box.ShowDialog() == DialogResult.OK ? box.inputTextBox.Text : null;
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.promptLabel = new System.Windows.Forms.Label();
			this.inputTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// promptLabel
			// 
			this.promptLabel.Location = new System.Drawing.Point(12, 9);
			this.promptLabel.Name = "promptLabel";
			this.promptLabel.Size = new System.Drawing.Size(336, 20);
			// 
			// inputTextBox
			// 
			this.inputTextBox.Location = new System.Drawing.Point(12, 32);
			this.inputTextBox.Name = "inputTextBox";
			this.inputTextBox.Size = new System.Drawing.Size(336, 20);
			this.inputTextBox.TabIndex = 0;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(192, 62);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(273, 62);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			// 
			// InputBox
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(360, 94);
			this.Controls.Add(this.promptLabel);
			this.Controls.Add(this.inputTextBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
