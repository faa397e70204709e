/*
 * Holds install-level capture engine settings: the configuration and data cache folders, a
 * database connection string, branch proxy URL and credentials, the application mode, and the
 * capture engine service endpoint. One shared instance is created when the type is first used. It
 * is reachable through both the public _current field and the Current property, so a change made
 * through either is seen by every caller. DefaultPath gives the expected settings file location
 * under the common application data folder.
 */
namespace Syrinex.Direct.Configuration
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Syrinex.EvvaDex.ComponentModel;
    using Syrinex.EvvaDex.Extensions;

    [DebuggerDisplay("ConfigurationDirectory = {ConfigurationDirectory}, DataCachePath = {DataCachePath}, DatabaseConnectionString = {DatabaseConnectionString}, BranchProxyUrl = {BranchProxyUrl}, BranchProxyIdentity = {BranchProxyIdentity}, AppMode = {AppMode}")]
    public class CaptureEngineInstallSettings
    {


        public const string FileName = "CaptureEngineSettings.xml";
        private const string PwdInitValue = null;

        public static CaptureEngineInstallSettings _current = new CaptureEngineInstallSettings();
        /// <summary>
        /// Unlike the other string fields this one has no initializer, so BranchProxyPassword is
        /// null until it is set.
        /// </summary>
        private string _branchProxyPassword;

        /// <summary>
        /// New instances default to Central mode and a message-secured WS-HTTP connection at a
        /// local URL.
        /// </summary>
        public CaptureEngineInstallSettings()
        {
            AppMode = BranchApplicationMode.Central;

            CaptureEngineService = new ServiceConnection
            {
                ConnectionType = ServiceConnectionType.WSHttpMessage,
                Url = "http://localhost/CaptureEngineService"
            };
        }

        #region Properties


        private string _configurationDirectory = string.Empty;
        /// <summary>
        /// Gets / sets the Configuration directory path
        /// </summary>
        public string ConfigurationDirectory
        {
            get { return _configurationDirectory; }
            // The stored value is what ThrowIfNotValidFolderPath returns, as with DataCachePath
            // below.
            set { _configurationDirectory = value.ThrowIfNotValidFolderPath(); }
        }

        private string _dataCachePath = string.Empty;
        /// <summary>
        /// Gets / sets the local datacache directory path
        /// </summary>
        public string DataCachePath
        {
            get { return _dataCachePath; }
            set
            {
                _dataCachePath = value.ThrowIfNotValidFolderPath();
            }
        }

        private string _databaseConnectionString = string.Empty;
        /// <summary>
        /// Gets / Sets the database connection string if this is a direct install.
        /// </summary>
        public string DatabaseConnectionString
        {
            get { return _databaseConnectionString; }
            // Stored without any check, unlike the two folder paths.
            set { _databaseConnectionString = value; }
        }

        private string _branchProxyUrl = string.Empty;
        public string BranchProxyUrl
        {
            get { return _branchProxyUrl; }
            set { _branchProxyUrl = value; }
        }

        private string _branchProxyIdentity = "";
        public string BranchProxyIdentity
        {
            get { return _branchProxyIdentity; }
            set { _branchProxyIdentity = value; }
        }


        public string BranchProxyPassword
        {
            get { return _branchProxyPassword; }
            set { _branchProxyPassword = value; }
        }
       


        /// <summary>
        /// Gets the default CaptureEngineSettings.xml file path.
        /// </summary>
        public static string DefaultPath
        {
            get
            {
                // Example: with a common application data folder of C:\ProgramData, this yields
                // that folder plus the fixed vendor\Direct subfolder and
                // CaptureEngineSettings.xml. The path is recomputed on each read.
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Example Vendor\Direct\"), FileName);
            }
        }

        public BranchApplicationMode AppMode { get; set; }

        public ServiceConnection CaptureEngineService { get; set; }

        #endregion

        public static CaptureEngineInstallSettings Current
        {
            get { return _current; }
        }
    }
}
