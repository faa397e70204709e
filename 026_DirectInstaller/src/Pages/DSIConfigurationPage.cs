using System;
using System.IO;
using System.Windows.Forms;
using Syrinex.Install.Gui.Handlers;
using Syrinex.Install.Gui.Pages;
using Syrinex.EvvaDex.Extensions;
using DirectInstaller.Handlers;


namespace DirectInstaller.Pages
{
    /// <summary>
    /// Configuration page that also asks for the global install path and data path, and on
    /// validation reads the machine key and derives the install drive.
    /// </summary>
    public class DSIConfigurationPage : ConfigurationPage
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors

        public DSIConfigurationPage()
        {
            InitializeComponent();
        }

        public DSIConfigurationPage(DSIController controller)
            : base(controller)
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public DSIController Controller
        {
            get { return base.Controller as DSIController; }
        }

        #endregion

        #region Methods

        protected override void LoadConfigParams()
        {
            // Global parameters are added after the base set, so they appear after the standard
            // parameters.
            base.LoadConfigParams();
            AddGlobalConfigParams();
        }

        protected override ConfigurationInputHandler CreateConfigurationInputHandler(Syrinex.Install.ConfigParameter parameter)
        {
            return new DSIConfigurationInputHandler(parameter, Controller);
        }

        /// <summary>
        /// Validate the user has entered valid input and continue.
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateInput()
        {
            bool valid = base.ValidateInput();
            if (valid)
            {
                // The && short-circuits: if the machine key cannot be read, the install drive is
                // not derived.
                valid = SaveMachineKey() && SaveGlobalConfigParameters();
            }
            return valid;
        }

