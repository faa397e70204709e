/*
 * Lets the user choose which install tiers to act on and writes the choice back to the controller.
 * LoadPage calls the base, has the controller refresh tier install status, and adds one check-box
 * row per configured tier. Each row's checked and enabled state comes from the tier's eligibility
 * and status. If exactly one row results, it is checked and the controller is asked to skip the
 * page. LeavePage rebuilds the selected-tier set from the checked rows and refuses to leave,
 * showing a warning box, when none is checked.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Resources;
using System.Windows.Forms;
using Syrinex.Gui.Wizard;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;

namespace Syrinex.Install.Gui.Pages
{
	/// <summary>
	/// The tier page of the Install wizard.
	/// </summary>
	public class TierPage : BasePage
	{
        /// <summary>
        /// Keys looked up through ControlResource; ControlName is the resource set that
        /// ResourceName returns.
        /// </summary>
        internal class ResourceSettings
        {
            public const string ControlName = "TierPage";
            public const string TierRequiredMessage = "TierRequiredMessage";
        }

		private System.ComponentModel.IContainer components;
		protected Infragistics.Win.UltraWinListView.UltraListView ultraListView1;
		private Syrinex.Install.Gui.Handlers.ListViewCheckHandler _listViewHandler;

		/// <summary>
		/// Constructor.
		/// </summary>
		public TierPage()
		{
			InitializeComponent();
		}

        public TierPage(InstallUIController controller)
            : base(controller)
		{
			InitializeComponent();
			// Only the controller constructor creates this handler, and AddTier relies on it.
			_listViewHandler = new Syrinex.Install.Gui.Handlers.ListViewCheckHandler(ultraListView1, "Description");
		}

        protected override string ResourceName
        {
            get { return ResourceSettings.ControlName; }
        }

		/// <summary>
		/// Load the list of install tiers and their descriptions.
		/// </summary>
        public override void LoadPage()
        {
            base.LoadPage();
            LoadTiers();
            // With a single tier there is nothing to choose: its row is checked and the controller
            // is asked to skip this page.
            if (ultraListView1.Items.Count == 1)
            {
                ultraListView1.Items[0].CheckState = CheckState.Checked;
                Controller.SkipPage();
            }
        }

        public override bool LeavePage()
        {
            // The selection is cleared and rebuilt from the rows on each leave, so tiers that are
            // no longer checked drop out. Each row's Tag holds the InstallTier passed to
            // AddListItem.
            Controller.Data.SelectedTiers.ClearSelected();
            foreach (UltraListViewItem item in ultraListView1.Items)
			{
				if (item.CheckState == CheckState.Checked)
				{
					Controller.Data.SelectedTiers.SetSelected((InstallTier)item.Tag);
				}
			}
            // Returning false keeps the wizard on this page; base.LeavePage is reached only when
            // at least one tier is checked.
            if (Controller.Data.SelectedTiers.Count < 1)
            {
                MessageBox.Show(ControlResource[ResourceSettings.TierRequiredMessage], "Select Tier", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return base.LeavePage();
        }

        private void LoadTiers()
        {
            ultraListView1.Items.Clear();
            // Status is refreshed before any row is built, because AddTier reads tier.Status. Rows
            // follow the configured tier order.
            Controller.UpdateTierInstallStatus();
            foreach (InstallTier tier in Controller.Config.InstallConfig.Tiers)
            {
                AddTier(tier);
            }
        }

        protected virtual void AddTier(InstallTier tier)
        {
            InstallStatus statusForItem = InstallStatus.NotEligible;
            bool isChecked = false;
            bool isEnabled = false;

            // An ineligible tier is treated as NotEligible whatever its own status, so its row
            // ends up unchecked and disabled.
            if (IsTierEligible(tier))
            {
                statusForItem = tier.Status;
            }

            // Only Upgrade rows are enabled, pre-checked from tier.Install. Repair rows are always
            // checked but disabled, and Completed rows keep their earlier selection but are
            // disabled. NotEligible, and any status not listed, leaves the row unchecked and
            // disabled.
            switch (statusForItem)
            {
                case InstallStatus.Upgrade:
                    {
                        isChecked = tier.Install;
                        isEnabled = true;
                        break;
                    }
                case InstallStatus.Repair:
                    {
                        isChecked = true;
                        break;
                    }
                case InstallStatus.Completed:
                    {
                        isChecked = Controller.Data.SelectedTiers.IsSelected(tier);
                        break;
                    }
                case InstallStatus.NotEligible:
                    {
                        break;
                    }
            }

            UltraListViewItem item = _listViewHandler.AddListItem(GetDisplayName(tier.DisplayName, statusForItem), tier, isChecked, isEnabled);
            item.SubItems[0].Value = tier.Description;
        }

        /// <summary>
        /// Adds the status name only for Completed and Repair. For example, a tier shown as App in
        /// Repair becomes App followed by the controller's name for Repair in parentheses.
        /// </summary>
        private string GetDisplayName(string name, InstallStatus status)
        {
            if (status == InstallStatus.Completed || status == InstallStatus.Repair)
            {
                name = string.Format("{0} ({1})", name, Controller.GetInstallStatusName(status));
            }
            return name;
        }

        /// <summary>
        /// A tier is eligible only when none of its environment requirements reports Fail or
        /// Warning, so a warning disqualifies it just as a failure does. A tier with no
        /// requirements is always eligible.
        /// </summary>
        protected virtual bool IsTierEligible(InstallTier tier)
        {
            bool found = false;
            foreach (EnvironmentRequirement requirement in tier.EnvironmentRequirements)
            {
                if (Controller.Environment.GetStatus(requirement.Test) == InstallEnvironmentStatus.Fail ||
                    Controller.Environment.GetStatus(requirement.Test) == InstallEnvironmentStatus.Warning)
                {
                    found = true;
                }
            }
            return (!found);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			UltraListViewItem ultraListViewItem1 = new UltraListViewItem("Tier 1", new UltraListViewSubItem[] {
			new UltraListViewSubItem("This is a description", null)}, null);
			UltraListViewSubItemColumn subItemColumn1 = new UltraListViewSubItemColumn("Description");
			this.ultraListView1 = new Infragistics.Win.UltraWinListView.UltraListView();
			this.panelComponents.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).BeginInit();
			this.SuspendLayout();
			// 
			// panelComponents
			// 
			this.panelComponents.Controls.Add(this.ultraListView1);
			this.panelComponents.Padding = new System.Windows.Forms.Padding(15, 8, 15, 8);
			this.panelComponents.Size = new System.Drawing.Size(296, 243);
			// 
			// ultraListView1
			// 
			appearance1.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
			this.ultraListView1.Appearance = appearance1;
			this.ultraListView1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.ultraListView1.Dock = System.Windows.Forms.DockStyle.Fill;
			ultraListViewItem1.Key = "1";
			this.ultraListView1.Items.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewItem[] {
			ultraListViewItem1});
			this.ultraListView1.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
			this.ultraListView1.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.None;
			this.ultraListView1.Location = new System.Drawing.Point(15, 8);
			this.ultraListView1.MainColumn.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.None;
			this.ultraListView1.MainColumn.Key = "Tier";
			this.ultraListView1.MainColumn.Width = 180;
			this.ultraListView1.Margin = new System.Windows.Forms.Padding(2);
			this.ultraListView1.Name = "ultraListView1";
			this.ultraListView1.Size = new System.Drawing.Size(266, 227);
			subItemColumn1.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.HeaderAndVisibleItems;
			subItemColumn1.Key = "Description";
			this.ultraListView1.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
			subItemColumn1});
			this.ultraListView1.TabIndex = 0;
			this.ultraListView1.Text = "ultraListView1";
			this.ultraListView1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.ultraListView1.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
			this.ultraListView1.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
			this.ultraListView1.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
			this.ultraListView1.ViewSettingsDetails.ColumnAutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.HeaderAndVisibleItems;
			this.ultraListView1.ViewSettingsDetails.FullRowSelect = true;
			this.ultraListView1.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
			this.ultraListView1.ViewSettingsList.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
			this.ultraListView1.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
			this.ultraListView1.ViewSettingsList.MultiColumn = false;
			// 
			// TierPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "TierPage";
			this.Size = new System.Drawing.Size(296, 264);
			this.panelComponents.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
