namespace Syrinex.Direct.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Xml;
    using System.Xml.Serialization;

    using Syrinex.EvvaDex.ComponentModel;
    using Syrinex.Direct.Utility;

    /// <summary>
    /// Provides custom configuration data for the Capture Engine.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [TypeConverter(typeof(UntitledExpandableObjectConverter))]
    [XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
    public class CaptureEngineConfiguration : ICloneable
    {
        #region Member Variables

        /// <summary>
        /// Field initializers are overwritten by the constructor; where the two disagree, the
        /// constructor value is what a new instance holds.
        /// </summary>
        private int _branchProxyConnectionTimeout = 300000; // Five minutes.
        private string _branchProxyUrl = string.Empty;
        private int _cacheDurationDays = 7;
        private string _captureRunXslName = string.Empty;
        private int _credentialsCacheTimeOutInMinutes = 5;
        private string _dataCachePath = string.Empty;
        private int _downloadInterval = 8 * 60 * 60 * 1000; // Eight hours.
        private int _idleSessionTime = 1200000; // 20 minutes.
        private int _itemsPerTransmission = 2;
        private int _sqlCommandTimeout = 300000; // Five minutes.
        private int _transmissionDelay;
        private int _transmissionInterval = 30000; // 30 seconds.
        private bool _uploadGrayscale = true;
        private bool _uploadCanceledRunImages = true;
        private bool _validateCredentials;
        private int _noSslPort = 80;
        private const string DefaultReportFolder = "BranchReports";
        private string _reportFolder = DefaultReportFolder;
        private TimeSpan _autoReleaseTime = new TimeSpan(23, 59, 59);

        private List<FileDirective> _fileDirectives = new List<FileDirective>(); 

        private int _credentialOfflineHours = 24;

        private int _messageInterval = 300000;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// The XML serializer runs this constructor before applying file values, so these are the
        /// defaults for any element missing from the file.
        /// </summary>
        public CaptureEngineConfiguration()
        {
            // 5 * 60 * 1000 = 300000 milliseconds, five minutes.
            BranchProxyConnectionTimeout = 5 * 60 * 1000;
            BranchProxyUrl = "";
            CacheDurationDays = 7;
            CaptureRunXslName = string.Empty;
            CredentialsCacheTimeOutInMinutes = 5;
            DataCachePath = "";
            // 8 * 60 * 60 * 1000 = 28800000 milliseconds, eight hours.
            DownloadInterval = 8 * 60 * 60 * 1000;
            // 1200 here replaces the field initializer 1200000, so the default idle session time
            // is 1200 in whatever unit consumers use.
            IdleSessionTime = 1200;
            ItemsPerTransmission = 2;
            // 300 here replaces the field initializer 300000 for the SQL command timeout.
            SqlCommandTimeout = 300;
            TransmissionDelay = 0;
            TransmissionInterval = 30000;
            UploadGrayscale = true;
            UploadCanceledRunImages = true;
            // This sets ValidateCredentials to true even though the field itself defaults to
            // false.
            ValidateCredentials = true;
            NoSslPort = 80;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets the branch proxy connection timeout.
        /// </summary>
        /// <value>
        /// The branch proxy connection timeout.
        /// </value>
        public int BranchProxyConnectionTimeout
        {
            get { return _branchProxyConnectionTimeout; }
            set { _branchProxyConnectionTimeout = value; }
        }

        /// <summary>
        /// Gets or sets the branch proxy URL.
        /// </summary>
        /// <value>
        /// The branch proxy URL.
        /// </value>
        public string BranchProxyUrl
        {
            get { return _branchProxyUrl; }
            set { _branchProxyUrl = value; }
        }

        /// <summary>
        /// Gets or sets an integer value representing the
        /// number of days to cache items loaded from the
        /// central databse.
        /// </summary>
        /// <value>
        /// The cache duration days.
        /// </value>
        public int CacheDurationDays
        {
            get { return _cacheDurationDays; }
            set { _cacheDurationDays = value; }
        }

        /// <summary>
        /// Gets or sets the name of the capture run XSL.
        /// </summary>
        /// <value>
        /// The name of the capture run XSL.
        /// </value>
        public string CaptureRunXslName
        {
            get { return _captureRunXslName; }
            set { _captureRunXslName = value; }
        }

        /// <summary>
        /// Gets or sets the credentials cache time out in minutes.
        /// </summary>
        /// <value>
        /// The credentials cache time out in minutes.
        /// </value>
        public int CredentialsCacheTimeOutInMinutes
        {
            get { return _credentialsCacheTimeOutInMinutes; }
            set { _credentialsCacheTimeOutInMinutes = value; }
        }

        /// <summary>
        /// Gets or sets the data cache path.
        /// </summary>
        /// <value>
        /// The data cache path.
        /// </value>
        public string DataCachePath
        {
            get { return _dataCachePath; }
            set { _dataCachePath = value; }
        }

        /// <summary>
        /// Gets or sets the download interval.
        /// </summary>
        /// <value>
        /// The download interval.
        /// </value>
        public int DownloadInterval
        {
            get { return _downloadInterval; }
            set { _downloadInterval = value; }
        }

        /// <summary>
        /// Gets or sets the idle session time.
        /// </summary>
        /// <value>
        /// The idle session time.
        /// </value>
        public int IdleSessionTime
        {
            get { return _idleSessionTime; }
            set { _idleSessionTime = value; }
        }

        /// <summary>
        /// Gets or sets the items per transmission.
        /// </summary>
        /// <value>
        /// The items per transmission.
        /// </value>
        public int ItemsPerTransmission
        {
            get { return _itemsPerTransmission; }
            set { _itemsPerTransmission = value; }
        }

        /// <summary>
        /// Gets or sets the SQL command timeout.
        /// </summary>
        /// <value>
        /// The SQL command timeout.
        /// </value>
        public int SqlCommandTimeout
        {
            get { return _sqlCommandTimeout; }
            set { _sqlCommandTimeout = value; }
        }

        /// <summary>
        /// Gets or sets the transmission delay.
        /// </summary>
        /// <value>
        /// The transmission delay.
        /// </value>
        public int TransmissionDelay
        {
            get { return _transmissionDelay; }
            set { _transmissionDelay = value; }
        }

        /// <summary>
        /// Gets or sets the transmission interval.
        /// </summary>
        /// <value>
        /// The transmission interval.
        /// </value>
        public int TransmissionInterval
        {
            get { return _transmissionInterval; }
            set { _transmissionInterval = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [upload grayscale].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [upload grayscale]; otherwise, <c>false</c>.
        /// </value>
        public bool UploadGrayscale
        {
            get { return _uploadGrayscale; }
            set { _uploadGrayscale = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [upload cancelled run images].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [upload cancelled run]; otherwise, <c>false</c>.
        /// </value>
        public bool UploadCanceledRunImages
        {
            get { return _uploadCanceledRunImages; }
            set { _uploadCanceledRunImages = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [validate credentials].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [validate credentials]; otherwise, <c>false</c>.
        /// </value>
        public bool ValidateCredentials
        {
            get { return _validateCredentials; }
            set { _validateCredentials = value; }
        }

        /// <summary>
        /// Gets or sets the Http Port
        /// </summary>
        /// <value>
        /// The nonsecure port.
        /// </value>
        public int NoSslPort
        {
            get { return _noSslPort;}
            set { _noSslPort = value; }
        }

        #region Serialization

        /// <summary>
        /// Get/Set AutoReleaseTime as a TimeSpan.
        /// </summary>
        [XmlIgnore]
        public virtual TimeSpan AutoReleaseTimeTicks
        {
            get { return _autoReleaseTime; }
            // Only the hours, minutes and seconds are kept, each made non-negative, so days and
            // fractional seconds are dropped; e.g. -1 day 02:30:15 becomes 02:30:15.
            set { _autoReleaseTime = new TimeSpan(Math.Abs(value.Hours), Math.Abs(value.Minutes), Math.Abs(value.Seconds)); }
        }

        /// <summary>
        /// Get/Set AutoReleaseTime as Int64 (i.e., XML serialization).
        /// </summary>
        public virtual long AutoReleaseTime
        {
            // Stored in the file as ticks, one tick being 100 nanoseconds; the default 23:59:59 is
            // 863990000000 ticks.
            get { return _autoReleaseTime.Ticks; }
            // This setter keeps days and negative values as given, unlike AutoReleaseTimeTicks.
            set { _autoReleaseTime = new TimeSpan(value); }
        }

        #endregion

        #region File Directives

        public List<FileDirective> FileDirectives
        {
            get { return _fileDirectives; }
            set { _fileDirectives = value; }
        }

        #endregion
        
        public int CredentialOfflineHours
        {
            get { return _credentialOfflineHours; }
            set { _credentialOfflineHours = value; }
        }

        public int MessageInterval
        {
            get { return _messageInterval; }
            set { _messageInterval = value; }
        }
        #endregion Public Properties

        public string WriteConfigToXML()
        {
            try
            {
                // State elements under the config namespace are removed from the output, so
                // runtime state of file directives is not written out with the settings.
                return StripFileDirectiveStateNodesFromXml(XmlFactory.ToXmlString(this));
            }
            catch (Exception)
            {
                // Any failure during serialization or stripping yields an empty string instead of
                // an exception.
                return string.Empty;
            }
        }

        /// <summary>
        /// Folder for report run files
        /// </summary>
        public string ReportFolder
        {
            get { return _reportFolder; }
            set
            {
                // Null or empty falls back to the default folder name, so ReportFolder is never
                // null or empty.
                if (!string.IsNullOrEmpty(value))
                {
                    _reportFolder = value;
                }
                else
                {
                    _reportFolder = DefaultReportFolder;
                }
            }
        }

        private string StripFileDirectiveStateNodesFromXml(string configXml)
        {
            // Clearing the resolver prevents the document from fetching external resources while
            // loading.
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(configXml);

            XmlNamespaceManager nsMgr = new XmlNamespaceManager(doc.NameTable);
            nsMgr.AddNamespace("cfg", "http://schemas.depositgateway.example/direct/depositgateway/config");

            // The prefix must map to the same namespace the type serializes under, or no State
            // nodes will match.
            XmlNodeList nodesToDelete = doc.SelectNodes("//cfg:State", nsMgr);
            if(nodesToDelete!=null)
            {
                List<XmlNode> nodeList = new List<XmlNode>();
                foreach (XmlNode node in nodesToDelete)
                    nodeList.Add(node);
                foreach (XmlNode node in nodeList)
                {
                    if(node.ParentNode!=null)
                        node.ParentNode.RemoveChild(node);
                }
            }

            return doc.OuterXml;
        }

        #region ICloneable Members

        public Object Clone()
        {
            // MemberwiseClone copies every field; only the file directive list is then replaced
            // with a deep copy so clones do not share directives.
            CaptureEngineConfiguration newConfig = MemberwiseClone() as CaptureEngineConfiguration;
            newConfig.FileDirectives = new List<FileDirective>();
            foreach (FileDirective fileDirective in _fileDirectives)
            {
                newConfig._fileDirectives.Add(fileDirective.Clone() as FileDirective);

            }
            return newConfig;
        }

        #endregion
    }
}
