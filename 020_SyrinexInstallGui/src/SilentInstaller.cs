/*
 * Runs an unattended installation from an XML answer file, without the wizard pages. The
 * constructor drives the whole sequence: it loads the release configuration and points the engine
 * at it, then LoadConfigFile parses the answer file, detects what is installed, selects the listed
 * components, tiers and products, and decrypts and checks Windows credentials. If at least one
 * component remains selected, recovery data is saved and each component is passed to the install
 * engine. The config and data fields are shared state that every step mutates, and message boxes
 * appear only when silenceOutput is false.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using Syrinex.EvvaDex.Encryption;
using Syrinex.Install;
using System.Diagnostics;

namespace Syrinex.Install.Gui
{
    public class SilentInstaller
    {
        /// <summary>
        /// config holds the release configuration whose tiers, components and products are changed
        /// in place by detection and selection; data tracks the installed and selected sets.
        /// </summary>
        private Configuration config;
        private InstallData data;
        private InstallEngine engine;
		private bool silenceOutput;

		#region Constructors

		public SilentInstaller(string installConfig, string VSIConfig, bool silenceOutput, InstallEngine installEngine)
        {
            this.silenceOutput = silenceOutput;
            
            // Load config file
            config = Configuration.LoadConfiguration(VSIConfig);

            data = new InstallData();
			engine = installEngine;
			
			// Set engine config because the DetectInstalledComponents routine is called from within LoadConfigFile
            engine.CurrentConfig = config;

            if (!LoadConfigFile(installConfig))
            {
                return;
            }

            if (data.SelectedComponents.Count > 0)
            {
                Install();
            }
            else
            {
                InstallLogger.Log("ERROR: All components are already installed or invalid", TraceEventType.Error);
                InstallLogger.Log("=================================", TraceEventType.Error);
            }
        }

		#endregion

		#region Load inputs

		// Loads in the installer config file provided via the command argument -f
		// Returns true if the file was successfully loaded and parsed
		private bool LoadConfigFile(string cfgFilePath)
        {
			FileStream stream = null;
			
            try
            {
                // Any open failure, including lack of write access for ReadWrite, is reported with
                // the same not-found message.
                stream = File.Open(cfgFilePath, FileMode.Open, FileAccess.ReadWrite);
            }
            catch (Exception e)
            {
				if(!silenceOutput)MessageBox.Show("ERROR: File " + cfgFilePath + " not found.", "Vision Installer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            InstallConfigFile inConfigFile = null;
            XmlSerializer inSerializer = new XmlSerializer(typeof(InstallConfigFile));

            if (stream.CanRead)
			{
                inConfigFile = (InstallConfigFile)inSerializer.Deserialize(stream);
            }

			// Detects installed components and sets them in data
			DetectInstalledComponents();

			// Detection has to come first: SelectComponents skips anything already in
			// InstalledComponents, and the Select methods set NotInstalled on whatever they
			// select, replacing the detected status.
			SelectComponents(inConfigFile);
            SelectTiers(inConfigFile);
            SelectProducts(inConfigFile);
            if (!LoadCredentials(inConfigFile))
            {
                if(!silenceOutput)MessageBox.Show("ERROR: Failed to validate login credentials in " + cfgFilePath + ".", "Vision Installer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				stream.Close();
				return false;
            }

            // The parameters copied here include the WindowsPassword value that LoadCredentials
            // decrypted in place.
            config.ReleaseDefinition.ConfigParameters = inConfigFile.configParameters;

			stream.Close();
            return true;
        }

        /// <summary>
        /// Each listed component is matched by name in the first tier that contains it; names found
        /// in no tier, and components already installed, stay out of SelectedComponents, which can
        /// leave it empty.
        /// </summary>
        private void SelectComponents(InstallConfigFile cfgFile)
        {
            InstallComponent component = null;

            // Check the selected components and set them in the Config
            foreach (InstallComponent comp in cfgFile.selectedComponents)
            {
                // Check if component is already installed
                if (data.InstalledComponents.IsSelected(comp))
                {
                    InstallLogger.Log(string.Format("Component '{0}' already installed, moving to next component listed",
                        comp.Name), TraceEventType.Information);
                    continue;
                }

                // Find the component in Config
                foreach (InstallTier tier in config.InstallConfig.Tiers)
                {
                    component = tier.FindComponent(comp.Name);
                    if (component != null)
                    {
                        component.Install = true;
                        component.Status = InstallStatus.NotInstalled;
                        data.SelectedComponents.SetSelected(component);
                        break;
                    }
                }

                component = null;
            }
        }

        /// <summary>
        /// Tiers, like products below, are matched by name; each match is marked NotInstalled and
        /// selected, and unmatched names are ignored.
        /// </summary>
        private void SelectTiers(InstallConfigFile cfgFile)
        {
            foreach (InstallTier inTier in cfgFile.selectedTiers)
            {
                foreach (InstallTier tier in config.InstallConfig.Tiers)
                {
                    if (tier.Name == inTier.Name)
                    {
                        tier.Status = InstallStatus.NotInstalled;
                        data.SelectedTiers.SetSelected(tier);
                        break;
                    }
                }
            }
        }

        private void SelectProducts(InstallConfigFile cfgFile)
        {
            foreach (InstallProduct inProduct in cfgFile.selectedProducts)
            {
                foreach (InstallProduct product in config.InstallConfig.Products)
                {
                    if (inProduct.Name == product.Name)
                    {
                        product.Status = InstallStatus.NotInstalled;
                        data.SelectedProducts.SetSelected(product);
                        break;
                    }
                }
            }
        }

		// We must decrypt the username/password in the config file
		private bool LoadCredentials(InstallConfigFile cfgFile)
		{
			// Two-stage decryption: the fixed key decrypts the file's encryptedKey, and that
			// result, with NUL characters removed, becomes the key for the password.
			SymmetricEncryption decrypter = new SymmetricEncryption(SymmetricEncryption.Provider.TripleDES);

			string key = "ENCRYPTION_KEY_PLACEHOLDER";

			// Get the hash that was encrypted
			decrypter.Key = key;
			decrypter.Key = decrypter.Decrypt(cfgFile.encryptedKey).Replace(Convert.ToChar("\0").ToString(), String.Empty);

			string username = "";
			string password = "";

			// Decrypt the windows username/password
			foreach (ConfigParameter param in cfgFile.configParameters)
			{
				// Only the password is decrypted; the username is used as stored. The loop stops
				// at WindowsPassword, so parameters after it are not examined.
				if (param.Name == "WindowsUsername")
				{
					username = param.Value;
				}

				if (param.Name == "WindowsPassword")
				{
					// The decrypted text replaces the encrypted value inside the parameter itself.
					param.Value = decrypter.Decrypt(param.Value);

					// Needed because there is some weird trailing char being added to the end of the passwords
					param.Value = param.Value.Replace(Convert.ToChar("\0").ToString(), String.Empty);
					password = param.Value;
					break;
				}
			}

			// A false result from Utility.ValidateCredentials makes LoadConfigFile abort before
			// anything is installed.
			if (!Utility.ValidateCredentials(username, password))
			{
				InstallLogger.Log("Windows credentials in config file failed to validate", TraceEventType.Error);
				return false;
			}
			return true;
		}

		#endregion

        #region Component installed version detection

        /// <summary>
        /// Detects currently installed components
        /// </summary>
        private void DetectInstalledComponents()
        {
			// The static engine detection runs against config first, then recovery data from an
			// earlier run is applied over it before statuses are computed.
			InstallEngine.DetectInstalledComponents(config);
			LoadInstallationRecovery();

            // Update the install status of each component
            foreach (InstallTier tier in config.InstallConfig.Tiers)
            {
                foreach (InstallComponent component in tier.Components)
                {
                    // Passing false leaves Data components without an install package at Unknown
                    // unless recovery set their status.
                    GetComponentInstallStatus(component, false);
                    if (component.Status == InstallStatus.Current || component.Status == InstallStatus.AlreadyUpgraded)
                    {
                        // A component counts as installed when Current or AlreadyUpgraded; its
                        // products and tier then join the installed sets, and AlreadyUpgraded is
                        // carried over to them.
                        if (!data.InstalledComponents.IsSelected(component))
                        {
                            data.InstalledComponents.SetSelected(component);
                            foreach (string prod in component.Component.Products)
                            {
                                InstallProduct product = config.InstallConfig.FindProduct(prod);
                                data.InstalledProducts.SetSelected(product);

                                if (component.Status == InstallStatus.AlreadyUpgraded)
                                {
                                    product.Status = InstallStatus.AlreadyUpgraded;
                                }
                            }

                            // Make sure we snag the tier too!
                            data.InstalledTiers.SetSelected(tier);
                            if (component.Status == InstallStatus.AlreadyUpgraded)
                            {
                                tier.Status = InstallStatus.AlreadyUpgraded;
                            }
                        }
                    }
                }
            }

            // Update the install status of each product
            UpdateProductInstallStatus();
        }

        /// <summary>
        /// Reads RecoveryData from the app-data path and copies Status and MsiProduct, plus
        /// Upgrades for AlreadyUpgraded, onto components matched by tier name and component name.
        /// Any exception is swallowed: the result is null if loading failed, or the data loaded so
        /// far if a later step threw.
        /// </summary>
        public RecoveryData LoadInstallationRecovery()
        {
            RecoveryData data = null;

            try
            {
                data = RecoveryData.Load(config.AppDataPath);

                foreach (RecoveryComponent recovery in data.Components)
                {
                    InstallTier tier = config.InstallConfig.FindTier(recovery.TierName);
                    if (tier != null)
                    {
                        InstallComponent component = tier.FindComponent(recovery.InstallComponent.Name);
                        if (component != null)
                        {
                            component.Status = recovery.Status;
                            component.MsiProduct = recovery.MsiProduct;
                            if (recovery.Status == InstallStatus.AlreadyUpgraded)
                            {
                                component.Component.Upgrades = recovery.Upgrades;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return data;
        }

        /// <summary>
        /// Gets the install status of the given component
        /// </summary>
        public InstallStatus GetComponentInstallStatus(InstallComponent component, bool getDataStatus)
        {
            // A status already set by recovery or an earlier call is returned unchanged, so only
            // Unknown components are evaluated.
            if (component.Status != InstallStatus.Unknown)
            {
                return component.Status;
            }

            if (component.Component.HasInstallPackage)
            {
                // MsiProduct will only ever be null when Status is Unknown because the detection routine sets it
                if (component.MsiProduct == null)
                {
                    component.Status = InstallStatus.NotInstalled;
                }
                else
                {
                    Version componentVersion = null;
                    if (!string.IsNullOrEmpty(component.Component.InstallPackage.Version))
                    {
                        componentVersion = new Version(component.Component.InstallPackage.Version);
                    }
                    // Example: package version 2.1 against installed 2.0 compares greater and
                    // gives AlreadyUpgraded; installed 2.1 gives Current. With no package version,
                    // the effective release version of the component's products is compared
                    // instead.
                    Version installedVersion = new Version(component.MsiProduct.VersionString);

                    if (!string.IsNullOrEmpty(component.Component.InstallPackage.Version) &&
                        componentVersion.CompareTo(installedVersion) > 0)
                    {
                        component.Status = InstallStatus.AlreadyUpgraded;
                    }
                    else if (string.IsNullOrEmpty(component.Component.InstallPackage.Version) &&
                        config.InstallConfig.GetEffectiveReleaseVersion(component.Component.Products).CompareTo(component.MsiProduct.VersionString) > 0)
                    {
                        component.Status = InstallStatus.AlreadyUpgraded;
                    }
                    else
                    {
                        component.Status = InstallStatus.Current;
                    }
                }
            }
            else if (component.Component.Type == ComponentTypes.Data)
            {
                // Database status is read only when getDataStatus is true, from the engine's
                // DataController cache; a missing entry means NotInstalled, and a cached version
                // below the component's Version means AlreadyUpgraded.
                if (getDataStatus)
                {
                    DBVersionInfo version = engine.DataController.GetDatabaseVersionFromCache(component.Name);
                    if (version == null)
                    {
                        // DB version not found
                        component.Status = InstallStatus.NotInstalled;
                    }
                    else
                    {
                        if (version.CompareTo((component.Component.Properties as DataComponentProperties).Version) < 0)
                        {
                            component.Status = InstallStatus.AlreadyUpgraded;
                        }
                        else
                        {
                            component.Status = InstallStatus.Current;
                        }
                    }
                }
            }
            else
            {
                // Components with neither an install package nor the Data type are treated as
                // NotInstalled.
                component.Status = InstallStatus.NotInstalled;
            }

            return component.Status;
        }

        /// <summary>
        /// Iterates through products and select/unselect accordingly
        /// </summary>
        public void UpdateProductInstallStatus()
        {
            foreach (InstallProduct product in config.InstallConfig.Products)
            {
                // An AlreadyUpgraded product is kept as is; every other product is re-evaluated
                // starting from Unknown.
                if (product.Status == InstallStatus.AlreadyUpgraded)
                {
                    continue;
                }

                product.Status = InstallStatus.Unknown;

                // Check if the selected product type is even installed
                if (!data.InstalledProducts.IsSelected(product))
                {
                    product.Status = InstallStatus.NotInstalled;
                    continue;
                }

                // Find all components that have this product type and check if they are installed
                // If not, flag product type as not installed
                int count = 0;
                foreach (InstallTier tier in config.InstallConfig.Tiers)
                {
                    foreach (InstallComponent component in tier.Components)
                    {
                        if (component.Component.IsProductType(product.Type))
                        {
                            if (!data.InstalledComponents.IsSelected(component))
                            {
                                product.Status = InstallStatus.NotInstalled;
                                break;
                            }
                            count++;
                        }
                    }

                    // Break out of outer loop if we have falsely set a product to not installed
                    if (product.Status != InstallStatus.Unknown)
                    {
                        // The inner break only leaves one tier's loop; this check ends the search
                        // over the remaining tiers.
                        break;
                    }
                }

                // We know the product type is installed if we reach here as long as the count is greater than 0
                if (product.Status == InstallStatus.Unknown && count != 0)
                {
                    product.Status = InstallStatus.Current;
                }
            }
        }

        #endregion

		#region Installation

		private void Install()
		{
			// Recovery is saved before any component runs, so a later LoadInstallationRecovery can
			// restore statuses for this selection.
			SaveInstallationRecovery();
			InstallComponents();
		}

        protected virtual void InstallComponents()
        {
            // Components run one at a time in SelectedComponents order; the InstallResults from
            // each is not used here.
            foreach (InstallComponent component in data.SelectedComponents)
            {
                InstallLogger.Log(string.Format(
                    "Beginning installation of component '{0}'", component.Name),
                    TraceEventType.Information);

				InstallComponent(component);
            }
        }

        protected virtual InstallResults InstallComponent(InstallComponent component)
        {
            // Both the component and its tier are flagged for installation before the engine runs.
            component.Install = true;
            component.Tier.Install = true;
            return engine.RunInstallEngine(component);
        }


		public void SaveInstallationRecovery()
		{
			try
			{
				RecoveryData data = new RecoveryData();
				// The local data shadows the field, so this.data is needed to reach the selection.
				// A failure here is only logged, and installation still proceeds.
				data.AddComponents(this.data.SelectedComponents);
				data.Save(config.AppDataPath);
			}
			catch (Exception)
			{
				InstallLogger.Log("Error saving installation recovery", TraceEventType.Error);
			}
		}

		/// <summary>
		/// Installation result
		/// </summary>
		public class InstallationProgress
		{
			public InstallComponent component;
			public InstallProgress Status;
			public InstallResults Result;
		}
		#endregion
	}
}
