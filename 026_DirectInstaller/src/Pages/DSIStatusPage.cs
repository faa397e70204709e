using Syrinex.Install.Gui;
using Syrinex.Install.Gui.Pages;

namespace DirectInstaller.Pages
{
    /// <summary>
    /// This page is used to display the status of product versions on the target machine.
    /// </summary>
    public class DSIStatusPage : StatusPage
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors

        public DSIStatusPage()
        {
            InitializeComponent();
        }

        public DSIStatusPage(DSIController controller)
            : base(controller)
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        protected override void SetDisplayOptions()
        {
            // Both options are enabled before the base runs its own display logic.
            rdoCustom.Enabled = IsCustomEnabled();
            rdoTypical.Enabled = IsTypicalEnabled();

            base.SetDisplayOptions();
        }

        /// <summary>
        /// Typical is off only for exactly one tier, Web, and exactly one product, Branch. Web plus
        /// App with Branch, or Web with Branch and Merchant, keep it on.
        /// </summary>
        private bool IsTypicalEnabled()
        {
            //only enable typical selection unless "Web" is the only selected tier and "Branch" the only selected product
            return !(Controller.Data.SelectedTiers.IsSelected(Controller.Config.InstallConfig.FindTier("Web")) &&
                Controller.Data.SelectedTiers.Count == 1 &&
                Controller.Data.SelectedProducts.IsSelected(Controller.Config.InstallConfig.FindProduct("Branch")) &&
                Controller.Data.SelectedProducts.Count == 1);
        }

        private bool IsCustomEnabled()
        {
            // Custom install should always be available
            return true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #endregion
    }
}
