/*
 * Loads the branch configuration for the current user and branch, keeping a copy in a per-user
 * folder and refreshing it from the server through the engine adapter when the adapter reports an
 * update. PopulateConfigurations is the entry point: it sets the user's configuration directory,
 * gets the configuration from cache or server, and pushes its values into static capture, item and
 * transaction settings. A fresh download is saved as XML and any zip content in it is unpacked
 * into the same directory. Zip extraction writes only entries whose full path falls under one of
 * the manager's directive target folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Syrinex.EvvaDex.Extensions;
using Syrinex.Direct.Client;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Utility;
using Syrinex.Imaging;
using BranchConfiguration = Syrinex.Direct.DepositGateway.Configuration.BranchConfiguration;
using CustomField = Syrinex.Direct.DepositGateway.Configuration.CustomField;
using Syrinex.Gui;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// Caches the Server's BranchConfiguration, it's files and any applicable updates to the Server's BranchConfiguration and all files
    /// for the configured User/Branch.
    /// </summary>
    public class BranchConfigurationRepository
    {
        /// <summary>
        /// Set by PopulateConfigurations to the per-user folder; every read passes through
        /// ThrowIfNotValidFolderPath.
        /// </summary>
        public string ConfigurationDirectory
        {
            get
            {
                return _configurationDirectory.ThrowIfNotValidFolderPath();
            }
            set { _configurationDirectory = value; }
        }

        private string _configurationDirectory = string.Empty;
        private const string DirectConfigXmlFileName = "DirectConfiguration.xml";
        private const string GuiConfigXmlFileName = "GuiConfiguration.xml";
        private const string ClientConfigXmlFileName = "ClientConfiguration.xml";
        private const string SequenceConfigXmlFileName = "SequenceConfig.xml";
        private const string BranchProfileXmlFileName = "BranchProfile.xml";
        private const string ReportsDirectoryName = "Reports";
        private IEngineAdapter _adapter;
        private BranchConfiguration _branchConfig;

        /// <summary>
        /// Becomes true only when GetBranchConfig downloads a new configuration; nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool _updatedFromServer;

        public bool UpdatedFromServer
        {
            get { return _updatedFromServer; }
            set { _updatedFromServer = value; }
        }

        public IEngineAdapter Adapter
        {
            get { return _adapter; }
            set { _adapter = value; }
        }

        public CaptureRunControlConfiguration CaptureRunControlConfiguration { get; set; }
        public BranchClientInstallSettings InstalledSettings { get; set; }

        public BranchConfiguration BranchConfig
        {
            get { return _branchConfig; }
            set { _branchConfig = value; }
        }

        /// <summary>
        /// Reads the installer's settings file from the common application data folder, throwing if
        /// the file is absent.
        /// </summary>
        public static BranchClientInstallSettings ReadInstallSettings()
        {
            var installSettingsFile = Path.Combine(ClientDirectories.Default.CommonApplicationDataLong,
                "BranchSettings.xml").ThrowIfNotValidFilePath();
            if (!File.Exists(installSettingsFile))
                throw new ApplicationException("Cannot find installation file.  This file must exist for Client to operate.");
            return XmlFactory.FromFile<BranchClientInstallSettings>(installSettingsFile);
        }

        public BranchConfigurationRepository(IEngineAdapter apd, BranchClientInstallSettings installSettings)
        {
            Adapter = apd;
            InstalledSettings = installSettings;
        }

        /// <summary>
        /// Any failure while asking the adapter is logged as a warning and treated as "update
        /// needed", so GetBranchConfig still tries a download.
        /// </summary>
        private bool UpdateRequired(DateTime lastUpdate)
        {
            try
            {
                return Adapter.UpdateRequired(lastUpdate);
            }
            catch (Exception ex)
            {
                Auditor.LogEvent(ex.ToString(), System.Diagnostics.EventLogEntryType.Warning);
                return true;
            }
        }

        /// <summary>
        /// Starts from the cached profile and replaces it with the server copy only when an update
        /// is required; any failure after the cache load is logged and the cached value, possibly
        /// null, is returned.
        /// </summary>
        private BranchConfiguration GetBranchConfig()
        {
            var bCfg = LoadCachedBranchConfig(Path.Combine(ConfigurationDirectory, BranchProfileXmlFileName));
            try
            {
                // With no cache, DateTime.MinValue is sent, so the server is asked to compare
                // against the earliest possible time.
                if (UpdateRequired(bCfg != null ? bCfg.LastUpdated : DateTime.MinValue))
                {
                    System.Diagnostics.Trace.WriteLine("An update was found, Contacting Server...");
                    bCfg = Adapter.GetBranchConfiguration();
                    UpdatedFromServer = true;
                    // FileMode.Create truncates an existing profile, so the cache always holds
                    // exactly the last downloaded configuration.
                    using (
                        Stream fileStream = File.Open(Path.Combine(ConfigurationDirectory, BranchProfileXmlFileName),
                                                      FileMode.Create, FileAccess.Write))
                    using (var xmlStream = new XmlTextWriter(fileStream, System.Text.Encoding.UTF8) { Formatting = System.Xml.Formatting.Indented })
                    {
                        var serializer = new XmlSerializer(typeof(BranchConfiguration));
                        serializer.Serialize(xmlStream, bCfg);
                        System.Diagnostics.Trace.WriteLine("Saved configuration to " + Path.Combine(ConfigurationDirectory, BranchProfileXmlFileName));
                    }
                    // Zip handling happens only when the settings list at least one directive;
                    // each directive is redirected to the user's configuration directory before
                    // use.
                    var settings = bCfg.BranchProfile.BranchClientSettings;
                    if (settings.ZipFileDirectives.Count > 0)
                    {
                        var zm = new ZipFileManager();
                        foreach (ZipDirective zd in settings.ZipFileDirectives)
                        {
                            zd.CopyToDirectory = ConfigurationDirectory;
                            zm.Directives.Add(zd);
                        }
                        // Unpacks the zip bytes carried inside the client settings first, then the
                        // separately downloaded configuration zip with the same directives.
                        zm.Extract(settings.ZipFileBytes);

                        try
                        {
                            System.Diagnostics.Trace.WriteLine("Contacting Server for Zip...");
                            byte[] configZip = Adapter.GetConfigurationZip();                            
                            // The Reports folder is removed before the downloaded zip is
                            // extracted, so report files missing from the new zip do not remain.
                            new DirectoryInfo(Path.Combine(ConfigurationDirectory, ReportsDirectoryName)).TryDelete();
                            zm.Extract(configZip);
                        }
                        catch (Exception ex)
                        {
                            // A failed zip download is only logged; the profile has already been
                            // saved and is still returned.
                            Auditor.LogEvent("Unable to download Client.zip: " + ex.Message);
                        }
                    }
                    System.Diagnostics.Trace.WriteLine("Update Downloaded.");
                }
            }
            catch (Exception e)
            {
                Auditor.LogEvent("Could not retreive new config: " + e.Message);
            }
            return bCfg;
        }

        /// <summary>
        /// Needs InstalledSettings and an Adapter whose Username is available, since the
        /// configuration folder is ConfigurationPath\USER\Username and is created if missing.
        /// </summary>
        public void PopulateConfigurations()
        {
            ThrowHelper.ThrowIfNull(InstalledSettings, "InstallSettings");
          
            ConfigurationDirectory = Path.Combine(InstalledSettings.ConfigurationPath, "USER", Adapter.Username);
            if (!Directory.Exists(ConfigurationDirectory))
            {
                Directory.CreateDirectory(ConfigurationDirectory);
            }
           
            BranchConfig = GetBranchConfig();
            // Throws when neither a readable cache nor a server download produced a configuration.
            ThrowHelper.ThrowIfNull(BranchConfig, "BranchConfig");
           
            var customfields = new List<CustomField>();

            // An empty custom field list is passed, so the run control configuration is built only
            // from the capture field group and client settings.
            CaptureRunControlConfiguration = ConfigurationConverter.ToRunControlConfiguration(
                BranchConfig.DisplayConfiguration.DisplayConfig.CaptureFieldGroup, customfields,
                BranchConfig.BranchProfile.BranchClientSettings);

            // The CaptureRun defaults are static and only filled when empty, so values already set
            // are kept.
            if (string.IsNullOrEmpty(CaptureRun.DefaultInstitutionName))
                CaptureRun.DefaultInstitutionName = BranchConfig.Institution.Name;
            if (string.IsNullOrEmpty(CaptureRun.DefaultBranchGroupName))
                CaptureRun.DefaultBranchGroupName = BranchConfig.DefaultBranchGroupName;
            if (string.IsNullOrEmpty(CaptureRun.DefaultBranchName))
                CaptureRun.DefaultBranchName = BranchConfig.DefaultBranchName;
            // When credits are not configured to come first, the transaction delimiter is switched
            // to debit.
            if (!BranchConfig.DirectConfig.CreditsFirst)
                TransactionLogic.TransactionDelimiter = AmountType.Debit;
            
            // For CMC7 endorsement the template collection is replaced with a new one holding at
            // most the configured endorsement template.
            if (BranchConfig.DeviceConfiguration.BOFDEndorsement == BOFDEndorsementType.CMC7)
            {
                VirtualItem.AvailableTemplates = new ImageTemplateCollection();
                if (BranchConfig.DeviceConfiguration.DeviceConfig.BOFDEndorsementTemplate != null)
                {
                    if (!VirtualItem.AvailableTemplates.Contains(BranchConfig.DeviceConfiguration.DeviceConfig.BOFDEndorsementTemplate))
                    {
                        VirtualItem.AvailableTemplates.Add(BranchConfig.DeviceConfiguration.DeviceConfig.BOFDEndorsementTemplate);
                    }
                }
                else
                {
                    Auditor.LogEvent("The supplied BOFD template name BOFDImageTemplate is not present in the template collection.");
                }
            }


            // The zero-amount error's presence in the configured error codes decides whether
            // amount reject is enabled, and its IsCritical flag is copied from the configuration.
            if (BranchConfig.DirectConfig.CaptureErrorCodes[CaptureError.ZeroAmount.Name] != null)
            {
                PhysicalItem.AmountRejectEnabled = true;
                PhysicalItem.AmountRejectOnFailedOnly = BranchConfig.DeviceConfiguration.AmountRejectFailedItemsOnly;
                //let the config govern
                CaptureError.ZeroAmount.IsCritical =
                    BranchConfig.DirectConfig.CaptureErrorCodes[CaptureError.ZeroAmount.Name].IsCritical;
            }
            else
            {
                PhysicalItem.AmountRejectEnabled = false;
            }

            // Aligns each error's reject key name with the capture key's exact spelling; for
            // example, a RejectKeyName of "reject" matched to a key named "Reject" is rewritten to
            // "Reject".
            foreach (CaptureError e in BranchConfig.DirectConfig.CaptureErrorCodes)
            {
                if (e == null || string.IsNullOrEmpty(e.RejectKeyName) || BranchConfig.DirectConfig.CaptureKeys == null) continue;
                var captureKey = BranchConfig.DirectConfig.CaptureKeys[e.RejectKeyName];
                if (captureKey == null) continue;
                if (string.Compare(captureKey.Name, e.RejectKeyName, false) != 0 &&
                    string.Compare(captureKey.Name, e.RejectKeyName, true) == 0)
                    e.RejectKeyName = captureKey.Name; //reset to corect case
            }
        }

        /// <summary>
        /// Returns null when the file is missing or cannot be deserialized, logging the error in
        /// the second case.
        /// </summary>
        private BranchConfiguration LoadCachedBranchConfig(string path)
        {
            if (!File.Exists(path))
                return null;
            try
            {
                return XmlFactory.FromFile<BranchConfiguration>(path);
            }
            catch (Exception ex)
            {
                Auditor.LogError(ex);
            }
            return null;
        }

    }

    public static class ZipExtensions
    {
        /// <summary>
        /// Returns 0 for null or empty input; otherwise returns the number of entries produced by
        /// Unzip, written or skipped.
        /// </summary>
        public static int Extract(this ZipFileManager zm, byte[] zipBytes)
        {
            if (zipBytes != null && zipBytes.Length > 0)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Extracting {0} bytes...", zipBytes.Length));
                var fileBytes = zm.Unzip(zipBytes);

                foreach (string fileName in fileBytes.Keys)
                {
                    // An entry whose full path lies outside every directive's target folder is
                    // logged and not written.
                    if (!IsWithinCopyToDirectory(zm, fileName))
                    {
                        Auditor.LogEvent("Skipped zip entry outside of its target directory: " + fileName);
                        continue;
                    }
                    ZipFileManager.Save(fileName, (byte[])fileBytes[fileName]);
                    System.Diagnostics.Trace.WriteLine("Unzipped " + fileName, "Debug");
                }
                return fileBytes.Count;
            }
            return 0;
        }

        /// <summary>
        /// Resolves the entry to a full path, so ".." parts are collapsed, and compares it
        /// case-insensitively with each non-empty CopyToDirectory. A separator is appended to each
        /// root, so for root C:\Cfg\bob an entry under C:\Cfg\bobby does not match.
        /// </summary>
        private static bool IsWithinCopyToDirectory(ZipFileManager zm, string fileName)
        {
            var fullPath = Path.GetFullPath(fileName);
            foreach (ZipDirective directive in zm.Directives)
            {
                if (string.IsNullOrEmpty(directive.CopyToDirectory)) continue;
                var root = Path.GetFullPath(directive.CopyToDirectory)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }
    }
}
