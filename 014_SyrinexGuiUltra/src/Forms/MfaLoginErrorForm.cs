/*
 * Shows a multi-factor login error in a read-only text box, with a link that opens a URL and an OK
 * button. Callers set MfaLoginErrorMessage and MfaApplicationUrl, both write-only, after
 * construction; the link click starts that URL as a process, and OK disposes the form.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace Syrinex.Gui.Ultra.Forms
{
	public class MfaLoginErrorForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.LinkLabel mfaLink;
        private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Starts empty and is passed to Process.Start as is, so set MfaApplicationUrl before the
		/// dialog is shown.
		/// </summary>
		private string _mfaApplicationUrl = String.Empty;
		private System.Windows.Forms.TextBox txtMFaError;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public MfaLoginErrorForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        public string MfaLoginErrorMessage
        {
			// Replaces the designer's resource text in the box.
			set { this.txtMFaError.Text = value; }
		}
		
		public string MfaApplicationUrl
		{
			set { _mfaApplicationUrl = value; }
		}

        private void mfaLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
			mfaLink.LinkVisited = true;

			// Navigate to the MFA Signup URL.
			Process.Start(_mfaApplicationUrl);
		}

        private void okButton_Click(object sender, EventArgs e)
        {
			// The button also carries DialogResult.OK, so a modal caller still gets OK back.
			this.Dispose();
		}

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MfaLoginErrorForm));
            this.okButton = new System.Windows.Forms.Button();
            this.mfaLink = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.txtMFaError = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(190, 112);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(60, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // mfaLink
            // 
            this.mfaLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mfaLink.AutoSize = true;
            this.mfaLink.Location = new System.Drawing.Point(83, 81);
            this.mfaLink.Name = "mfaLink";
            this.mfaLink.Size = new System.Drawing.Size(314, 13);
            this.mfaLink.TabIndex = 2;
            this.mfaLink.TabStop = true;
            this.mfaLink.Text = "Please click here to enroll/register for Multi-Factor Authentication.";
            this.mfaLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mfaLink_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::Syrinex.Gui.Ultra.Properties.Resources.Information;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Location = new System.Drawing.Point(20, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // txtMFaError
            // 
            this.txtMFaError.BackColor = System.Drawing.SystemColors.Control;
            this.txtMFaError.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMFaError.Location = new System.Drawing.Point(78, 12);
            this.txtMFaError.Multiline = true;
            this.txtMFaError.Name = "txtMFaError";
            this.txtMFaError.ReadOnly = true;
            this.txtMFaError.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMFaError.Size = new System.Drawing.Size(374, 66);
            this.txtMFaError.TabIndex = 4;
            this.txtMFaError.Text = resources.GetString("txtMFaError.Text");
            // 
            // MfaLoginErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(468, 147);
            this.Controls.Add(this.txtMFaError);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.mfaLink);
            this.Controls.Add(this.okButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MfaLoginErrorForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Multi-Factor Authentication";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
