/*
 * Holds the folder and file paths a branch proxy uses for configuration, reports and resources,
 * and validates each path as it is assigned. FromRoot builds the defaults under a Config folder.
 * The With methods derive variants for a profile, a branch configuration or an institution by
 * cloning first, so the instance they are called on is left unchanged. CreateReader hands the
 * resulting paths to a config file reader.
 */
using System;
using System.Diagnostics;
using System.IO;

using Syrinex.EvvaDex.Extensions;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.DepositGateway.Services.BranchProxy
{
    [DebuggerDisplay(" ConfigDirectory={ConfigDirectory} BranchClientReportsDirectory={BranchClientReportsDirectory} EngineReportsDirectory={EngineReportsDirectory} " +
                     "ReportDirectory={ReportDirectory} InstitutionDirectory={InstitutionDirectory}, ResourceDirectory = {ResourceDirectory}")]
    public class BranchProxyConfigurationPaths : ICloneable
    {
        string _branchClientReportsDirectory;
        string _engineReportsDirectory;
        string _configDirectory;
        string _reportDirectory;
        string _institutionDirectory;
        string _resourceDirectory;
        string _sortPatternZip;
        
        /// <summary>
        /// Every setter passes the value through a validation extension, so a bad path throws at
        /// assignment rather than later on use.
        /// </summary>
        public string BranchClientReportsDirectory 
        {
            get { return _branchClientReportsDirectory; }
            set { _branchClientReportsDirectory = value.ThrowIfNotValidFolderPath(); }
        }

        public string EngineReportsDirectory 
        {
            get { return _engineReportsDirectory; }
            set { _engineReportsDirectory = value.ThrowIfNotValidFolderPath(); }
        }

        public string ConfigDirectory 
        {
            get { return _configDirectory; }
            set { _configDirectory = value.ThrowIfNotValidFolderPath(); }
        }

        public string ReportDirectory 
        {
            get { return _reportDirectory; }
            set { _reportDirectory = value.ThrowIfNotValidFolderPath(); }
        }

        public string InstitutionDirectory 
        {
            get { return _institutionDirectory; }
            set { _institutionDirectory = value.ThrowIfNotValidFolderPath(); }
        }

        public string ResourceDirectory 
        {
            get { return _resourceDirectory; }
            set { _resourceDirectory = value.ThrowIfNotValidFolderPath(); }
        }

        /// <summary>
        /// Validated as a file path, not a folder. FromRoot leaves it unset; only
        /// WithBranchConfiguration fills it.
        /// </summary>
        public string SortPatternZip 
        {
            get { return _sortPatternZip; }
            set { _sortPatternZip = value.ThrowIfNotValidFilePath(); }
        }


        /// <summary>
        /// ConfigDirectory is validated before the other paths are built from it. For example, root
        /// R gives R/Config/Reports/BranchReports/Client for the client reports.
        /// </summary>
        public static BranchProxyConfigurationPaths FromRoot(String root)
        {
            string configDir = root.PathCombine("Config").ThrowIfNotValidFolderPath();

            return new BranchProxyConfigurationPaths
            {
                ConfigDirectory = configDir,
                ReportDirectory = configDir.PathCombine("Reports", "BranchReports"),
                InstitutionDirectory = configDir.PathCombine("BranchProxyWebService"),
                BranchClientReportsDirectory = configDir.PathCombine("Reports", "BranchReports", "Client"),
                EngineReportsDirectory = configDir.PathCombine("Reports", "BranchReports", "Engine"),
                ResourceDirectory = configDir.PathCombine("Resources", "Default")
            };
        }

        /// <summary>
        /// Profile-derived paths are applied first. The sort pattern file is the device
        /// configuration's package path with SortPattern.zip appended, joined under the config
        /// folder. For example, package path Main gives Config/MainSortPattern.zip.
        /// </summary>
        public BranchProxyConfigurationPaths WithBranchConfiguration(BranchConfiguration config)
        {
            BranchProxyConfigurationPaths paths = WithProfile(config.BranchProfile);

            if (config.DeviceConfiguration != null)
            {
                paths.SortPatternZip = Path.Combine(paths.ConfigDirectory, String.Format("{0}SortPattern.zip",
                    config.DeviceConfiguration.SortPatternPackagePath).ThrowIfNotValidFilePath());
            }
            return paths;
        }

        public BranchProxyConfigurationPaths WithProfile(BranchProfile profile)
        {
            var clone = Clone() as BranchProxyConfigurationPaths;

            if (profile != null)
            {
                var hasReportFolder = profile.CaptureEngineConfiguration != null
                    ? !String.IsNullOrEmpty(profile.CaptureEngineConfiguration.ReportFolder)
                    : false;

                // Reports go under the profile's report folder when the capture engine names one.
                // If that folder is not on disk, the default BranchReports folder is used, so a
                // missing custom folder falls back instead of failing.
                clone.ReportDirectory = ConfigDirectory.PathCombine("Reports",
                    hasReportFolder ? profile.CaptureEngineConfiguration.ReportFolder : "BranchReports");
                if (!Directory.Exists(clone.ReportDirectory))
                {
                    clone.ReportDirectory = ConfigDirectory.PathCombine("Reports", "BranchReports");
                }

                // The client and engine report folders are rebuilt under the chosen report folder,
                // replacing the values copied from the source instance.
                clone.BranchClientReportsDirectory = clone.ReportDirectory.PathCombine("Client");
                clone.EngineReportsDirectory = clone.ReportDirectory.PathCombine("Engine");

                var resourceFolder = profile.BranchClientSettings != null
                    ? (!String.IsNullOrEmpty(profile.BranchClientSettings.ResourceFolder)
                        ? profile.BranchClientSettings.ResourceFolder
                        : String.Empty)
                    : String.Empty;

                // With no resource folder name, the clone keeps the resource directory copied from
                // the source instance.
                if (!String.IsNullOrEmpty(resourceFolder))
                {
                    clone.ResourceDirectory = ConfigDirectory.PathCombine("Resources", resourceFolder);
                }
            }

            return clone;
        }

        public BranchProxyConfigurationPaths WithInstitution(Institution inst)
        {
            if (inst != null)
            {
                return WithInstitution(inst.Name);
            }

            // A null institution still returns a copy, so callers get a new instance either way.
            return Clone() as BranchProxyConfigurationPaths;
        }

        public BranchProxyConfigurationPaths WithInstitution(String institutionName)
        {
            var clone = Clone() as BranchProxyConfigurationPaths;
            // Appends to the current institution directory, so calling this twice nests one
            // institution folder inside the other.
            clone.InstitutionDirectory = InstitutionDirectory.PathCombine(institutionName);
            return clone;
        }

        public object Clone()
        {
            // A shallow copy is enough here because every field is a string.
            return MemberwiseClone();
        }

        public BranchProxyConfigFileReader CreateReader()
        {
            return new BranchProxyConfigFileReader(this);
        }
    }
}
