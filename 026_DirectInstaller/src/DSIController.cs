/*
 * Wires the DirectInstaller wizard on top of the shared install UI controller. The constructor
 * reads the configuration and resource index file paths from the application settings. The factory
 * overrides make the base class build a DSIEngine and a DSIInstallData, and the typed Data
 * property relies on that. LoadPages registers each page under a name, and InitializeSteps then
 * lists those same names in wizard order, so every step name must match a registered page.
 */
using Syrinex.Install;
using Syrinex.Install.Gui;
using Syrinex.Gui.Wizard;
using DirectInstaller.Config;
using System.Configuration;
using Syrinex.Install.Gui.Pages;
using DirectInstaller.Pages;

namespace DirectInstaller
{
    public class DSIController : InstallUIController
    {
        /// <summary>
        /// Both values come from the app settings. A missing key yields null, which is passed on as
        /// is.
        /// </summary>
        public DSIController(IPageProvider pageProvider, INavigationProvider navigationProvider) : base(pageProvider, navigationProvider)
        {
            this.ConfigurationFile = ConfigurationManager.AppSettings["ConfigurationFile"];
            this.ResourceFile = ConfigurationManager.AppSettings["ResourceIndexFile"];
        }

        /// <summary>
        /// Casts with 'as', so this is non-null only while the base data is the DSIInstallData that
        /// NewInstallData creates.
        /// </summary>
        public DSIInstallData Data
        {
            get { return base.Data as DSIInstallData; }
        }

        #region Overridden Methods
        protected override InstallEngine NewInstallEngine()
        {
            return new DSIEngine();
        }

        protected override InstallData NewInstallData()
        {
            return new DSIInstallData();
        }

        /// <summary>
        /// Clears the pages first, so repeated loads do not register duplicates. "ComponentPage" is
        /// a literal and must match the one used in InitializeSteps.
        /// </summary>
        protected override void LoadPages()
        {
            ClearPages();
            AddPage(BasePageNames.WelcomePage, new WelcomePage(this));
            AddPage(BasePageNames.LicensePage, new LicensePage(this));
            AddPage(BasePageNames.QualificationPage, new QualificationPage(this));
            AddPage(BasePageNames.ProductPage, new ProductPage(this));
            AddPage(BasePageNames.TierPage, new DSITierPage(this));
            AddPage(BasePageNames.StatusPage, new DSIStatusPage(this));
            AddPage("ComponentPage", new ComponentPage(this));
            AddPage(BasePageNames.ConfigurationPage, new DSIConfigurationPage(this));
            AddPage(BasePageNames.SummaryPage, new SummaryPage(this));
            AddPage(BasePageNames.InstallPage, new DSIInstallPage(this));
            AddPage(PageNames.DSIFinishPage, new DSIFinishPage(this));
        }

        /// <summary>
        /// The order of the appends is the order of the wizard steps. Each name must already be
        /// registered by LoadPages.
        /// </summary>
        protected override void InitializeSteps()
        {
            ClearSteps();

            AppendStep(BasePageNames.WelcomePage);
            AppendStep(BasePageNames.LicensePage);
            AppendStep(BasePageNames.QualificationPage);
            AppendStep(BasePageNames.ProductPage);
            AppendStep(BasePageNames.TierPage);
            AppendStep(BasePageNames.StatusPage);
            AppendStep("ComponentPage");
            AppendStep(BasePageNames.ConfigurationPage);
            AppendStep(BasePageNames.SummaryPage);
            AppendStep(BasePageNames.InstallPage);
            AppendStep(PageNames.DSIFinishPage);
        }
        #endregion

        #region PageNames Class
        /// <summary>
        /// Holds the one page name used here that is not in BasePageNames.
        /// </summary>
        internal static class PageNames
        {
            public const string DSIFinishPage = "DSIFinishPage";
        }       
        #endregion
    }

}
