namespace Syrinex.Install.Gui.Pages
{
    partial class InstallPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewItem ultraListViewItem1 = new Infragistics.Win.UltraWinListView.UltraListViewItem("Completed", new Infragistics.Win.UltraWinListView.UltraListViewSubItem[] {
                new Infragistics.Win.UltraWinListView.UltraListViewSubItem("Configuration Service", null),
                new Infragistics.Win.UltraWinListView.UltraListViewSubItem("Application", null)}, null);
            Infragistics.Win.UltraWinListView.UltraListViewItem ultraListViewItem2 = new Infragistics.Win.UltraWinListView.UltraListViewItem("Installing", new Infragistics.Win.UltraWinListView.UltraListViewSubItem[] {
                new Infragistics.Win.UltraWinListView.UltraListViewSubItem("Deposit Service", null),
                new Infragistics.Win.UltraWinListView.UltraListViewSubItem("Application", null)}, null);
            Infragistics.Win.UltraWinListView.UltraListViewItem ultraListViewItem3 = new Infragistics.Win.UltraWinListView.UltraListViewItem("Pending", new Infragistics.Win.UltraWinListView.UltraListViewSubItem[] {
                new Infragistics.Win.UltraWinListView.UltraListViewSubItem("Merchant Web Deposit", null),
                new Infragistics.Win.UltraWinListView.UltraListViewSubItem("Web", null)}, null);
            Infragistics.Win.UltraWinListView.UltraListViewItem ultraListViewItem4 = new Infragistics.Win.UltraWinListView.UltraListViewItem("Failed", new Infragistics.Win.UltraWinListView.UltraListViewSubItem[] {
                new Infragistics.Win.UltraWinListView.UltraListViewSubItem("Merchant Smart Deposit", null),
                new Infragistics.Win.UltraWinListView.UltraListViewSubItem("Web", null)}, null);
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Component");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Tier");
            this.ultraListView1 = new Infragistics.Win.UltraWinListView.UltraListView();
            this.panelComponents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelComponents
            // 
            this.panelComponents.Controls.Add(this.ultraListView1);
            this.panelComponents.Padding = new System.Windows.Forms.Padding(6);
            this.panelComponents.Size = new System.Drawing.Size(269, 250);
            // 
            // ultraListView1
            // 
            appearance1.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.ultraListView1.Appearance = appearance1;
            this.ultraListView1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            ultraListViewItem1.Key = "1";
            ultraListViewItem2.Key = "2";
            ultraListViewItem3.Key = "3";
            ultraListViewItem4.Key = "4";
            this.ultraListView1.Items.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewItem[] {
                ultraListViewItem1,
                ultraListViewItem2,
                ultraListViewItem3,
                ultraListViewItem4});
            this.ultraListView1.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.ultraListView1.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.None;
            this.ultraListView1.Location = new System.Drawing.Point(6, 6);
            this.ultraListView1.MainColumn.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.None;
            this.ultraListView1.MainColumn.Key = "Status";
            this.ultraListView1.MainColumn.VisiblePositionInDetailsView = 0;
            this.ultraListView1.MainColumn.Width = 120;
            this.ultraListView1.Margin = new System.Windows.Forms.Padding(2);
            this.ultraListView1.Name = "ultraListView1";
            this.ultraListView1.ShowGroups = false;
            this.ultraListView1.Size = new System.Drawing.Size(257, 238);
            ultraListViewSubItemColumn1.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.None;
            ultraListViewSubItemColumn1.Key = "Component";
            ultraListViewSubItemColumn1.VisiblePositionInDetailsView = 1;
            ultraListViewSubItemColumn2.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.VisibleItemsAndHeader;
            ultraListViewSubItemColumn2.Key = "Tier";
            ultraListViewSubItemColumn2.VisiblePositionInDetailsView = 2;
            ultraListViewSubItemColumn2.Width = 100;
            this.ultraListView1.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
                ultraListViewSubItemColumn1,
                ultraListViewSubItemColumn2});
            this.ultraListView1.TabIndex = 0;
            this.ultraListView1.Text = "ultraListView1";
            this.ultraListView1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.ultraListView1.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.ultraListView1.ViewSettingsDetails.AllowColumnMoving = false;
            this.ultraListView1.ViewSettingsDetails.AllowColumnSizing = false;
            this.ultraListView1.ViewSettingsDetails.AllowColumnSorting = false;
            this.ultraListView1.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.ultraListView1.ViewSettingsDetails.ColumnAutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.VisibleItemsAndHeader;
            this.ultraListView1.ViewSettingsDetails.FullRowSelect = true;
            // 
            // InstallPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "InstallPage";
            this.Size = new System.Drawing.Size(269, 271);
            this.panelComponents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Infragistics.Win.UltraWinListView.UltraListView ultraListView1;
    }
}
