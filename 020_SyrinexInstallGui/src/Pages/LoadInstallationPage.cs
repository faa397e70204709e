/*
 * Lets the user pick an XML installation configuration file and applies its saved selections to
 * the controller as soon as the page is shown. LoadPage runs the whole load, then jumps to
 * WelcomePage after a cancel or any reported failure, or calls MoveNext on success. LoadFile
 * deserializes the file and refreshes installed-component detection. It then matches the file's
 * components, tiers and products by name against the controller's install configuration, decrypts
 * and checks the stored Windows credentials, and finally hands the file's config parameters to the
 * release definition. The page has no controls of its own; all state it changes lives on the
 * controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using Syrinex.Gui.Wizard;
using Syrinex.EvvaDex.Encryption;

namespace Syrinex.Install.Gui.Pages
{
	public class LoadInstallationPage : Syrinex.Install.Gui.Pages.BasePage
	{
		private IContainer components;

		protected override string ResourceName
		{
			get
			{
				return BasePageNames.LoadInstallationPage;
			}
		}

		public LoadInstallationPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public LoadInstallationPage(InstallUIController controller) : base(controller)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public override void LoadPage()
		{
			base.LoadPage();

			// Skip this page if file not loaded
			if (!LoadFile())
			{
				// Reached after a cancelled dialog, a file that fails to deserialize, or
				// credentials that fail validation.
				Controller.MoveTo("WelcomePage");
			}
			else
			{
				Controller.MoveNext();
			}
		}

		private bool LoadFile()
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			InitFileDialog(fileDialog);
			fileDialog.Multiselect = false;

			// Cancel returns false before any file is opened.
			if (!RunFileDialog(fileDialog)) return false;
			// File.Open sits outside the try block, so a failure to open the file propagates out
			// of LoadPage instead of showing the load error box.
			FileStream configFileStream = File.Open(fileDialog.FileName, FileMode.Open, FileAccess.Read);
			InstallConfigFile cfgFile = null;
									
			// Deserialize install configuration
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(InstallConfigFile));
				cfgFile = (InstallConfigFile)serializer.Deserialize(configFileStream);
			}
			catch (Exception)
			{
				// Any deserialization exception is caught here. That includes well-formed XML
				// whose shape does not match InstallConfigFile. The stream is closed before
				// returning.
				MessageBox.Show(string.Format("{0} is not a valid configuration file", fileDialog.FileName), "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				configFileStream.Close();
				return false;
			}

			// Detection must come before SelectComponents, which reads InstalledComponents to
			// choose between Installed and marked-for-install.
			Controller.DetectInstalledComponents();
			if (!SelectComponents(cfgFile))
			{
				configFileStream.Close();
				return false;
			}

			// Tiers and products are applied only after components succeed, and neither step can
			// report failure.
			SelectTiers(cfgFile);
			SelectProducts(cfgFile);
			
			if (!LoadCredentials(cfgFile))
			{
				configFileStream.Close();
				return false;
			}

			Controller.Config.ReleaseDefinition.ConfigParameters = cfgFile.configParameters;

			configFileStream.Close();

			// Enable Next button
			Controller.Navigation.SetButtonVisible(NavigationButtons.Next, true);

			return true; 
		}

		private void InitFileDialog(FileDialog fileDialog)
		{
			fileDialog.Title = "Select a VSI Configuration File";
			fileDialog.CheckPathExists = true;
			fileDialog.AddExtension = true;
			fileDialog.RestoreDirectory = true;
			fileDialog.Filter = "XML files|*.xml";
			fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
		}

		/// <summary>
		/// Only Cancel counts as a refusal; every other dialog result is treated as a chosen file.
		/// </summary>
		private bool RunFileDialog(FileDialog fileDialog)
		{
			if (fileDialog.ShowDialog() == DialogResult.Cancel) return false;
			return true;
		}

		private void LoadConfigFile(string cfgFilePath)
		{
			FileStream configFileStream = File.Open(cfgFilePath, FileMode.Open, FileAccess.Read);
			
			// Deserialize install configuration
			XmlSerializer serializer = new XmlSerializer(typeof(InstallConfigFile));
			InstallConfigFile cfgFile  = (InstallConfigFile)serializer.Deserialize(configFileStream);

			Controller.DetectInstalledComponents();
			if (!SelectComponents(cfgFile))
			{
				configFileStream.Close();
				return;
			}

			SelectTiers(cfgFile);
			SelectProducts(cfgFile);
			
			if (!LoadCredentials(cfgFile))
			{
				configFileStream.Close();
				return; 
			}

			Controller.Config.ReleaseDefinition.ConfigParameters = cfgFile.configParameters;

			configFileStream.Close();

			// Enable Next button
			Controller.Navigation.SetButtonVisible(NavigationButtons.Next, true);
		}

		/// <summary>
		/// For each component named in the file, the first tier whose FindComponent matches that
		/// name wins. If the component is already installed, it gets Install false and Status
		/// Installed; otherwise it gets Install true and Status Unknown. Either way it is added to
		/// SelectedComponents. Names that match no tier are passed over. The method returns true in
		/// every case.
		/// </summary>
		private bool SelectComponents(InstallConfigFile cfgFile)
		{
			InstallComponent cmp = null;

			foreach(InstallComponent cfgCmp in cfgFile.selectedComponents)
			{
				foreach(InstallTier tier in Controller.Config.InstallConfig.Tiers)
				{
					cmp = tier.FindComponent(cfgCmp.Name);
					if (cmp != null)
					{
						// Found it
						if (Controller.Data.InstalledComponents.IsSelected(cfgCmp))
						{
							// It's installed
							cmp.Install = false;
							cmp.Status = InstallStatus.Installed;
							Controller.Data.SelectedComponents.SetSelected(cmp);
							break;
						}
						else
						{
							// It's not installed - mark it for Install
							cmp.Install = true;
							cmp.Status = InstallStatus.Unknown;
							Controller.Data.SelectedComponents.SetSelected(cmp);
							break;
						}

					}
				}
				cmp = null;
			}
			return true;
		}

		/// <summary>
		/// File tiers are matched to configured tiers by exact name. The first match is reset to
		/// Unknown and selected, and file tiers with no match are ignored.
		/// </summary>
		private void SelectTiers(InstallConfigFile cfgFile)
		{
			foreach(InstallTier cfgTier in cfgFile.selectedTiers)
			{
				foreach(InstallTier tier in Controller.Config.InstallConfig.Tiers)
				{
					if (tier.Name == cfgTier.Name)
					{
						tier.Status = InstallStatus.Unknown;
						Controller.Data.SelectedTiers.SetSelected(tier);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Works the same way as SelectTiers, but over the configured products.
		/// </summary>
		private void SelectProducts(InstallConfigFile cfgFile)
		{
			foreach(InstallProduct cfgProduct in cfgFile.selectedProducts)
			{
				foreach(InstallProduct product in Controller.Config.InstallConfig.Products)
				{
					if (cfgProduct.Name == product.Name)
					{
						product.Status = InstallStatus.Unknown;
						Controller.Data.SelectedProducts.SetSelected(product);
						break;
					}
				}
			}
		}

		/// <summary>
		/// The file's encryptedKey is decrypted first and becomes the key for the password
		/// parameter. NUL characters are removed from the result of each decryption.
		/// </summary>
		private bool LoadCredentials(InstallConfigFile cfgFile)
		{
			// Create Symmetric Encryption object
			SymmetricEncryption enc = new SymmetricEncryption(SymmetricEncryption.Provider.Rijndael);
			enc.Key = "<encryption-key>";
			enc.Key = enc.Decrypt(cfgFile.encryptedKey).Replace("\0", string.Empty);

			string username = "";
			string password = ""; // Used for validation

			foreach (ConfigParameter parm in cfgFile.configParameters)
			{
				if (parm.Name == "WindowsUsername")
				{
					username = parm.Value;
				}

				if (parm.Name == "WindowsPassword")
				{
					// The parameter is overwritten in place, so the decrypted password is what
					// later reaches ConfigParameters.
					parm.Value = enc.Decrypt(parm.Value).Replace("\0", string.Empty);
					password = parm.Value;
					// The loop stops at the first WindowsPassword. A WindowsUsername listed after
					// it is never read, so username stays empty.
					break;
				}
			}

			// Validate password
			if (!Utility.ValidateCredentials(username, password))
			{
				// A parameter missing from the file leaves an empty string for it in the call to
				// validation.
				MessageBox.Show(string.Format("Windows credentials in config file failed to validate."),
					"Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

				return false;
			}

			return true;

		}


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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// LoadInstallationPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "LoadInstallationPage";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		/// <summary>
		/// ResourceName does not read this value; it returns BasePageNames.LoadInstallationPage
		/// instead.
		/// </summary>
		protected static class ResourceSettings
		{
			public const string ControlName = "LoadInstallationPage";

		}
	}
}
