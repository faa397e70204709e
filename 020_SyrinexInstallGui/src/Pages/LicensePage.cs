/*
 * Shows license text read from a file path taken from this page's resources, and keeps the user on
 * the page until the agreement box is checked. InitializeResources fills the text box and the
 * checkbox caption. LoadPage and each CheckedChanged event set the wizard's Next button to match
 * the checkbox. LeavePage warns and stays put while the box is unchecked; otherwise it records
 * acceptance in the controller's shared data and then defers to the base page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Syrinex.Gui.Wizard;

namespace Syrinex.Install.Gui.Pages
{
	public class LicensePage : Syrinex.Install.Gui.Pages.BasePage
	{
		private IContainer components;

		#region Windows Form Designer generated code
		private System.Windows.Forms.TextBox textBoxLicenseText;
		private System.Windows.Forms.CheckBox checkBoxAgree;
		#endregion

		public LicensePage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public LicensePage(InstallUIController controller) : base(controller)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region properties
		protected override string ResourceName
		{
			get
			{
				return ResourceSettings.ControlName;
			}
		}

		private string LicenseAgreement
		{
			get
			{
				// The path is the LicenseAgreementFile entry of this page's resources.
				string licenseFilePath = ControlResource[ResourceSettings.LicenseAgreementFile];

				try
				{
					return File.ReadAllText(licenseFilePath);
				}
				catch
				{
					// Any read failure, such as a missing file, a null path or denied access, is
					// caught. The error text then appears in place of the license, so the page
					// still loads.
					return string.Format("[Error: Unable to read License Agreement File: {0}]",
						licenseFilePath);
				}
			}
		}
		#endregion 

		#region overloads
		protected override void InitializeResources()
		{
			base.InitializeResources ();

			textBoxLicenseText.Text = this.LicenseAgreement;
			checkBoxAgree.Text = ControlResource[ResourceSettings.AcceptLicenseText];
		}

		public override void LoadPage()
		{
			base.LoadPage ();

			// Next starts enabled only when the box is already checked, for example when the user
			// returns to this page after agreeing.
			UpdateLicenseCheckedStatus();
		}

		public override bool LeavePage()
		{
			//return only true when checked
			if (!checkBoxAgree.Checked)
			{
				MessageBox.Show(ControlResource[ResourceSettings.RequireLicenseAgreementMessage],
					"License Agreement",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				return false;
			}
			else
			{
				// Set license accepted flag
				Controller.Data.LicenseAgreement = true;
				// The acceptance flag is set before the base call, so it stays true even if the
				// base refuses to leave.
				return base.LeavePage ();
			}
		}
		#endregion 

		#region methods
		// Updates Next button if 'I agree' button is checked
		private void UpdateLicenseCheckedStatus()
		{
			// LeavePage checks the box again on its own, so this button state is not the only
			// guard.
			Controller.Navigation.SetButtonEnabled(NavigationButtons.Next, checkBoxAgree.Checked);
		}
		#endregion
		private void checkBoxAgree_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateLicenseCheckedStatus();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Control Designer generated codes
		private void InitializeComponent()
		{
			this.textBoxLicenseText = new System.Windows.Forms.TextBox();
			this.checkBoxAgree = new System.Windows.Forms.CheckBox();
			this.panelComponents.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelComponents
			// 
			this.panelComponents.Controls.Add(this.textBoxLicenseText);
			this.panelComponents.Controls.Add(this.checkBoxAgree);
			this.panelComponents.Padding = new System.Windows.Forms.Padding(6);
			this.panelComponents.Size = new System.Drawing.Size(225, 183);
			// 
			// textBoxLicenseText
			// 
			this.textBoxLicenseText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxLicenseText.Location = new System.Drawing.Point(6, 6);
			this.textBoxLicenseText.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxLicenseText.Multiline = true;
			this.textBoxLicenseText.Name = "textBoxLicenseText";
			this.textBoxLicenseText.ReadOnly = true;
			this.textBoxLicenseText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxLicenseText.Size = new System.Drawing.Size(213, 150);
			this.textBoxLicenseText.TabIndex = 3;
			// 
			// checkBoxAgree
			// 
			this.checkBoxAgree.AutoSize = true;
			this.checkBoxAgree.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.checkBoxAgree.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkBoxAgree.Location = new System.Drawing.Point(6, 156);
			this.checkBoxAgree.Margin = new System.Windows.Forms.Padding(2);
			this.checkBoxAgree.Name = "checkBoxAgree";
			this.checkBoxAgree.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
			this.checkBoxAgree.Size = new System.Drawing.Size(213, 21);
			this.checkBoxAgree.TabIndex = 4;
			this.checkBoxAgree.Text = "I agree to the terms of the license";
			this.checkBoxAgree.UseVisualStyleBackColor = true;
			this.checkBoxAgree.CheckedChanged += new System.EventHandler(this.checkBoxAgree_CheckedChanged);
			// 
			// LicensePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "LicensePage";
			this.Size = new System.Drawing.Size(225, 204);
			this.panelComponents.ResumeLayout(false);
			this.panelComponents.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// These are keys into ControlResource. ControlName is also returned as this page's
		/// ResourceName.
		/// </summary>
		protected static class ResourceSettings
		{
			public const string ControlName = "LicensePage";
			public const string LicenseAgreementFile = "LicenseAgreementFile";
			public const string AcceptLicenseText = "AcceptLicenseText";
			public const string RequireLicenseAgreementMessage = "RequireLicenseAgreementMessage";
		}
	}
}
