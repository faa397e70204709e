using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using Syrinex.Gui.Wizard;
using Syrinex.Install.Gui.Pages;


namespace Syrinex.Install.Gui
{
    /// <summary>
    /// InstallUIController is responsible for loading and controlling the installation ui and logic.
    /// InstallUIController extends UIController, and maintains the step and page collections, and UI flow navigation.
    /// </summary>
    public class InstallUIController : UIController
    {
        public const string NewInstallName = "New Install";
        public const string UpgradeName = "Upgrade";
        public const string InstalledName = "Installed";

        #region Install Labels

        public const string ButtonInstallLabel = "Install";

        #endregion

        private Configuration _config;

        private InstallData _data;

        private string _configurationFile = string.Empty;

        private InstallEngine _engine;

        private InstallEnvironment _environment = new InstallEnvironment();



        /// <summary>
        /// Contstructor for the InstallUIController.
        /// </summary>
        public InstallUIController(IPageProvider pageProvider, INavigationProvider navigationProvider) : base(pageProvider, navigationProvider)
        {
            // load pages and steps for this UIController
            this.LoadPages();
            this.InitializeSteps();
        }

        /// <summary>
        /// Configuration that is loaded from the Configuration file.
        /// </summary>
        public Configuration Config
        {
            get
            {
                // Loaded on first access; the setter also pushes the configuration to the engine.
                if (_config == null)
                {
                    if (this.ConfigurationFile == string.Empty) this.Config = Configuration.LoadConfiguration();
                    else this.Config = Configuration.LoadConfiguration(this.ConfigurationFile);
                }
                return _config;
            }
            set
            {
                _config = value;
                // Reading Engine here can build the engine, which reads Config back; by then
                // _config is already set, so it does not recurse.
                this.Engine.CurrentConfig = _config;
            }
        }


        /// <summary>
        /// A Data log class to hold the installation data
        /// </summary>
        public InstallData Data
        {
            get
            {
                if (_data == null) _data = NewInstallData();
                return _data;
            }
        }

        /// <summary>
        /// Provides an extensibility point to return a custom InstallData implementation.
        /// </summary>
        /// <returns>An instance of the custom InstallData object</returns>
        protected virtual InstallData NewInstallData()
        {
            return new InstallData();
        }

        /// <summary>
        /// Class to determine install environment
        /// </summary>
        public InstallEnvironment Environment
        {
            get { return _environment; }
        }

        /// <summary>
        /// Install Engine
        /// </summary>
        public virtual InstallEngine Engine
        {
            get
            {
                if (_engine == null)
                {
                    _engine = NewInstallEngine();
                    // Reading Config can load the configuration, and its setter assigns
                    // CurrentConfig again through this same engine.
                    _engine.CurrentConfig = this.Config;
                }
                return _engine;
            }
        }

        /// <summary>
        /// Provides an extensibility point to return a custom InstallEngine implementation.
        /// </summary>
        /// <returns>An instance of the custom InstallEngine object</returns>
        protected virtual InstallEngine NewInstallEngine()
        {
            return new InstallEngine();
        }

        /// <summary>
        /// Handle to the data controller
        /// </summary>
        protected DataLogicController DataController
        {
            get { return this.Engine.DataController; }
        }

        /// <summary>
        /// Path of the installation configuration file
        /// </summary>
        public string ConfigurationFile
        {
            get
            {
                return _configurationFile;
            }
            set
            {
                // Null or empty values are ignored, so an empty path always means the default
                // configuration.
                if (value != null && value != String.Empty) _configurationFile = value;
            }
        }

        #region UIController Overrides

        /// <summary>
        /// The concrete implementation that loads all the pages associated with this UIController into the page collection.
        /// </summary>
        protected virtual void LoadPages()
        {
            // clear the previous pages
            ClearPages();

            // add the pages
            AddPage("WelcomePage", new WelcomePage(this));
            AddPage("LicensePage", new LicensePage(this));
            AddPage("QualificationPage", new QualificationPage(this));
            AddPage("ProductPage", new ProductPage(this));
            AddPage("TierPage", new TierPage(this));
            AddPage("StatusPage", new StatusPage(this));
            AddPage("ComponentPage", new ComponentPage(this));
            AddPage("ConfigurationPage", new ConfigurationPage(this));
            AddPage("SummaryPage", new SummaryPage(this));
            AddPage("InstallPage", new InstallPage(this));
            AddPage("FinishPage", new FinishPage(this));
        }

