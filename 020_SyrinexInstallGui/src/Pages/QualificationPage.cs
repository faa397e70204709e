/*
 * Shows one row per pre-install environment test and disables Next when the environment reports
 * failures. LoadPage rebuilds the list first. It resets the controller's environment status, walks
 * the test enum, skips any test a resource entry marks as disabled, and adds a row whose image and
 * description come from resource keys built from the test and its status. It then sets the message
 * label from the failure and warning flags, and calls the base LoadPage last. All text and image
 * file names are read through ControlResource under this page's resource name.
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
	/// The pre-installation qualification page of the Install wizard.
	/// </summary>
	public class QualificationPage : BasePage
	{
        /// <summary>
        /// Keys looked up through ControlResource; ControlName is the resource set that
        /// ResourceName returns.
        /// </summary>
        internal class ResourceSettings
        {
            public const string ControlName = "QualificationPage";
            public const string PassImage = "PassImage";
            public const string WarningImage = "WarningImage";
            public const string FailImage = "FailImage";
            public const string HasFailuresMessage = "HasFailuresMessage";
            public const string HasWarningsMessage = "HasWarningsMessage";
        }
		private System.ComponentModel.IContainer components;

		protected Infragistics.Win.UltraWinListView.UltraListView ultraListView1;
		private System.Windows.Forms.Label labelQualifyMessage;

		/// <summary>
		/// Constructor.
		/// </summary>
		public QualificationPage()
		{
			InitializeComponent();
		}

        public QualificationPage(InstallUIController controller)
            : base(controller)
		{
			InitializeComponent();
		}

        protected override string ResourceName
        {
            get { return ResourceSettings.ControlName; }
        }

        /// <summary>
		/// Populate the list view with the environment status.
		/// </summary>
        public override void LoadPage()
        {
            // The list is built first, so its ResetStatus call comes before
            // InitializeQualifyMessage reads HasFailures and HasWarnings.
            InitializeListView();
            InitializeQualifyMessage();
            base.LoadPage();
        }

        public override bool LeavePage()
        {
            return base.LeavePage();
        }

        private void InitializeQualifyMessage()
        {
            // Failures take precedence: when there is a failure, the warning text is never shown
            // and Next is disabled. When there is neither, the label is emptied so the designer's
            // placeholder text does not appear.
            if (Controller.Environment.HasFailures)
            {
                labelQualifyMessage.Text = ControlResource[ResourceSettings.HasFailuresMessage];
                Controller.Navigation.SetButtonEnabled(NavigationButtons.Next, false);
            }
            else if (Controller.Environment.HasWarnings)
            {
                labelQualifyMessage.Text = ControlResource[ResourceSettings.HasWarningsMessage];
            }
            else
            {
                labelQualifyMessage.Text = string.Empty;
            }
        }

        #region UI Methods
        /// <summary>
        /// Populate the list view with the environment status.
        /// </summary>
        protected void InitializeListView()
        {
            // Removes the designer sample rows and any rows from an earlier visit before one row
            // per enabled test is added back, in enum declaration order.
            this.ultraListView1.Items.Clear();
            Controller.Environment.ResetStatus();
            foreach (InstallEnvironmentTest test in Enum.GetValues(typeof(InstallEnvironmentTest)))
            {
                if (TestIsEnabled(test))
                {
                    AddListViewItem(test);
                }
            }
        }

        /// <summary>
        /// A test is hidden only when the entry "{test}_Disabled" parses as true. A missing, empty
        /// or unparseable value leaves it shown, and "False" also returns true.
        /// </summary>
        protected virtual bool TestIsEnabled(InstallEnvironmentTest test)
        {
            string disabledKey = string.Format("{0}_Disabled", test);
            string resourceValue = ControlResource[disabledKey];
            bool value = false;
            if (bool.TryParse(resourceValue, out value))
            {
                return !value;
            }

            return true;
        }

        protected void AddListViewItem(InstallEnvironmentTest test)
        {
            // The main column holds the status name and its image; the description sub-item is
            // filled after the item has been added to the list.
            InstallEnvironmentStatus status = Controller.Environment[test];
            UltraListViewItem item = new UltraListViewItem();
            item.Value = status.ToString();
            item.Appearance.Image = GetImage(status);
            this.ultraListView1.Items.Add(item);
            item.SubItems[0].Value = GetDescription(test, status);
        }

        /// <summary>
        /// Maps the status to a resource entry that holds an image file name, then loads that file
        /// from disk on every call. Each of the three entries must therefore name an existing image
        /// file.
        /// </summary>
        protected virtual Image GetImage(InstallEnvironmentStatus status)
		{
			string filename = string.Empty;
			switch (status)
			{
				case InstallEnvironmentStatus.Pass: 
				{
                    filename = ControlResource[ResourceSettings.PassImage];
					break;
				}
				case InstallEnvironmentStatus.Warning: 
				{
                    filename = ControlResource[ResourceSettings.WarningImage];
					break;
				}
				case InstallEnvironmentStatus.Fail: 
				{
                    filename = ControlResource[ResourceSettings.FailImage];
					break;
				}
			}
			return Image.FromFile(filename);
		}

		/// <summary>
		/// The key joins the test and status names, so a test whose status is Fail reads
		/// "{test}_Fail". Each shown test needs an entry for every status it can report.
		/// </summary>
		private string GetDescription(InstallEnvironmentTest test, InstallEnvironmentStatus status)
		{
			string descriptionKey = string.Format("{0}_{1}", test, status); 
			return ControlResource[descriptionKey];
		}

        /// <summary>
        /// Makes the description column fill the rest of the client width: with a client width of
        /// 315 and a 90-wide status column, it becomes 225.
        /// </summary>
        private void ultraListView1_Layout(object sender, LayoutEventArgs e)
        {
            int listWidth = ultraListView1.ClientSize.Width;
            int firstColumnWidth = ultraListView1.MainColumn.Width;

            ultraListView1.SubItemColumns[0].Width = listWidth - firstColumnWidth;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; base.Dispose runs for both values of
            // disposing.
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
            UltraListViewItem ultraListViewItem1 = new UltraListViewItem("Passed", new UltraListViewSubItem[] {
                        new UltraListViewSubItem("User is an Administrator", null)}, null);
            UltraListViewItem ultraListViewItem2 = new UltraListViewItem("Warning", new UltraListViewSubItem[] {
                        new UltraListViewSubItem("Windows XP is not supported", null)}, null);
            UltraListViewItem ultraListViewItem3 = new UltraListViewItem("Failed", new UltraListViewSubItem[] {
                        new UltraListViewSubItem("User is not an Administrator", null)}, null);
            UltraListViewSubItemColumn subItemColumn1 = new UltraListViewSubItemColumn("Description");

            this.ultraListView1 = new Infragistics.Win.UltraWinListView.UltraListView();
            this.labelQualifyMessage = new System.Windows.Forms.Label();
            this.panelComponents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelComponents
            // 
            this.panelComponents.Controls.Add(this.ultraListView1);
            this.panelComponents.Controls.Add(this.labelQualifyMessage);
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
            this.ultraListView1.Items.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewItem[] {
            ultraListViewItem1,
            ultraListViewItem2,
            ultraListViewItem3});
            this.ultraListView1.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.ultraListView1.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.None;
            this.ultraListView1.Location = new System.Drawing.Point(10, 10);
            this.ultraListView1.MainColumn.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.VisibleItems;
            this.ultraListView1.MainColumn.Key = "Status";
            this.ultraListView1.MainColumn.Width = 90;
            this.ultraListView1.Name = "ultraListView1";
            this.ultraListView1.ShowGroups = false;
            this.ultraListView1.Size = new System.Drawing.Size(315, 196);
            subItemColumn1.AutoSizeMode = Infragistics.Win.UltraWinListView.ColumnAutoSizeMode.HeaderAndVisibleItems;
            subItemColumn1.Key = "Description";
            subItemColumn1.Width = 200;
            this.ultraListView1.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            subItemColumn1});
            this.ultraListView1.TabIndex = 0;
            this.ultraListView1.Text = "ultraListView1";
            this.ultraListView1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.ultraListView1.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.ultraListView1.ViewSettingsDetails.AllowColumnMoving = false;
            this.ultraListView1.ViewSettingsDetails.AllowColumnSizing = false;
            this.ultraListView1.ViewSettingsDetails.AllowColumnSorting = false;
            this.ultraListView1.Layout += new System.Windows.Forms.LayoutEventHandler(this.ultraListView1_Layout);
            // 
            // labelQualifyMessage
            // 
            this.labelQualifyMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelQualifyMessage.Location = new System.Drawing.Point(10, 206);
            this.labelQualifyMessage.Name = "labelQualifyMessage";
            this.labelQualifyMessage.Size = new System.Drawing.Size(315, 68);
            this.labelQualifyMessage.TabIndex = 1;
            this.labelQualifyMessage.Text = "label1";
            // 
            // QualificationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "QualificationPage";
            this.panelComponents.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
	}
}
