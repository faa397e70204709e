/*
 * Shows a checklist of installable components for a custom installation and writes the user's
 * choice back into the controller's install data. LoadPage either skips the page for a typical
 * install or rebuilds the list from the tiers and products chosen earlier, showing each component
 * once and grouping rows by tier. LeavePage reads the check boxes back into SelectedComponents and
 * lets the wizard move on only when the controller validates the selection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Syrinex.Install;
using System;
using Syrinex.Install.Gui.Handlers;
using Syrinex.Gui.Wizard;

namespace Syrinex.Install.Gui.Pages
{
    public class ComponentPage : BasePage
    {
        #region Local storage

        internal static class ResourceSettings
        {
            public const string ControlName = "ComponentPage";
        }

        /// <summary>
        /// Keyed by component name, so AddComponent shows a component once even when several
        /// selected tiers contain it; the first tier visited wins.
        /// </summary>
        protected Dictionary<string, InstallComponent> _componentMap = new Dictionary<string, InstallComponent>();

        private ListViewCheckHandler _listViewHandler;

        private System.ComponentModel.IContainer components;

        protected Infragistics.Win.UltraWinListView.UltraListView ultraListView1;

        #endregion

        #region Constructors

        public ComponentPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor creates _listViewHandler, which AddComponent needs to add rows.
        /// </summary>
        public ComponentPage(InstallUIController controller)
            : base(controller)
        {
            InitializeComponent();

            _listViewHandler = new ListViewCheckHandler(ultraListView1);
        }

        #endregion

        #region Properties

        protected override string ResourceName
        {
            get { return ResourceSettings.ControlName; }
        }

        #endregion

        #region Methods

        public override void LoadPage()
        {
            base.LoadPage();

            // Typical installs choose components without this page, so it is skipped and its list
            // is never built.
            if (Controller.Data.SelectedType == InstallationTypes.Typical)
            {
                Controller.SkipPage();
            }
            else
            {
                LoadComponents();
            }
        }

        /// <summary>
        /// Determines the selected components and validates their dependencies
        /// </summary>
        public override bool LeavePage()
        {
            if (Controller.Data.SelectedType != InstallationTypes.Typical)
            {
                // Clearing first makes the check boxes the only source of the selection, so an
                // item unchecked since the last visit drops out. Each item's Tag holds the
                // InstallComponent stored by AddComponent.
                Controller.Data.SelectedComponents.ClearSelected();
                foreach (UltraListViewItem item in ultraListView1.Items)
                {
                    if (item.CheckState == CheckState.Checked)
                    {
                        Controller.Data.SelectedComponents.SetSelected((InstallComponent)item.Tag);
                    }
                }

                // Validate component selection
                if (!Controller.ValidateComponentSelection())
                {
                    return false;
                }
            }

            return base.LeavePage();
        }

        protected void LoadComponents()
        {
            // All three are cleared together so a revisit keeps no stale rows, groups or names
            // that would make AddComponent skip a component.
            ultraListView1.Items.Clear();
            ultraListView1.Groups.Clear();
            _componentMap.Clear();

            foreach (InstallTier tier in Controller.Config.InstallConfig.Tiers)
            {
                if (Controller.Data.SelectedTiers.IsSelected(tier))
                {
                    LoadComponents(tier);
                }
            }
        }

        private void LoadComponents(InstallTier tier)
        {
            foreach (InstallComponent component in tier.Components)
            {
                // A component is shown if any one of its products is selected; the break keeps a
                // component with two selected products from being added twice.
                foreach (string product in component.Component.Products)
                {
                    if (Controller.Data.SelectedProducts.IsSelected(Controller.Config.InstallConfig.FindProduct(product)))
                    {
                        AddComponent(tier, component);
                        break;
                    }
                }
            }
        }


        protected virtual void AddComponent(InstallTier tier, InstallComponent component)
        {
            if (_componentMap.ContainsKey(component.Name))
            {
                return;
            }

            _componentMap[component.Name] = component;

            bool selected = false;
            bool enabled = false;

            // An AlreadyUpgraded component is always shown checked; any other reflects the current
            // selection.
            if (component.Status == InstallStatus.AlreadyUpgraded)
            {
                selected = true;
            }
            else
            {
                selected = Controller.Data.SelectedComponents.IsSelected(component);
            }

            // Only components with no known installation can be toggled, so an AlreadyUpgraded row
            // stays checked and disabled.
            if (component.Status == InstallStatus.NotInstalled || component.Status == InstallStatus.Unknown)
            {
                enabled = true;
            }

            // GCWS components are also locked when the .NET Framework environment check did not
            // pass.
            if (component.Component.Type == ComponentTypes.GCWS &&
                Controller.Environment.GetStatus(InstallEnvironmentTest.NetFramework) != InstallEnvironmentStatus.Passed)
            {
                enabled = false;
            }

            UltraListViewItem item = _listViewHandler.AddListItem(component.Name, component.DisplayName, component, selected, enabled);
            // SubItems indices follow the SubItemColumns order set in InitializeComponent: 0 is
            // Tier and 1 is Status.
            item.SubItems[0].Value = tier.DisplayName;
            item.SubItems[0].Tag = tier;

            item.SubItems[1].Value = Controller.GetInstallStatusName(component.Status);

            UltraListViewGroup group = null;
            // Groups are matched by reference to the tier in their Tag, so each tier gets one
            // group, created by its first component.
            foreach (UltraListViewGroup g in ultraListView1.Groups)
            {
                if (g.Tag == (object)tier)
                {
                    group = g;
                    break;
                }
            }

            if (group == null)
            {
                group = ultraListView1.Groups.Add(tier.Name, tier.DisplayName);
                group.Tag = tier;
            }

            item.Group = group;
        }
        #endregion

        #region uControl Generated Implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the list in the base page's panelComponents as a Details view with check boxes,
        /// no selection or editing, and fixed, unsortable columns.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn tierColumn = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Tier");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn statusColumn = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Status");
            ultraListView1 = new Infragistics.Win.UltraWinListView.UltraListView();

            this.panelComponents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).BeginInit();
            this.SuspendLayout();

            this.panelComponents.Controls.Add(this.ultraListView1);
            this.panelComponents.Padding = new System.Windows.Forms.Padding(15, 8, 15, 8);
            this.panelComponents.Size = new System.Drawing.Size(394, 338);

            appearance1.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.ultraListView1.Appearance = appearance1;
            this.ultraListView1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraListView1.GroupHeaderMargins.Bottom = 8;
            this.ultraListView1.GroupHeaderMargins.Top = 8;
            this.ultraListView1.GroupHeadersVisible = Infragistics.Win.DefaultableBoolean.True;
            this.ultraListView1.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.ultraListView1.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.None;
            this.ultraListView1.Location = new System.Drawing.Point(15, 8);
            this.ultraListView1.MainColumn.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.VisibleItems | Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.AllItems;
            this.ultraListView1.MainColumn.Key = "Component";
            this.ultraListView1.Margin = new System.Windows.Forms.Padding(2);
            this.ultraListView1.Name = "ultraListView1";
            this.ultraListView1.Size = new System.Drawing.Size(364, 322);
            tierColumn.Key = "Tier";
            tierColumn.Text = "Tier";
            statusColumn.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.VisibleItems | Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.AllItems;
            statusColumn.Key = "Status";
            statusColumn.Text = "Status";
            statusColumn.VisibleInDetailsView = Infragistics.Win.DefaultableBoolean.True;
            this.ultraListView1.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            tierColumn,
            statusColumn});
            this.ultraListView1.TabIndex = 1;
            this.ultraListView1.Text = "ultraListView1";
            this.ultraListView1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.ultraListView1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.ultraListView1.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.ultraListView1.ViewSettingsDetails.AllowColumnMoving = false;
            this.ultraListView1.ViewSettingsDetails.AllowColumnSizing = false;
            this.ultraListView1.ViewSettingsDetails.AllowColumnSorting = false;
            this.ultraListView1.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.ultraListView1.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            this.ultraListView1.ViewSettingsDetails.ColumnsShowSortIndicators = false;
            this.ultraListView1.ViewSettingsDetails.FullRowSelect = true;
            this.ultraListView1.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            this.ultraListView1.ViewSettingsDetails.SubItemColumnsVisibleByDefault = false;
            this.ultraListView1.ViewSettingsList.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            this.ultraListView1.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ComponentPage";
            this.Size = new System.Drawing.Size(394, 359);

            this.panelComponents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