        /// <summary>
        /// Read the Machine Key from the specified file.
        /// </summary>
        /// <returns></returns>
        private bool SaveMachineKey()
        {
            ConfigurationInputHandler handler = null;
            try
            {
                // ignore only if configuration parameter doesn't exist
                if (!_controlMap.TryGetValue("MachineKeyFile", out handler))
                {
                    // With no MachineKeyFile entry on the page there is nothing to read, so
                    // validation passes.
                    return true;
                }

                Syrinex.Install.ConfigParameter param = Controller.Config.ReleaseDefinition.FindParameter("MachineKey");

                // Any exception from the path check, the parameter lookup or the read lands in the
                // catch, which reports the key as unreadable and returns false.
                using (FileStream stream = File.Open(handler.Value.ThrowIfNotValidFilePath(), FileMode.Open, FileAccess.Read))
                {
                    StreamReader reader = new StreamReader(stream);
                    // The whole file content is stored as the key, unchanged.
                    param.Value = reader.ReadToEnd();
                    reader.Close();
                }

                return true;
            }
            catch
            {
                MessageBox.Show(
                    $"Could not read the Machine Key from the file {(handler != null ? handler.Value : string.Empty)}.",
                    "Invalid Machine Key",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return false;
        }

        /// <summary>
        /// Derive the install drive from the install path and store it
        /// in its Configuration Parameter.
        /// </summary>
        /// <returns></returns>
        private bool SaveGlobalConfigParameters()
        {
            Syrinex.Install.ConfigParameter installPath = Controller.Config.ReleaseDefinition.FindParameter("InstallPath");
            // "C:\Apps\X" gives "C:\", "\\srv\share\X" gives "\\srv\share", and a relative path
            // gives "" and is rejected.
            string driveOnly = Path.GetPathRoot(installPath.Value);
            if (string.IsNullOrEmpty(driveOnly))
            {
                MessageBox.Show(string.Format("Invalid installation path '{0}'.", installPath.Value),
                    "Invalid Path", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // For a drive letter the stored value keeps its trailing backslash, such as "C:\".
            Controller.Config.ReleaseDefinition.FindParameter("InstallDrive").Value = driveOnly;
            return true;
        }

        /// <summary>
        /// Adds Config Parameters to the page for global Config settings, 
        /// if necessary.
        /// If the user is performing an upgrade, the value of the ConfigParameters
        /// will be automatically migrated from the current settings.
        /// Configs that have not been previously installed, or configs of current
        /// components being installed, will be added.
        /// </summary>
        private void AddGlobalConfigParams()
        {
            // Find out if we're installing in a web tier or an app tier
            bool web = false;
            bool app = false;
            // Tier names must match "Web" or "App" exactly, including case.
            foreach (Syrinex.Install.InstallTier tier in Controller.Data.SelectedTiers)
            {
                if (tier.Name.Equals("Web"))
                {
                    web = true;
                }
                else if (tier.Name.Equals("App"))
                {
                    app = true;
                }
            }

            bool hasCurrentInstallPath = false;
            bool hasAlternateInstallPath = false;
            string alternateInstallPath = string.Empty;

            // Database, logging and node controller components never affect whether the install
            // path is asked for.
            foreach (Syrinex.Install.InstallComponent ic in Controller.Data.SelectedComponents)
            {
                // if the component is database or node controller or logging, 
                // don't ask for the install location
                if (!(ic.Component.Type == Syrinex.Install.ComponentTypes.DatabaseChangeDeployment ||
                    ic.Component.Type == Syrinex.Install.ComponentTypes.Logging ||
                    ic.Component.Type == Syrinex.Install.ComponentTypes.NodeController))
                {
                    if (ic.Status == Syrinex.Install.InstallStatus.Current)
                    {
                        if (ic.Component.HasInstallPackage)
                        {
                            hasCurrentInstallPath = true;
                        }
                    }
                    else if (ic.Status == Syrinex.Install.InstallStatus.Alternate)
                    {
                        if (ic.Component.HasInstallPackage)
                        {
                            hasAlternateInstallPath = true;
                        }
                        // The flag stays set once seen, so the first non-empty root found after it
                        // wins and later components are ignored.
                        if (hasAlternateInstallPath && string.IsNullOrEmpty(alternateInstallPath))
                        {
                            alternateInstallPath = GetRootInstallPath(ic);
                        }
                    }
                }
            }

            // The user is asked for the path when any current component has a package or no root
            // could be derived. Otherwise the path is filled silently from the existing install.
            if (hasCurrentInstallPath || string.IsNullOrEmpty(alternateInstallPath))
            {
                AddConfigParam(Controller.Config.ReleaseDefinition.FindParameter("InstallPath"));
            }
            else
            {
                if (hasAlternateInstallPath)
                {
                    Controller.Config.ReleaseDefinition.FindParameter("InstallPath").Value = alternateInstallPath;
                }
            }

            // Product Data Path
            // If the "Branch" or "Merchant" products are checked on a web or app tier,
            // ask for the data path
            bool hasBranch = Controller.Data.SelectedProducts.IsSelected(Controller.Config.InstallConfig.FindProduct("Branch"));
            bool hasMerchant = Controller.Data.SelectedProducts.IsSelected(Controller.Config.InstallConfig.FindProduct("Merchant"));

            // The data path is asked for only on a Web or App tier with Branch or Merchant
            // selected.
            if ((app | web) && (hasBranch || hasMerchant))
            {
                AddConfigParam(Controller.Config.ReleaseDefinition.FindParameter("DataConfigPath"));
            }
        }

        /// <summary>
        /// Parse the Root Install Path from the existing install location and the installation path
        /// defined for the component in the manifest.  
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        private string GetRootInstallPath(Syrinex.Install.InstallComponent component)
        {
            string returnValue = string.Empty;
            // An empty result means no root could be derived, which makes the page ask for the
            // install path.
            if (component.MsiProduct == null || string.IsNullOrEmpty(component.MsiProduct.InstallLocation))
            {
                return returnValue;
            }
            Syrinex.Install.Argument arg = component.Component.InstallPackage.FindArgument("INSTALLDIR");
            if (arg == null)
            {
                return returnValue;
            }
            // This builds the literal "{InstallPath}". For INSTALLDIR "{InstallPath}\Prod\Web" and
            // location "D:\Syrinex\Prod\Web", the result is "D:\Syrinex". Replace is case-sensitive, so a
            // suffix that does not match leaves the location unchanged.
            string configValue = $"{{{"InstallPath"}}}";
            string installLocation = arg.Value.Replace(configValue, "");
            returnValue = component.MsiProduct.InstallLocation.Replace(installLocation, "");
            return returnValue;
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
