/*
 * Lists each product from the controller's install configuration as a checkable row with a
 * description column, and turns the checked rows into the controller's product selection. LoadPage
 * makes the check handler mutually exclusive when the configuration asks for it, rebuilds the list
 * after refreshing installed status, and skips the page when only one product exists. LeavePage
 * rebuilds SelectedProducts from the checked rows and refuses to leave when none is checked.
 * AddProduct is virtual, so a derived page can override how rows are built.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinListView;
using Syrinex.Install.Gui.Handlers;

namespace Syrinex.Install.Gui.Pages
{
	public class ProductPage : BasePage
	{
		/// <summary>
		/// This handler is created only by the constructor that takes a controller. It adds the
		/// rows and manages their check boxes.
		/// </summary>
		private ListViewCheckHandler _listViewHandler;

		private IContainer components;

		protected Infragistics.Win.UltraWinListView.UltraListView ultraListView1;

		public ProductPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public ProductPage(InstallUIController controller) : base(controller)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// "Description" matches the key of the sub-item column set up in InitializeComponent.
			_listViewHandler = new ListViewCheckHandler(this.ultraListView1,"Description");
		}

		internal static class ResourceSettings
		{
			public const string ControlName = "ProductPage";
		}


		#region properties
		protected override string ResourceName
		{
			get
			{
				return ProductPage.ResourceSettings.ControlName;
			}
		}
		#endregion 
		#region overloads
		public override void LoadPage()
		{
			base.LoadPage ();

			// Check for mutually exclusive items
			if (Controller.Config.InstallConfig.MutuallyExclusiveProductList)
			{
				_listViewHandler.IsMutuallyExclusiveItemList = true;
			}
			
			LoadProducts ();

			// A lone product is checked and the page is skipped with no input from the user.
			if(ultraListView1.Items.Count == 1)
			{
				//Select the item
				ultraListView1.Items[0].CheckState = System.Windows.Forms.CheckState.Checked;
				//Skip page
				Controller.SkipPage();
				return;
			}

		}

		public override bool LeavePage()
		{

			// Get current selection
			Controller.Data.SelectedProducts.ClearSelected();
			foreach (UltraListViewItem item in this.ultraListView1.Items)
			{
				if (item.CheckState == CheckState.Checked)
				{
					// The cast assumes each row's Tag holds the InstallProduct it was built from.
					Controller.Data.SelectedProducts.SetSelected(
						(InstallProduct)item.Tag);
				}
			}

			if (Controller.Data.SelectedProducts.Count < 1)
			{
				MessageBox.Show("You must select a product to install.", 
					"Select Products", 
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);

				return false;
			}

			return base.LeavePage ();
		}
		#endregion 
		#region methods
		private void LoadProducts()
		{
			// Clearing first also removes the sample row that InitializeComponent adds.
			this.ultraListView1.Items.Clear();

			// Get current install status
			Controller.DetectInstalledComponents();

			// Load
			foreach (InstallProduct product in Controller.Config.InstallConfig.Products)
			{
				AddProduct(product);
			}
		}

		protected virtual void AddProduct(InstallProduct product)
		{
			
			InstallStatus status = product.Status;
			// A product with Installing_Finish starts checked. An Installed product stays
			// unchecked. Any other status is checked only if the product is already in
			// SelectedProducts, for example a product with Status Unknown that was chosen on an
			// earlier visit.
			bool check = (status == InstallStatus.Installing_Finish);

			// If not installed see if user selected
			if (! check && status != InstallStatus.Installed)
			{
				check = (Controller.Data.SelectedProducts.IsSelected(product));
			}

			// Bold text marks products whose status is Unknown.
			bool boldText = ( status == InstallStatus.Unknown );
			UltraListViewItem listItem = _listViewHandler.AddListItem(
				product.Name, 
				GetDisplayName(product.DisplayName,status),
				product,
				check,
				boldText);

			// add subItem for description
			listItem.SubItems[0].Value = product.Description;
		}
		
		/// <summary>
		/// For example, a product named Server with status Installed is shown as "Server (x)",
		/// where x comes from Controller.GetInstallStatusName. Other statuses leave the name
		/// unchanged.
		/// </summary>
		private string GetDisplayName(string name, InstallStatus status)
		{
			// Show the status in the product display name
			if ( ( status == InstallStatus.Installing_Finish ) ||
				( status == InstallStatus.Installed ) )
			{
				name = string.Format("{0} ({1})", name, Controller.GetInstallStatusName(status));
			}

			return name;
		}

		#endregion 
		#region Windows code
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

		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.ultraListView1 = new Infragistics.Win.UltraWinListView.UltraListView();
			Infragistics.Win.UltraWinListView.UltraListViewItem ultraListViewItem1 = new Infragistics.Win.UltraWinListView.UltraListViewItem("Product 1", new Infragistics.Win.UltraWinListView.UltraListViewSubItem[] {
																																															  new Infragistics.Win.UltraWinListView.UltraListViewSubItem("This is a description for Product 1", null)}, null);
			Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Description");
			this.panelComponents.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).BeginInit();
			this.SuspendLayout();
			// 
			// panelComponents
			// 
			this.panelComponents.Controls.Add(this.ultraListView1);
			this.panelComponents.Padding = new System.Windows.Forms.Padding(15, 8, 15, 8);
			this.panelComponents.Size = new System.Drawing.Size(279, 270);
			// 
			// ultraListView1
			// 
			appearance1.ThemedElementAlpha = Infragistics.Win.Alpha.Opaque;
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
			this.ultraListView1.MainColumn.Key = "Product";
			this.ultraListView1.MainColumn.Width = 200;
			this.ultraListView1.Margin = new System.Windows.Forms.Padding(2);
			this.ultraListView1.Name = "ultraListView1";
			this.ultraListView1.Size = new System.Drawing.Size(249, 254);
			ultraListViewSubItemColumn1.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.VisibleItemsAndHeader;
			ultraListViewSubItemColumn1.Key = "Description";
			this.ultraListView1.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
																															ultraListViewSubItemColumn1});
			this.ultraListView1.TabIndex = 0;
			this.ultraListView1.Text = "ultraListView1";
			this.ultraListView1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.ultraListView1.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
			this.ultraListView1.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
			this.ultraListView1.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
			this.ultraListView1.ViewSettingsDetails.ColumnAutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.VisibleItemsAndHeader;
			this.ultraListView1.ViewSettingsDetails.FullRowSelect = true;
			this.ultraListView1.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
			this.ultraListView1.ViewSettingsList.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
			this.ultraListView1.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
			this.ultraListView1.ViewSettingsList.MultiColumn = false;
			// 
			// ProductPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ProductPage";
			this.Size = new System.Drawing.Size(279, 291);
			this.panelComponents.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
