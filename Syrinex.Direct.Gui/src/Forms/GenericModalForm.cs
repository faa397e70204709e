/*
 * Shows a fixed-size modal message whose Accept and Cancel buttons only raise AcceptClicked and
 * CancelClicked. The buttons carry no DialogResult, so the form neither closes nor sets a result
 * by itself, and the subscriber decides what each click does. The caller drives the state through
 * the wrapper properties, for example disabling Accept and showing the marquee bar while work
 * runs. ControlBox is off and no CancelButton is set, so neither a title-bar close box nor Escape
 * closes it.
 */
using System;
using System.Windows.Forms;
using Syrinex.Direct.Configuration;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// A modal message with Accept and Cancel that leaves both actions to its caller, and a busy bar the caller
	/// shows while it waits.
	/// </summary>
	public class GenericModalForm : Form
	{
		private Label messageLabel;
		private ProgressBar animationBar;
		private Button acceptButton;
		private Button cancelButton;

		public event EventHandler AcceptClicked;
		public event EventHandler CancelClicked;

		/// <summary>
		/// A null config leaves the designer's default colours in place.
		/// </summary>
		public GenericModalForm(GuiConfiguration config)
		{
			InitializeComponent();
			if (config != null)
			{
				BackColor = config.BackgroundColor.Color;
				ForeColor = config.ForegroundColor.Color;
			}
		}

		public string Title { get { return Text; } set { Text = value; } }
		public string MessageText { get { return messageLabel.Text; } set { messageLabel.Text = value; } }
		public bool AcceptButtonEnabled { get { return acceptButton.Enabled; } set { acceptButton.Enabled = value; } }
		public bool CancelButtonEnabled { get { return cancelButton.Enabled; } set { cancelButton.Enabled = value; } }
		public bool AnimationVisible { get { return animationBar.Visible; } set { animationBar.Visible = value; } }

		private void acceptButton_Click(object sender, EventArgs e)
		{
			// The form itself is passed as sender, not the button, so handlers can reach the
			// form's properties. With no handler attached, the click does nothing.
			if (AcceptClicked != null) AcceptClicked(this, e);
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			if (CancelClicked != null) CancelClicked(this, e);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.messageLabel = new System.Windows.Forms.Label();
			this.animationBar = new System.Windows.Forms.ProgressBar();
			this.acceptButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.messageLabel.Location = new System.Drawing.Point(12, 9);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(336, 50);
			// 
			// animationBar
			// 
			this.animationBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.animationBar.Location = new System.Drawing.Point(12, 62);
			this.animationBar.Name = "animationBar";
			this.animationBar.Size = new System.Drawing.Size(336, 12);
			this.animationBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.animationBar.Visible = false;
			// 
			// acceptButton
			// 
			this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.acceptButton.Location = new System.Drawing.Point(192, 82);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(75, 23);
			this.acceptButton.TabIndex = 0;
			this.acceptButton.Text = "OK";
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.Location = new System.Drawing.Point(273, 82);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// GenericModalForm
			// 
			this.ClientSize = new System.Drawing.Size(360, 114);
			this.ControlBox = false;
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.animationBar);
			this.Controls.Add(this.acceptButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "GenericModalForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
