using System;
using System.Windows.Forms;
using Syrinex.Install;
using Syrinex.Install.Gui;
using Syrinex.Install.Gui.Pages;

namespace DirectInstaller.Pages
{
    public partial class DSITierPage : TierPage
    {
        public DSITierPage()
        {
            InitializeComponent();
        }

        public DSITierPage(DSIController controller) :
            base(controller)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Reporting tier ignores the base eligibility check and uses its own rule; every other
        /// tier keeps the base result.
        /// </summary>
        protected override bool IsTierEligible(InstallTier tier)
        {
            bool isTierEligible = base.IsTierEligible(tier);
            string tierName = tier.Name;

            // Only show the Reporting Tier if the Reporting Services environment test passed...
            if (tierName == "Reporting")
            {
                // Reporting needs the report server URL test to have passed.
                bool reportingPassed = this.Controller.Environment.GetStatus(InstallEnvironmentTest.ReportServerURL) == InstallEnvironmentStatus.Okay;

                // If the user wants to install a Reporting Package, then also check if we are installing Branch, Merchant or Dashboard...
                // Remember that the Config itself is not filtered based on the User Selections. So we can retrieve the details of the component
                // via them
                bool hasBranch = this.Controller.Data.SelectedProducts.IsSelected(this.Controller.Config.InstallConfig.FindProduct("Branch"));
                bool hasMerchant = this.Controller.Data.SelectedProducts.IsSelected(this.Controller.Config.InstallConfig.FindProduct("Merchant"));
                bool hasDashboard = this.Controller.Data.SelectedProducts.IsSelected(this.Controller.Config.InstallConfig.FindProduct("Dashboard"));

                // It also needs at least one of Branch, Merchant or Dashboard to be selected; any
                // of the three is enough.
                return reportingPassed && ((hasBranch == true) || (hasDashboard == true) || (hasMerchant == true));
            }
            else
            {
                return isTierEligible;
            }
        }
    }

}
