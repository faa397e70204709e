/*
 * Asks the user to choose a typical or a customized installation through two radio buttons and
 * stores the choice in the controller. LoadPage restores the earlier choice before the base load
 * runs. LeavePage refuses to leave when neither button is checked. Otherwise it records the type
 * and asks the controller to select default components. For Typical only, it also requires the
 * controller's component validation to pass.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syrinex.Install.Gui.Pages
{
	public class StatusPage : Syrinex.Install.Gui.Pages.BasePage
	{
		private IContainer components;

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		protected System.Windows.Forms.RadioButton rdoCustom;
		protected System.Windows.Forms.RadioButton rdoTypical;

		public StatusPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public StatusPage(InstallUIController controller) : base(controller)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#region properties
		protected override string ResourceName
		{
			get
			{
				return BasePageNames.StatusPage;
			}
		}
		#endregion 

		#region overloads
		public override void LoadPage()
		{
			this.SetDisplayOptions();
			base.LoadPage();
		}

		public override bool LeavePage()
		{
			InstallationTypes type = this.GetSelectedType();

			if (type == InstallationTypes.None)
			{
				MessageBox.Show("You must select an installation type.", 
					"Select Installation Type", 
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation );

				return false;
			}
			
			Controller.Data.SelectedType = type;
			// Default components are chosen for both types, but only Typical is validated on this
			// page.
			Controller.SelectDefaultComponents();

			// Use centralized routine - make sure default config is OK
			// Only do so if its a typical configuration
			if (type == InstallationTypes.Typical)
			{
				if (!this.Controller.ValidateComponentSelection())
				{
					return false;
				}
			}

			return base.LeavePage ();
		}
		#endregion 

		#region methods
		/// <summary>
		/// The stored type is restored when its button is enabled. Otherwise each button's Checked
		/// is set to its Enabled state. With both enabled, checking Typical second clears Custom,
		/// because radio buttons in the same panel uncheck each other. With only one enabled, that
		/// one ends up checked. With neither enabled, nothing is checked and LeavePage refuses.
		/// </summary>
		protected virtual void SetDisplayOptions()
		{
			RadioButton IndicatedButton = null;
			
			if (Controller.Data.SelectedType == InstallationTypes.Typical)
			{
				IndicatedButton = rdoTypical;
			}
			else	if (Controller.Data.SelectedType == InstallationTypes.Custom)
			{
				IndicatedButton = rdoCustom;
			}

			// If no type is currently selected - select one
			if ((IndicatedButton != null) && (IndicatedButton.Enabled))
			{
				IndicatedButton.Checked = true;
			}
			else
			{
				rdoCustom.Checked = rdoCustom.Enabled;
				rdoTypical.Checked = rdoTypical.Enabled;
			}
		}

		private InstallationTypes GetSelectedType()
		{
			// Typical is tested first, so it wins if both buttons report checked.
			if (rdoTypical.Checked)
			{
				return InstallationTypes.Typical;
			}
			else if (rdoCustom.Checked)
			{
				return InstallationTypes.Custom;
			}
			else
			{
				return InstallationTypes.None;
			}
		}

		#endregion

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.rdoCustom = new System.Windows.Forms.RadioButton();
			this.rdoTypical = new System.Windows.Forms.RadioButton();
			this.panelComponents.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelComponents
			// 
			this.panelComponents.Controls.Add(this.label2);
			this.panelComponents.Controls.Add(this.label1);
			this.panelComponents.Controls.Add(this.rdoCustom);
			this.panelComponents.Controls.Add(this.rdoTypical);
			this.panelComponents.Padding = new System.Windows.Forms.Padding(15, 8, 15, 8);
			this.panelComponents.Size = new System.Drawing.Size(214, 241);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(25, 30);
			this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(362, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "Installs all components associated with the Product(s) and Tier(s) selected.";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(25, 76);
			this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(483, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Lets you select or remove individual  components associated with the Product(s) a" +
    "nd Tier(s) selected.";
			// 
			// rdoCustom
			// 
			this.rdoCustom.AutoSize = true;
			this.rdoCustom.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rdoCustom.Location = new System.Drawing.Point(10, 57);
			this.rdoCustom.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.rdoCustom.Name = "rdoCustom";
			this.rdoCustom.Size = new System.Drawing.Size(148, 17);
			this.rdoCustom.TabIndex = 5;
			this.rdoCustom.TabStop = true;
			this.rdoCustom.Text = "Customize Installation";
			this.rdoCustom.UseVisualStyleBackColor = true;
			// 
			// rdoTypical
			// 
			this.rdoTypical.AutoSize = true;
			this.rdoTypical.Checked = true;
			this.rdoTypical.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rdoTypical.Location = new System.Drawing.Point(10, 11);
			this.rdoTypical.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.rdoTypical.Name = "rdoTypical";
			this.rdoTypical.Size = new System.Drawing.Size(132, 17);
			this.rdoTypical.TabIndex = 4;
			this.rdoTypical.TabStop = true;
			this.rdoTypical.Text = "Typical Installation";
			this.rdoTypical.UseVisualStyleBackColor = true;
			// 
			// StatusPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "StatusPage";
			this.Size = new System.Drawing.Size(214, 262);
			this.panelComponents.ResumeLayout(false);
			this.panelComponents.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		public static  class ResourceSettings
		{
			public const string ControlName = "StatusPage";
		}
	}
}
