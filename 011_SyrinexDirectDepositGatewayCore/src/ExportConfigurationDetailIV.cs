/*
 * Format-specific export settings stored as the ExportConfigurationDetail of an
 * ExportConfiguration. They cover run file masks for normal and pre-dated work, an end-of-day time
 * with a grace period, four server strings and several behaviour flags. Every property is a direct
 * field accessor without validation. The shorter constructor forwards to the longer one with
 * InstitutionSpecificRescan set to false. Neither constructor sets LastProcessingDate.
 */
#region Using Directives
using System;
using System.Xml.Serialization;

using Syrinex.Direct.DepositGateway;
#endregion

namespace Syrinex.Direct.DepositGateway.Core
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/core")]
    public class ExportConfigurationDetailIV : ExportConfigurationDetail
    {
        #region Members

        private string _runFileMask = string.Empty;
        private bool _openRunFile;
        /// <summary>
        /// The default holds 18:00:00 on a fixed calendar day; the full constructor replaces the
        /// whole value, date part included.
        /// </summary>
        private DateTime _endOfDayTime = new DateTime(1900, 1, 1, 18, 0, 0);
        /// <summary>
        /// The grace period defaults to 10; this class attaches no unit or range to it.
        /// </summary>
        private int _endOfDayGracePeriod = 10;
        private bool _autoOpenIVDate;
        private bool _strictItemCount;
        /// <summary>
        /// The pre-dated settings are stored independently; setting EnforcePreDatedWork does not
        /// check that a pre-dated run file mask or sort pattern id is present.
        /// </summary>
        private bool _enforcePreDatedWork;
        private int _preDatedSortPatternId;
        private string _preDatedRunFileMask = string.Empty;
        private string _iVDataServer = string.Empty;
        private string _iVImageServer = string.Empty;
        private bool _createTriggerFile;
        private string _iVScanServer = string.Empty;
        private string _iVParmsServer = string.Empty;
        /// <summary>
        /// Nullable and set by neither constructor, so it stays null until assigned through the
        /// property.
        /// </summary>
        private DateTime? _lastProcessingDate;
        private bool _institutionSpecificRescan;
        #endregion
        #region Properties
        public string RunFileMask
        {
            get { return _runFileMask; }
            set { _runFileMask = value; }
        }

        public string IVImageServer
        {
            get { return _iVImageServer; }
            set { _iVImageServer = value; }
        }

        public string IVDataServer
        {
            get { return _iVDataServer; }
            set { _iVDataServer = value; }
        }

        public int PreDatedSortPatternId
        {
            get { return _preDatedSortPatternId; }
            set { _preDatedSortPatternId = value; }
        }

        public string PreDatedRunFileMask
        {
            get { return _preDatedRunFileMask; }
            set { _preDatedRunFileMask = value; }
        }

        public bool EnforcePreDatedWork
        {
            get { return _enforcePreDatedWork; }
            set { _enforcePreDatedWork = value; }
        }

        public bool OpenRunFile
        {
            get { return _openRunFile; }
            set { _openRunFile = value; }
        }

        public DateTime EndOfDayTime
        {
            get { return _endOfDayTime; }
            set { _endOfDayTime = value; }
        }

        public int EndOfDayGracePeriod
        {
            get { return _endOfDayGracePeriod; }
            set { _endOfDayGracePeriod = value; }
        }

        public bool AutoOpenIVDate
        {
            get { return _autoOpenIVDate; }
            set { _autoOpenIVDate = value; }
        }

        public bool StrictItemCount
        {
            get { return _strictItemCount; }
            set { _strictItemCount = value;}
        }

        public bool CreateTriggerFile
        {
            get { return _createTriggerFile; }
            set { _createTriggerFile = value; }
        }

        public string IVScanServer
        {
            get { return _iVScanServer; }
            set { _iVScanServer = value; }
        }

        public string IVParmsServer
        {
            get { return _iVParmsServer; }
            set { _iVParmsServer = value; }
        }

        public DateTime? LastProcessingDate
        {
            get
            {
                return _lastProcessingDate;
            }
            set
            {
                _lastProcessingDate = value;
            }
        }

        public bool InstitutionSpecificRescan
        {
            get
            {
                return _institutionSpecificRescan;
            }
            set
            {
                _institutionSpecificRescan = value;
            }
        }


        #endregion
        #region Constructors
        /// <summary>
        /// Keeps the field initializers: empty strings, 18:00 end of day, grace period 10 and false
        /// flags. XmlSerializer and setter-based construction start from these.
        /// </summary>
        public ExportConfigurationDetailIV()
        {
        }

        /// <summary>
        /// Assigns every argument except LastProcessingDate directly, with no null or range checks;
        /// the parameter endOfDateTime becomes EndOfDayTime.
        /// </summary>
        public ExportConfigurationDetailIV(
            string runFileMask, 
            bool openRunFile,
            DateTime endOfDateTime,
            int endOfDayGracePeriod,
            bool autoOpenIVDate,
            bool strictItemCount,
            bool enforcePreDatedWork,
            string preDatedRunFileMask,
            int preDatedSortPatternId,
            string iVDataServer,
            string iVImageServer,
            string iVScanServer,
            string iVParmsServer,
            bool instSpecificRescan
            )
        {
            _runFileMask = runFileMask;
            _openRunFile = openRunFile;
            _endOfDayTime = endOfDateTime;
            _endOfDayGracePeriod = endOfDayGracePeriod;
            _autoOpenIVDate = autoOpenIVDate;
            _strictItemCount = strictItemCount;
            _enforcePreDatedWork =  enforcePreDatedWork;
            _preDatedRunFileMask = preDatedRunFileMask;
            _preDatedSortPatternId = preDatedSortPatternId;
            _iVDataServer = iVDataServer;
            _iVImageServer = iVImageServer;
            _iVScanServer = iVScanServer;
            _iVParmsServer = iVParmsServer;
            _institutionSpecificRescan = instSpecificRescan;
        }

        /// <summary>
        /// Takes the same arguments minus the last and chains to the full constructor with false
        /// for institution-specific rescan, so both constructors share one assignment path.
        /// </summary>
        public ExportConfigurationDetailIV(
            string runFileMask,
            bool openRunFile,
            DateTime endOfDateTime,
            int endOfDayGracePeriod,
            bool autoOpenIVDate,
            bool strictItemCount,
            bool enforcePreDatedWork,
            string preDatedRunFileMask,
            int preDatedSortPatternId,
            string iVDataServer,
            string iVImageServer,
            string iVScanServer,
            string iVParmsServer
            )
            : this(
            runFileMask,
            openRunFile,
            endOfDateTime,
            endOfDayGracePeriod,
            autoOpenIVDate,
            strictItemCount,
            enforcePreDatedWork,
            preDatedRunFileMask,
            preDatedSortPatternId,
            iVDataServer,
            iVImageServer,
            iVScanServer,
            iVParmsServer, 
            false)
        {

        }


        #endregion
    }
}
