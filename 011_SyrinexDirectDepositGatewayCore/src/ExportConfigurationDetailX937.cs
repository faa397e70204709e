/*
 * Settings for producing X937 files: output path and file mask, encoding, header and control
 * fragments, a record 68 sub-configuration, validation and size limits, the bundling mode and the
 * output format. The parameterless constructor runs SetDefaults. The fifteen-argument constructor
 * skips it, so anything it does not take keeps field initializers or type defaults. SetDefaults is
 * public and overwrites each value it covers, so calling it later discards earlier settings for
 * those fields. It leaves EnableValidation, StrictBundle and Record68Configuration untouched.
 */
#region Using Directives
using System.Xml.Serialization;

using Syrinex.Direct.DepositGateway;
#endregion

namespace Syrinex.Direct.DepositGateway.Core
{
    /// <summary>
    /// Vision is 0, so an X937Format that was never assigned reads as Vision.
    /// </summary>
    public enum X937ExportFormat : int
    {
        Vision = 0,
        CTC = 1
    }

    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/core")]
    public class ExportConfigurationDetailX937 : ExportConfigurationDetail
    {
        #region Members
        private string _path = string.Empty;
        private string _fileMask = string.Empty;
        private bool _createTriggerFile;
        private string _fileEncoding = string.Empty;
        private bool _createRecord61;
        private string _fileHeader = string.Empty;
        private string _cashLetterHeader = string.Empty;
        private string _bundleHeader = string.Empty;
        private string _itemDetail = string.Empty;
        private string _cashLetterControl = string.Empty;
        private string _fileControl = string.Empty;
        private string _invalidTR = string.Empty;
        /// <summary>
        /// Created in the field initializer, so Record68Configuration is non-null after either
        /// constructor unless later set to null; SetDefaults never replaces it.
        /// </summary>
        private X937Record68Configuration _record68Configuration = new X937Record68Configuration();
        private bool _enableValidation;
        private int _maxImageSize;
        private int _maxBundleSize;
        private bool _strictBundle;

        /// <summary>
        /// Has no initializer and gets BundleOptions.Standard only from SetDefaults, so the
        /// fifteen-argument constructor leaves it at its type's default.
        /// </summary>
        private BundleOptions _bundlingOptions;

        #endregion
        #region Properties
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public string FileMask
        {
            get { return _fileMask; }
            set { _fileMask = value; }
        }

        public bool CreateTriggerFile
        {
            get { return _createTriggerFile; }
            set { _createTriggerFile = value; }
        }

        public string FileEncoding
        {
            get { return _fileEncoding; }
            set { _fileEncoding = value; }
        }

        public bool CreateRecord61
        {
            get { return _createRecord61; }
            set { _createRecord61 = value; }
        }

        public string FileHeader
        {
            get { return _fileHeader; }
            set { _fileHeader = value; }
        }

        public string CashLetterHeader
        {
            get { return _cashLetterHeader; }
            set { _cashLetterHeader = value; }
        }

        public string BundleHeader
        {
            get { return _bundleHeader; }
            set { _bundleHeader = value; }
        }

        public string ItemDetail
        {
            get { return _itemDetail; }
            set { _itemDetail = value; }
        }

        public X937ExportFormat X937Format
        {
            get; set;
        }

        public string CashLetterControl
        {
            get { return _cashLetterControl; }
            set { _cashLetterControl = value; }
        }

        public string FileControl
        {
            get { return _fileControl; }
            set { _fileControl = value; }
        }

        public string InvalidTR
        {
            get { return _invalidTR; }
            set { _invalidTR = value; }
        }

        public bool EnableValidation
        {
            get { return _enableValidation; }
            set { _enableValidation = value; }
        }

        public int MaxImageSize
        {
            get { return _maxImageSize; }
            set { _maxImageSize = value; }
        }

        public int MaxBundleSize
        {
            get { return _maxBundleSize; }
            set { _maxBundleSize = value; }
        }