        /// <summary>
        /// Initializes the UI steps associated with this UIController. NOTE : The pages should have already been loaded.
        /// </summary>
        protected virtual void InitializeSteps()
        {
            // clear the previous steps
            ClearSteps();

            // add the steps
            AppendStep("WelcomePage");
            AppendStep("LicensePage");
            AppendStep("QualificationPage");
            AppendStep("ProductPage");
            AppendStep("TierPage");
            AppendStep("StatusPage");
            AppendStep("ComponentPage");
            AppendStep("ConfigurationPage");
            AppendStep("SummaryPage");
            AppendStep("InstallPage");
            AppendStep("FinishPage");
        }
        #endregion

        #region Installation Recovery

        /// <summary>
        /// Loads the recovery data file and marks the installation components that need to be recovered.
        /// </summary>
        /// <returns>Interrupted installation data for further install in process using logger rollback method.</returns>
        public RecoveryData LoadInstallationRecovery()
        {
            RecoveryData recoveryData = null;

            try
            {
                // Component statuses from the recovery file overwrite what detection found for
                // matching tiers and components.
                recoveryData = RecoveryData.Load(this.Config.AppDataPath);
                foreach (RecoveryComponent component in recoveryData.Components)
                {
                    InstallTier tier = this.Config.InstallConfig.FindTier(component.TierName);
                    if (tier != null)
                    {
                        InstallComponent install = tier.FindComponent(component.InstallComponent.Name);
                        // Recovered entries whose tier or component no longer exists in the
                        // configuration are ignored.
                        if (install != null)
                        {
                            install.Status = component.Status;
                            install.MsiProduct = component.MsiProduct;
                            if(component.Status == InstallStatus.Upgrade) install.Component.Upgrades = component.Upgrades;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures only warn; the method then returns null or partly applied data.
                MessageBox.Show(ex.Message, "Installation Recovery", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return recoveryData;
        }

        /// <summary>
        /// Saves the recovery data file with the install components to recover in the case where installation fails.
        /// </summary>
        public void SaveInstallationRecovery()
        {
            try
            {
                RecoveryData recoverData = new RecoveryData();
                // Only components selected for an upgrade end up in the recovery file.
                recoverData.AddComponents(this.Data.SelectedComponents);
                recoverData.Save(this.Config.AppDataPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Installation Recovery", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion


        #region Productpage

        /// <summary>
        /// Re-loads the Configuration file (*.config) that is loaded from the Configuration file.
        /// </summary>
        /// <remarks> Used when pressing 'Clear' button on Product page. </remarks>
        public void ResetConfiguration()
        {
            //load new configuration object
            Configuration config = _config;
            // Clearing _config makes the next Config read load a fresh configuration; components
            // and install settings are copied from it into the old object, which is then
            // reassigned so the engine gets it again.
            _config = null;
            // Throws if no configuration was loaded before, because the old object is null.
            config.ReleaseDefinition.Components = Config.ReleaseDefinition.Components;
            config.InstallConfig = Config.InstallConfig;
            this.Config = config;
        }

        /// <summary>
        /// Updates all SelectedComponents with what component is currently installed. Compares what is currently installed and
        /// the version of the component to figure out which products and tiers are currently installed.
        /// </summary>
        public void DetectInstalledComponents()
        {
            // Recovery runs after detection so recovered statuses replace detected ones before
            // they are evaluated below.
            InstallEngine.DetectInstalledComponents(this.Config);
            this.LoadInstallationRecovery();

            foreach (InstallTier tier in this.Config.InstallConfig.Tiers)
            {
                foreach (InstallComponent component in tier.Components)
                {
                    // Detect the installation status of the component.
                    this.GetComponentInstallStatus(component, false);

                    // if the component is either installed or an upgrade, mark it as installed and update the tier/product status
                    if (component.Status == InstallStatus.Installed || component.Status == InstallStatus.Upgrade)
                    {
                        // Skips components already recorded, so repeated detection does not change
                        // product or tier status a second time.
                        if (this.Data.InstalledComponents.IsSelected(component) == false)
                        {
                            // add the tier, products, and components that are installed/upgrades to the installed products list.
                            this.Data.InstalledComponents.SetSelected(component);
                            foreach (string productName in component.Component.Products)
                            {
                                // FindProduct may return null for an unknown name, and setting
                                // product.Status would then throw.
                                InstallProduct product = this.Config.InstallConfig.FindProduct(productName);
                                this.Data.InstalledProducts.SetSelected(product);

                                // if there is an upgrade, mark the product/tier as an upgrade (upgrades should always override previous detection)
                                if (component.Status == InstallStatus.Upgrade) product.Status = InstallStatus.Upgrade;
                            }

                            this.Data.InstalledTiers.SetSelected(tier);
                            // if there is an upgrade, mark the product/tier as an upgrade (upgrades should always override previous detection)
                            if (component.Status == InstallStatus.Upgrade) tier.Status = InstallStatus.Upgrade;
                        }
                    }
                }
            }

            // After installation status for all the Components is found, update the status of the Products.
            this.UpdateProductInstallStatus();
        }

        /// <summary>
        /// Sets the components that are marked selected to install.
        /// </summary>
        public void SelectDefaultComponents()
        {
            // The selection is rebuilt from the current tier and product choices, dropping earlier
            // choices.
            this.Data.SelectedComponents.ClearSelected();

            foreach (InstallTier tier in this.Config.InstallConfig.Tiers)
            {
                if (this.Data.SelectedTiers.IsSelected(tier))
                {
                    foreach (InstallComponent component in tier.Components)
                    {
                        if (this.SelectDefaultComponent(component))
                        {
                            this.Data.SelectedComponents.SetSelected(component);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the component needs to be set to install by default.
        /// </summary>
        private bool SelectDefaultComponent(InstallComponent component)
        {

            // if the component is installed, never select it to install.
            if (component.Status == InstallStatus.Installed) return false;

            // If there is no database, but our tier is porting, and our environment isn't the master server, don't install.
            if (component.Component.Type == ComponentTypes.Porting &&
                this.Environment.GetStatus(InstallEnvironmentTest.MasterServer) != InstallEnvironmentStatus.True) return false;

            // check each product this component exists in, if any are selected to be installed, install this component
            

            foreach (string productName in component.Component.Products)
            {
                InstallProduct product = this.Config.InstallConfig.FindProduct(productName);
                if (this.Data.SelectedProducts.IsSelected(product))
                {
                    // When the product and the component's tier are both upgrades, upgrade
                    // components and Data tier SQL scripts are chosen even if not flagged Install.
                    if (product.Status == InstallStatus.Upgrade && component.Tier.Status == InstallStatus.Upgrade)
                    {
                        // Always select the upgrade
                        if (component.Status == InstallStatus.Upgrade) return true;

                        // We always want to load default SQL scripts in the data tier
                        if (component.Tier.Name == "Data" && component.Component.Type == ComponentTypes.Sql)
                        {
                            return true;
                        }

                        // otherwise only select the component if the user originally chose components that needs to be installed
                        if (component.Install) return true;
                    }
                    else
                    {
                        if (component.Install) return true;
                    }
                }
            }

            return false;
        }
        #endregion

        #region Tierpage

        /// <summary>
        /// Detects the Database tier install status of the Componets by using SQL-SMO.
        /// </summary>
        /// <returns></returns>
        public virtual bool DetectDataComponentInstallStatus()
        {
            // FindTier may return null; the loop below would then throw, and the catch reports a
            // database detection error.
            InstallTier dataTier = this.Config.InstallConfig.FindTier("Data");

            try
            {
                // get the database names for all sql components that need to be installed and find out what databases sql has
                ConfigParameter serverName = this.Config.ReleaseDefinition.FindParameter("DatabaseServerName");
                if (serverName != null)
                {
                    Dictionary<string, string> scriptFolders = new Dictionary<string, string>();
                    foreach (InstallComponent component in dataTier.Components)
                    {
                        if (component.Component.Type == ComponentTypes.Sql && this.Data.SelectedComponents.IsSelected(component))
                        {
                            string databaseName;
                            // The DatabaseName parameter is used only when the component declares
                            // it as input; otherwise the database takes the component's name.
                            if (component.Component.InputParameters.Exists(p => p.Name.Equals("DatabaseName", StringComparison.CurrentCultureIgnoreCase)))
                            {
                                databaseName = (this.Config.ReleaseDefinition.FindParameter("DatabaseName") != null) ?
                                    this.Config.ReleaseDefinition.FindParameter("DatabaseName").Value : component.Name;
                            }
                            else
                            {
                                databaseName = component.Name;
                            }
                            // Throws if two selected components share a name; the catch turns this
                            // into a detection error.
                            scriptFolders.Add(component.Name, databaseName);
                        }
                    }

                    // Fills the cache that GetComponentInstallStatus reads with getDataStatus set
                    // to true.
                    DataController.InitializeDatabases(serverName.Value, scriptFolders);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Could not detect database installation status.{0}Error:{0}{1}", global::System.Environment.NewLine, ex.Message),
                        "Database Detection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Statuses are not updated after a failure.
                return false;
            }

            if (dataTier != null && this.Data.SelectedTiers.IsSelected(dataTier))
            {
                // determine the status of the sql "components" based on our list of available databases
                // and which components are actually available for install (need porting, etc...)
                foreach (InstallComponent component in dataTier.Components)
                {
                    // Components whose status is already known keep it, since
                    // GetComponentInstallStatus returns early for them.
                    GetComponentInstallStatus(component, true);
                }
            }

            this.UpdateProductInstallStatus();
            this.UpdateTierInstallStatus();

            return true;
        }
        #endregion



        #region InstallOptions

        /// <summary>
        /// Updates the UI, showing a new install, an upgrade, or fully installed for each product, based on whats currently installed.
        /// </summary>
        public void UpdateProductInstallStatus()
        {
            foreach (InstallProduct product in this.Config.InstallConfig.Products)
            {
                // if product has been marked as an upgrade (by detect installed components method), keep it as an upgrade.
                if (product.Status != InstallStatus.Upgrade)
                {
                    product.Status = InstallStatus.Unknow;

                    // if the component was never detected on the system as installed, install it.
                    if (this.Data.InstalledProducts.IsSelected(product) == false)
                        product.Status = InstallStatus.Install;
                    else
                    {
                        // we will mark a product as installed if all components for the products are installed (i.e. detected on install), 
                        // and the release of the components are the same as the currently installed version of the products.
                        int componentsInstalled = 0;
                        foreach (InstallTier tier in this.Config.InstallConfig.Tiers)
                        {
                            foreach (InstallComponent component in tier.Components)
                            {
                                if (component.Component.IsProductType(product.Type) == true)
                                {
                                    if (this.Data.InstalledComponents.IsSelected(component) == false)
                                    {
                                        product.Status = InstallStatus.Install;
                                        // Leaves only the component loop; the check after it ends
                                        // the tier loop.
                                        break;
                                    }
                                    componentsInstalled++;
                                }
                            }

                            // if there was a component not installed, don't bother going further
                            if (product.Status != InstallStatus.Unknow) break;
                        }

                        // if each component belonging to the product is installed, mark the product as installed
                        if ((product.Status == InstallStatus.Unknow) && (componentsInstalled != 0))
                        {
                            product.Status = InstallStatus.Installed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the UI, showing a new install, an upgrade, or fully installed for each tier, based on whats currently installed.
        /// </summary>
        public void UpdateTierInstallStatus()
        {
            foreach (InstallTier tier in this.Config.InstallConfig.Tiers)
            {
                // if tier has been marked as an upgrade (by detect installed components method), keep it as an upgrade.
                if (tier.Status != InstallStatus.Upgrade)
                {
                    tier.Status = InstallStatus.Unknow;

                    // if the component was never detected on the system as installed, install it.
                    if (this.Data.InstalledTiers.IsSelected(tier) == false)
                        tier.Status = InstallStatus.Install;
                    else
                    {
                        // we will mark a tier as installed if all components of the selected products are installed (i.e. detected on install), 
                        // and the release of the components are the same as the currently installed version of the products.
                        int componentsInstalled = 0;
                        foreach (InstallComponent component in tier.Components)
                        {
                            foreach (string product in component.Component.Products)
                            {
                                // Only components belonging to a selected product count toward the
                                // tier's status.
                                if (this.Data.SelectedProducts.IsSelected(this.Config.InstallConfig.FindProduct(product)) == true)
                                {
                                    if (this.Data.InstalledComponents.IsSelected(component) == false)
                                    {
                                        tier.Status = InstallStatus.Install;
                                        break;
                                    }
                                    componentsInstalled++;
                                }
                            }

                            // if there was a component not installed, don't bother going further
                            if (tier.Status != InstallStatus.Unknow) break;
                        }

                        // if each component belonging to the tier is installed, mark the tier as installed
                        if ((tier.Status == InstallStatus.Unknow) && (componentsInstalled != 0))
                        {
                            tier.Status = InstallStatus.Installed;
                        }
                    }
                }
            }
        }
        #endregion

        #region Componetpage




        /// <summary>
        /// Returns if we need to install an upgrade or new install based on the version and component status.
        /// </summary>
        /// <param name="component"></param>
        public InstallStatus GetComponentInstallStatus(InstallComponent component, bool getDataStatus)
        {
            // Only Unknow is evaluated, so a status set earlier, such as one recovered, is never
            // recomputed.
            if(component.Status != InstallStatus.Unknow) return component.Status;

            // if we have an install package, compare the version to determine if it's upgrade based on msp or the msi installer class 
            if (component.Component.HasInstallPackage)
            {
                // No installed product was found, so it is a new install.
                if (component.MsiProduct == null) component.Status = InstallStatus.Install;
                else
                {
                    Version patchVersion = null;
                    if (!string.IsNullOrEmpty(component.Component.InstallPackage.Version))
                        patchVersion = new Version(component.Component.InstallPackage.Version);
                    Version msiVersion = new Version(component.MsiProduct.VersionString);

                    // The package version wins when present; for example 2.1 over an installed
                    // 2.0.5 means Upgrade. Without one, the release version for the component's
                    // products is compared with the installed version string.
                    if (!string.IsNullOrEmpty(component.Component.InstallPackage.Version) && patchVersion.CompareTo(msiVersion) > 0)
                        component.Status = InstallStatus.Upgrade;
                    else if (string.IsNullOrEmpty(component.Component.InstallPackage.Version) &&
                        this.Config.InstallConfig.GetEffectiveReleaseVersion(component.Component.Products).CompareTo(component.MsiProduct.VersionString) > 0)
                        component.Status = InstallStatus.Upgrade;
                    else
                        component.Status = InstallStatus.Installed;
                }
                return component.Status;
            }
            // or if its a database, use the database class
            else if (component.Component.Type == ComponentTypes.Sql)
            {
                // Without database data the status stays Unknow until a later call with
                // getDataStatus set to true.
                if (getDataStatus)
                {
                    DBVersionInfo version = DataController.GetDatabaseVersionFromCache(component.Name);
                    // A database missing from the cache is a new install; an older version is an
                    // upgrade.
                    if (version == null) component.Status = InstallStatus.Install;
                    else if (version.CompareTo((component.Component.Properties as DataComponentProperties).Version) < 0) component.Status = InstallStatus.Upgrade;
                    else component.Status = InstallStatus.Installed;
                }
                return component.Status;
            }
            else
            {
                // otherwise its new or different, we should update it
                component.Status = InstallStatus.Install;
                return component.Status;
            }
        }

        /// <summary>
        /// Returns the install status
        /// </summary>
        public string GetInstallStatusName(InstallStatus status)
        {
            if (status == InstallStatus.Installed)
            {
                return InstalledName;
            }
            if (status == InstallStatus.Upgrade)
            {
                return UpgradeName;
            }
            else if (status == InstallStatus.Install)
            {
                return NewInstallName;
            }

            // Unknow and any other status give an empty label.
            return string.Empty;
        }
        #endregion

        #region General

        /// <summary>
        /// Shows a warning and returns false when nothing is selected.
        /// </summary>
        public bool ValidateComponentSelection()
        {
            if (this.Data.SelectedComponents.Count < 1)
            {
                MessageBox.Show("No components were selected for installation.", "Select Components",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the log with the shell's default program for the file; the failure is shown as a
        /// warning instead of being thrown.
        /// </summary>
        public void ViewLogFile()
        {
			ProcessStartInfo info = new ProcessStartInfo();
			info.FileName = InstallLogger.LogFilePath;
			info.ErrorDialog = false;
			info.UseShellExecute = true;
			try
			{
				Process.Start(info);
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format("Could not view log file {0}:{1}", InstallLogger.LogFilePath, ex.Message), "View Log File", MessageBoxButtons.OK,
				 MessageBoxIcon.Warning);
			}
		}


        /// <summary>
        /// Collects the requirements of every tier that has a selected component, each requirement
        /// once, in first-seen order.
        /// </summary>
        public List<EnvironmentRequirement> GetEnvironmentRequirements()
		{
            List<InstallTier> selectedTiers = new List<InstallTier>();
            foreach (InstallComponent comp in this.Data.SelectedComponents)
            {
                // Reference comparison: tiers are compared by object identity.
                if (!selectedTiers.Exists(t => t == comp.Tier))
                {
                    selectedTiers.Add(comp.Tier);
                }
            }

            List<EnvironmentRequirement> envRequirement = new List<EnvironmentRequirement>();
            foreach (InstallTier tier in selectedTiers)
            {
                foreach (EnvironmentRequirement req in tier.EnvironmentRequirements)
                {
                    if (!envRequirement.Exists(r => r == req))
                    {
                        envRequirement.Add(req);
                    }
                }

            }

            return envRequirement;
		}
        #endregion
    }
}
