/*
 * Loads the installer settings from InstallerConfiguration.xml or from a given path with
 * XmlSerializer. Before the object is returned, it links each tier's components to their
 * definitions and prepares the parameter values. Global settings are found by name through a
 * dictionary built on first use, and ReleasePath, ReleaseVersion and AppDataPath are derived from
 * them once and then cached. SetReportServerParameters splits a server\instance value, marks the
 * matching detected report server instance and fills in or adds the report server parameters that
 * depend on it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Configuration
    {
        public const string ConfigFile = "InstallerConfiguration.xml";

        private VersionInfo _versionInfo;
        private Dictionary<string, GlobalSetting> _settingsMap;
        private List<GlobalSetting> _globalSettings = new List<GlobalSetting>();
        private ReleaseDefinition _releaseDefinition = new ReleaseDefinition();
        private InstallConfig _installConfig = new InstallConfig();
        private string _releasePath = string.Empty;
        private string _appDataPath = string.Empty;

        /// <summary>
        /// Outside code cannot construct this type, so LoadConfiguration is the way in, and it runs
        /// Initialize after deserializing.
        /// </summary>
        private Configuration() {}

        [XmlArrayItem("GlobalSetting")]
        public List<GlobalSetting> GlobalSettings
        {
            get { return _globalSettings; }
            set { _globalSettings = value; }
        }

        public ReleaseDefinition ReleaseDefinition
        {
            get { return _releaseDefinition; }
            set { _releaseDefinition = value; }
        }

        public InstallConfig InstallConfig
        {
            get { return _installConfig; }
            set { _installConfig = value; }
        }

        public string ReleasePath
        {
            get
            {
                // Resolved once and then cached. A rooted setting is used as it is; a relative one
                // is joined to the current directory, so Release under C:\Setup gives
                // C:\Setup\Release. A missing or empty setting gives the current directory itself.
                if (string.IsNullOrEmpty(_releasePath))
                {
                    GlobalSetting releasePathSetting = this.FindSetting(Syrinex.Install.GlobalSettings.ReleasePath);
                    if (releasePathSetting != null && !string.IsNullOrEmpty(releasePathSetting.Value))
                    {
                        if (Path.IsPathRooted(releasePathSetting.Value))
                            _releasePath = releasePathSetting.Value;
                        else
                            _releasePath = Path.Combine(Directory.GetCurrentDirectory(), releasePathSetting.Value);
                    }
                    else _releasePath = Directory.GetCurrentDirectory();
                }
                return _releasePath;
            }
        }

        public VersionInfo ReleaseVersion
        {
            get
            {
                // Parsed on first read and then kept; the setting has to be present, because
                // FindSetting returns null for a missing one.
                if (this._versionInfo == null)
                    this._versionInfo = VersionInfo.Parse(this.FindSetting(Syrinex.Install.GlobalSettings.ReleaseVersion).Value);
                return this._versionInfo;
            }
        }

        public string AppDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(_appDataPath))
                {
                    // Starts from the machine-wide application data folder, appends the
                    // AppDataFolder setting when there is one and caches the result.
                    _appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    GlobalSetting cfgSetting = FindSetting(Syrinex.Install.GlobalSettings.AppDataFolder);
                    if (cfgSetting != null)
                        _appDataPath = Path.Combine(_appDataPath, cfgSetting.Value);
                }
                return _appDataPath;
            }
        }

        /// <summary>
        /// Must run after deserialization. It gives every InstallComponent its tier and the
        /// component found by name in ReleaseDefinition, and it passes each parameter value through
        /// UpgradeLogicController.ResolveFilePath.
        /// </summary>
        private void Initialize()
        {
            // Initalize the components
            foreach (InstallTier t in this.InstallConfig.Tiers)
                foreach (InstallComponent c in t.Components) { c.Tier = t; c.Component = this.ReleaseDefinition.FindComponent(c.Name); }
            
            // Prep the parameter values
            foreach (ConfigParameter p in this.ReleaseDefinition.ConfigParameters)
                p.Value = UpgradeLogicController.ResolveFilePath(p.Value);
        }

        public static Configuration LoadConfiguration()
        {
            return LoadConfiguration(Configuration.ConfigFile);
        }

        public static Configuration LoadConfiguration(string filePath)
        {
            // A missing file fails with FileNotFoundException before any reading; an existing file
            // that cannot be opened or parsed is rethrown inside an exception that names the path.
            if (!File.Exists(filePath)) 
                throw new FileNotFoundException("Could not open configuration file.", filePath);

            Configuration config = null;
            try
            {
                using (FileStream configStream = File.Open(filePath, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
                    config = (Configuration)serializer.Deserialize(configStream);
                }

            }
            catch(Exception ex)
            {
                throw new Exception(string.Format("Could not load configuration file '{0}'.", filePath), ex);
            }
            // Runs outside the try block, so an exception from Initialize reaches the caller
            // without the wrapper.
            config.Initialize();
            return config;
            
        }

        public GlobalSetting FindSetting(GlobalSettings setting)
        {
            // Looks the setting up by the enum member's name, so the Name in the XML must spell it
            // exactly, case included.
            return this.FindSetting(setting.ToString());
        }

        public GlobalSetting FindSetting(string name)
        {
            // Built once, from the list as it stands at the first lookup; settings added later, or
            // a replaced list, are not seen. With duplicate names the last entry wins, and an
            // unknown name returns null.
            if (_settingsMap == null)
            {
                _settingsMap = new Dictionary<string, GlobalSetting>();
                foreach (GlobalSetting a in _globalSettings)
                    _settingsMap[a.Name] = a;
            }
            
            GlobalSetting setting = null;
            _settingsMap.TryGetValue(name, out setting);
            return setting;
        }

        public void SetReportServerParameters(ConfigParameter reportServer)
        {
            // A null parameter leaves everything unchanged.
            if (reportServer == null) return;

            string reportServerName = reportServer.Value;
            // Splits at the first backslash: RS01\Reports leaves RS01 in reportServer and puts
            // Reports into RsInstanceName, while a plain RS01 sets that parameter to MSSQLSERVER.
            int loc = reportServerName.IndexOf("\\");
            reportServer.Value = loc > -1 ? reportServerName.Substring(0, loc) : reportServerName;

            ConfigParameter reportServerInstance = this.ReleaseDefinition.FindParameter("RsInstanceName");
            if (reportServerInstance != null)
                reportServerInstance.Value = loc > -1 ? reportServerName.Substring(loc + 1, reportServerName.Length - (loc+1)) : "MSSQLSERVER";

            // No instance is matched when there is no RsInstanceName parameter. Only the matched
            // instance stays flagged, so an instance matched by an earlier call is not used.
            DetectedReportServer detectedRsInstance = reportServerInstance == null ? null : ReportingServicesInstaller.InstalledInstances.FirstOrDefault(i => string.Equals(i.InstanceName, reportServerInstance.Value, StringComparison.InvariantCultureIgnoreCase));
            foreach (DetectedReportServer installedInstance in ReportingServicesInstaller.InstalledInstances)
                installedInstance.UseForPublish = installedInstance == detectedRsInstance;

            ConfigParameter rsInstancePath = this.ReleaseDefinition.FindParameter("RsInstancePath");
            // Takes the values from the instance matched just now.
            if (rsInstancePath == null)
                this.ReleaseDefinition.ConfigParameters.Add(new ConfigParameter() { Name = "RsInstancePath", Value = detectedRsInstance == null ? string.Empty : Path.GetDirectoryName(detectedRsInstance.ConfigFilePath) });
            else
                rsInstancePath.Value = detectedRsInstance == null ? string.Empty : Path.GetDirectoryName(detectedRsInstance.ConfigFilePath);

            ConfigParameter reportService = this.ReleaseDefinition.FindParameter("ReportServerWebServiceUrl");
            if (reportService == null)
                this.ReleaseDefinition.ConfigParameters.Add(new ConfigParameter() { Name = "ReportServerWebServiceUrl", Value = detectedRsInstance == null ? string.Format(@"http://{0}/ReportServer", reportServer.Value) : detectedRsInstance.ReportServerWebServiceUrl });
            else
                reportService.Value = detectedRsInstance == null ? string.Format(@"http://{0}/ReportServer", reportServer.Value) : detectedRsInstance.ReportServerWebServiceUrl;

            // Runs last, once every parameter above has been added or updated.
            this.ReleaseDefinition.RefreshParameterCache();
        }
    }
}