        /// <summary>
        /// Auto-property with no backing field of its own; SetDefaults sets it to 5000, but after
        /// the fifteen-argument constructor it is 0.
        /// </summary>
        public int MaxBundleCount
        {
            get;
            set;
        }

        public bool StrictBundle
        {
            get { return _strictBundle; }
            set { _strictBundle = value; }
        }

        public X937Record68Configuration Record68Configuration
        {
            get
            {
                return _record68Configuration;
            }
            set
            {
                _record68Configuration = value;
            }
        }

        public BundleOptions BundlingOptions 
        { 
            get
            {
                return _bundlingOptions;
            }
            set
            {
                _bundlingOptions = value;
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Running SetDefaults here means an object XmlSerializer creates keeps these defaults for
        /// any element missing from the XML.
        /// </summary>
        public ExportConfigurationDetailX937()
        {
            SetDefaults();
        }

        /// <summary>
        /// Copies the fifteen arguments unchecked and does not call SetDefaults. MaxBundleCount
        /// ends at 0, BundlingOptions at its type default, StrictBundle false and X937Format
        /// Vision.
        /// </summary>
        public ExportConfigurationDetailX937(
            string path, 
            string fileMask, 
            bool createTriggerFile, 
            string fileEncoding,
            bool createRecord61,
            string fileHeader, 
            string cashLetterHeader, 
            string bundleHeader, 
            string itemDetail,
            string cashLetterControl,
            string fileControl,
            string invalidTR,
            bool enableValidation,
            int maxImageSize,
            int maxBundleSize
            )
        {
            _path = path;
            _fileMask = fileMask;
            _createTriggerFile = createTriggerFile;
            _fileEncoding = fileEncoding;
            _createRecord61 = createRecord61;
            _fileHeader = fileHeader;
            _cashLetterHeader = cashLetterHeader;
            _bundleHeader = bundleHeader;
            _itemDetail = itemDetail;
            _cashLetterControl = cashLetterControl;
            _fileControl = fileControl;
            _invalidTR = invalidTR;
            _enableValidation = enableValidation;
            _maxImageSize = maxImageSize;
            _maxBundleSize = maxBundleSize;
        }

        /// <summary>
        /// Sets seventeen values, each assignment independent of the others, so their order carries
        /// no meaning.
        /// </summary>
        public void SetDefaults()
        {
            _path = @"\Direct\Export\X937\";
            // The brace tokens are literal text here; nothing in this class replaces them.
            _fileMask = "X937{Date}{Time}{Count}";
            _createTriggerFile = true;
            _fileEncoding = "ASCII";
            _createRecord61 = false;
            // Header and control defaults are strings of tagged elements, some of them empty; this
            // class stores them as text and never parses them.
            _fileHeader = "<XR01F03>P</XR01F03><XR01F04>987654321</XR01F04><XR01F05>987654321</XR01F05><XR01F08>N</XR01F08>"
                + "<XR01F09></XR01F09><XR01F10></XR01F10><XR01F12></XR01F12><XR01F13></XR01F13>";
            _cashLetterHeader = "<XR10F03>987654321</XR10F03><XR10F04>987654321</XR10F04>";
            _bundleHeader = "<XR20F03>987654321</XR20F03><XR20F04>987654321</XR20F04>";
            _itemDetail = "<XR25F10></XR25F10>";
            _cashLetterControl = "<XR90F06></XR90F06>";
            _fileControl = "<XR99F06></XR99F06><XR99F07></XR99F07>";
            _invalidTR = "999999999";
            // Image size 280 and bundle size 100 carry no unit in this class; MaxBundleCount just
            // below is a separate limit set to 5000.
            _maxImageSize = 280;
            _maxBundleSize = 100;
            MaxBundleCount = 5000;
            BundlingOptions = BundleOptions.Standard;
            X937Format = X937ExportFormat.Vision;
        }

        #endregion
    }
}
