using System;
using System.Diagnostics;
using Syrinex.Install;

namespace DirectInstaller
{
    /// <summary>
    /// Command-line install: loads a configuration, applies argument overrides, then installs every
    /// component of every tier.
    /// </summary>
    public class SilentInstaller
    {
        public string ConfigFilePath { get; set; }

        /// <summary>
        /// Set by StartInstall when any component's result is Failed.
        /// </summary>
        public bool ComponentFailed { get; private set; }

        private InstallEngine _installEngine = new InstallEngine();
        private Configuration _installConfiguration;

        /// <summary>
        /// Must be called before StartInstall, since StartInstall reads the configuration loaded
        /// here.
        /// </summary>
        public void Initialize(string[] args)
        {
            // First load the configuration file
            if (string.IsNullOrEmpty(ConfigFilePath))
            {
                // Default to the InstallInUI package method...
                InstallLogger.Log("Loading default configuration file", TraceEventType.Information);
                // No path given, so the default configuration is loaded.
                _installConfiguration = Configuration.LoadConfiguration();
            }
            else
            {
                InstallLogger.Log(string.Format("Loading configuration file at {0}", ConfigFilePath) , TraceEventType.Information);
                _installConfiguration = Configuration.LoadConfiguration(ConfigFilePath);
            }

            // Then set all of the passed in parameters from command line
            SetConfigurationParameters(_installConfiguration, args);

            // Set all the parameters that were not in the config file.
            SetReportingServicesParameters();

            // Use the release path to find the location of the databases...
            _installEngine.CurrentConfig = _installConfiguration;

            // Database location
            _installEngine.PathToDatabaseRoot = "Database";

            // These folders match DSIEngine.SetConfiguration and must change together with it.
            _installEngine.PathToHotfixFiles = "Hotfix";

            _installEngine.PathToMigrationFiles = "Migration";

            _installEngine.PathToPackages = "InstallPackages";

            _installEngine.PathToReportsRoot = @"Database\ReportingServices";
            _installEngine.PathToReportFiles = @"Database\ReportingServices\Reports";
            _installEngine.PathToSupportFiles = "SupportFiles";          
        }

        /// <summary>
        /// Runs after the argument overrides so a ReportServerName passed on the command line is
        /// the one used.
        /// </summary>
        private void SetReportingServicesParameters()
        {
            ConfigParameter reportServerSetting = _installConfiguration.ReleaseDefinition.FindParameter("ReportServerName");

            _installConfiguration.SetReportServerParameters(reportServerSetting);
        }

        /// <summary>
        /// No selection is made here: every component in every tier is installed, in config order.
        /// </summary>
        public void StartInstall()
        {
            // In theory, this should all by installed by default for all Tiers and Components...
            foreach (InstallTier installTier in _installConfiguration.InstallConfig.Tiers)
            {
                foreach (InstallComponent installComponent in installTier.Components)
                {
                    System.Console.WriteLine("Starting install for component {0}", installComponent.Name);
                    // A failing component is reported and marks ComponentFailed; the loop goes on to the next one.
                    InstallResults result = _installEngine.RunInstallEngine(installComponent);
                    if (result == InstallResults.Failed) ComponentFailed = true;
                    System.Console.WriteLine("Install for component {0} finished. Result = {1}", installComponent.Name, result.ToString());
                }
            }

            System.Console.WriteLine("Installation finished. If you encountered any errors, please check the installation log in the %TEMP% directory.");
            System.Console.WriteLine("Press ENTER to exit");
            // Waits for ENTER, so an unattended run blocks here until input arrives.
            System.Console.ReadLine();
        }

        /// <summary>
        /// Matching is by case-insensitive prefix, so "DbServer=x" sets a parameter named
        /// "DbServer" and also any other parameter whose name is a prefix of "DbServer".
        /// </summary>
        private void SetConfigurationParameters(Configuration _installConfiguration, string[] args)
        {
            foreach (string arg in args)
            {
                foreach(ConfigParameter configParameter in _installConfiguration.ReleaseDefinition.ConfigParameters)
                {
                    if (arg.ToLower().StartsWith(configParameter.Name.ToLower()))
                    {
                        // Skips the name plus one separator character: "Port:1433" with name
                        // "Port" gives "1433". The value keeps its original case.
                        configParameter.Value = arg.Substring(configParameter.Name.Length+1, arg.Length - (configParameter.Name.Length + 1));
                        // Values of parameters whose name contains "password" are not written to
                        // the log.
                        if (configParameter.Name.IndexOf("password", StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            InstallLogger.Log(string.Format("Set the value of config parameter {0} to {1}", configParameter.Name
                                , configParameter.Value), TraceEventType.Information);
                        }
                    }
                }
            }
        }
    }
}
