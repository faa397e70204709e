/*
 * Lists the selected components before installation and relabels the Next button as "Install" on
 * each visit. LoadPage calls the base first. LoadComponents then clears the list and adds one row
 * per selected component through a ListViewCheckHandler keyed on the Component column, showing
 * tier, status name and the pending image. Components already Completed are then removed from the
 * controller's selection, though their rows are not removed from the list, and Next is disabled
 * when nothing stays selected.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Resources;
using System.Windows.Forms;
using Syrinex.Gui.Wizard;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using System.Collections.Generic;

namespace Syrinex.Install.Gui.Pages
{
	/// <summary>
	/// The summary page of the install wizard.
	/// </summary>
	public class SummaryPage : BasePage
	{
		/// <summary>
		/// Keys looked up through ControlResource; ControlName is the resource set that
		/// ResourceName returns.
		/// </summary>
		internal class ResourceSettings
		{
			public const string ControlName = "SummaryPage";
			public const string PendingImage = "PendingImage";
			public const string InstallingImage = "InstallingImage";
			public const string CompletedImage = "CompletedImage";
		}
		private System.ComponentModel.IContainer components;

		private Infragistics.Win.UltraWinListView.UltraListView ultraListView1;
		/// <summary>
		/// Only the controller constructor creates this handler, and LoadComponent relies on it.
		/// </summary>
		private Syrinex.Install.Gui.Handlers.ListViewCheckHandler _listViewHandler;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SummaryPage()
		{
			InitializeComponent();
		}

        public SummaryPage(InstallUIController controller)
            : base(controller)
		{
			InitializeComponent();
			_listViewHandler = new Syrinex.Install.Gui.Handlers.ListViewCheckHandler(ultraListView1, "Component");
		}

        protected override string ResourceName
        {
            get { return ResourceSettings.ControlName; }
        }

		/// <summary>
		/// Populate the list view with the selected components.
		/// </summary>
        public override void LoadPage()
        {
            base.LoadPage();
            Controller.Navigation.SetButtonLabel(NavigationButtons.Next, "Install");
            LoadComponents();
        }

		public override bool LeavePage()
		{
            return base.LeavePage();
		}

		/// <summary>
		/// Load the selected components into the summary page.
		/// </summary>
		private void LoadComponents()
		{
			// Rows are added for every selected component before completed ones are deselected, so
			// completed components still get a row.
			ultraListView1.Items.Clear();
			foreach (InstallComponent component in Controller.Data.SelectedComponents)
			{
				LoadComponent(component);
			}
			RemoveInstalledComponents();

		}

		/// <summary>
		/// Load a component into the summary page.
		/// </summary>
		/// <param name="component">The component to load.</param>
		private void LoadComponent(InstallComponent component)
		{
			// The last argument is false only for a Completed component. Sub-item 0 is the Tier
			// column and sub-item 1 the Status column, matching the designer's column order.
			UltraListViewItem item = _listViewHandler.AddListItem(component.Name, component.DisplayName, component, !(component.Status == Syrinex.Install.InstallStatus.Completed));
			item.SubItems[0].Value = component.Tier.DisplayName;
            item.SubItems[1].Value = Controller.GetInstallStatusName(component.Status);
            // Every row starts with the pending image, whatever the component's status.
            item.Appearance.Image = GetImage(InstallProgress.Pending); 
		}

		/// <summary>
		/// Maps the progress value to a resource entry holding an image file name and loads that
		/// file from disk, so each entry must name an existing image.
		/// </summary>
		private Image GetImage(InstallProgress status)
		{
			string filename = string.Empty;
			switch (status)
			{
                case InstallProgress.Pending:
                    {
                        filename = ControlResource[ResourceSettings.PendingImage];
                        break;
                    }
                case InstallProgress.Installing:
                    {
                        filename = ControlResource[ResourceSettings.InstallingImage];
                        break;
                    }
                case InstallProgress.Completed:
                    {
                        filename = ControlResource[ResourceSettings.CompletedImage];
                        break;
                    }
			}
			return Image.FromFile(filename);
		}

		private void RemoveInstalledComponents()
		{
			// Completed components are collected first and deselected in a second loop, so the
			// selection is not changed while it is being enumerated.
			List<InstallComponent> installedComponents = new List<InstallComponent>();
			foreach (InstallComponent component in Controller.Data.SelectedComponents)
			{
				if (component.Status == InstallStatus.Completed)
				{
					installedComponents.Add(component);
				}
			}
			foreach (InstallComponent component in installedComponents)
			{
				Controller.Data.SelectedComponents.SetSelected(component, false);
			}

			// For example, with two components selected and both Completed, the count drops to 0
			// and Next is disabled.
			if (Controller.Data.SelectedComponents.Count < 1)
			{
                Controller.Navigation.SetButtonEnabled(NavigationButtons.Next, false);
			}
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
			UltraListViewItem ultraListViewItem1 = new UltraListViewItem("Component 1", new UltraListViewSubItem[] {
			new UltraListViewSubItem("App", null),
			new UltraListViewSubItem("Upgrade", null)}, null);
			UltraListViewItem ultraListViewItem2 = new UltraListViewItem("Component 2", new UltraListViewSubItem[] {
			new UltraListViewSubItem("Web", null),
			new UltraListViewSubItem("New Install", null)}, null);
			UltraListViewSubItemColumn subItemColumn1 = new UltraListViewSubItemColumn("Tier");
			UltraListViewSubItemColumn subItemColumn2 = new UltraListViewSubItemColumn("Status");
			this.ultraListView1 = new Infragistics.Win.UltraWinListView.UltraListView();
			this.panelComponents.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).BeginInit();
			this.SuspendLayout();
			// 
			// panelComponents
			// 
			this.panelComponents.Controls.Add(this.ultraListView1);
			this.panelComponents.Padding = new System.Windows.Forms.Padding(6);
			this.panelComponents.Size = new System.Drawing.Size(352, 311);
			// 
			// ultraListView1
			// 
			this.ultraListView1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.ultraListView1.Dock = System.Windows.Forms.DockStyle.Fill;
			ultraListViewItem1.Key = "1";
			ultraListViewItem2.Key = "2";
			this.ultraListView1.Items.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewItem[] {
            ultraListViewItem1,
            ultraListViewItem2});
			this.ultraListView1.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.None;
			this.ultraListView1.Location = new System.Drawing.Point(6, 6);
			this.ultraListView1.MainColumn.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.None;
			this.ultraListView1.MainColumn.Key = "Component";
			this.ultraListView1.Margin = new System.Windows.Forms.Padding(2);
			this.ultraListView1.Name = "ultraListView1";
			this.ultraListView1.Size = new System.Drawing.Size(340, 299);
			subItemColumn1.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.None;
			subItemColumn1.Key = "Tier";
			subItemColumn1.Width = 100;
			subItemColumn2.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.HeaderAndVisibleItems;
			subItemColumn2.Key = "Status";
			subItemColumn2.Width = 80;
			this.ultraListView1.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            subItemColumn1,
            subItemColumn2});
			this.ultraListView1.TabIndex = 1;
			this.ultraListView1.Text = "ultraListView1";
			this.ultraListView1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.ultraListView1.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
			this.ultraListView1.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
			this.ultraListView1.ViewSettingsDetails.ColumnAutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.HeaderAndVisibleItems;
			this.ultraListView1.ViewSettingsDetails.FullRowSelect = true;
			// 
			// SummaryPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "SummaryPage";
			this.Size = new System.Drawing.Size(352, 332);
			this.panelComponents.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
