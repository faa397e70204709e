/*
 * Holds the settings for one capture device as a flat set of read-write properties. Each property
 * is backed by a private field and stores what it is given with no validation. XML attributes keep
 * the enum-typed endorsement properties and DefaultFileName out of XML serialization. The
 * int-typed endorsement properties convert to and from the same enum fields, so they are what
 * carry those settings in XML. Defaults come from field initializers and the constructor, so some
 * strings start as null and others as empty. Clone builds a fresh instance and copies every
 * property declared here plus the inherited Id and Version, deep-copying only the sequence
 * configuration.
 */
namespace Syrinex.Direct.Configuration
{
    using SolneRo;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Hidden from COM clients. Clone is declared override, so callers holding a ConfigurationBase
    /// reach the copy logic below; it also satisfies ICloneable.
    /// </summary>
    [ComVisible(false)]
    public class DeviceConfiguration : ConfigurationBase, ICloneable
    {
        /// <summary>
        /// Fields without an initializer start at their type's default. That is null for the
        /// strings, the byte array and the nested configurations, false for the flags, and zero for
        /// the sort pattern id and both endorsement enums.
        /// </summary>
        private int _sortPatternId;
        private string _dataDirectory;
        private string _institution;
        private string _captureDeviceLibrary;
        private bool _iqa;
        private bool _iqa1CriticalError;
        private bool _iqa2CriticalError;
        private bool _inlineDream;
        private bool _downStreamDream;
        private bool _dupChecking;
        private bool _duplicateItemCriticalError;
        private string _bankParmsDirectory;
        private byte[] _zip;
        private CaptureSequenceConfiguration _sequenceConfiguration;
        private BOFDEndorsementType _bofdEndorsementType;
        private string _captureProfileName;
        private string _institutionTR;
        private string _institutionName;
        private string _institutionContactPhone;
        private string _merchantName;
        private string _merchantContactPhone;
        private string _account;
        private string _locationName;
        private string _locationContactName;
        private string _locationContactPhone;
        private string _payeeEndorsementLine1;
        private string _payeeEndorsementLine2;
        private string _payeeEndorsementLine3;
        private string _payeeEndorsementLine4;
        private string _payeeEndorsementFontName;
        private string _payeeEndorsementFontSize;
        private string _payeeEndorsementHorizontalLocation;
        private PayeeEndorsementType _payeeEndorsementType;
        private ImageQualityAnalysisConfiguration _iqaConfiguration;
        private bool _recogCritical;
        private bool _useScannedImagesFolder;
        private bool _enableVirtualTellerStamp;
        private bool _enableBlankRearImage;
        private bool _isRiskReviewEnabled;
        /// <summary>
        /// Static, so every instance shares it; only DefaultFileName reads it.
        /// </summary>
        private static string _fileName = "DeviceConfiguration.xml";
        /// <summary>
        /// The initializers from here on give non-default starting values: a history size of 100
        /// and rear endorsement switched on. The endorsement lines, sequence prefix, user name,
        /// scanned-images folder, city and state start as empty strings, while the other strings on
        /// a new instance read as null.
        /// </summary>
        private double _dupCheckingHistorySize = 100.0;
        private bool _rearEndorsement = true;
        private string _endorsementLine1 = string.Empty;
        private string _endorsementLine2 = string.Empty;
        private string _endorsementLine3 = string.Empty;
        private string _sequencePrefix = string.Empty;
        private string _captureUserName = string.Empty;
        private string _scannedImagesFolder = string.Empty;
        private string _institutionCity = string.Empty;
        private string _institutionState = string.Empty;

        /// <summary>
        /// Sets the two auto-property defaults that field initializers don't cover. Clone creates
        /// its copy through this constructor and then overwrites both.
        /// </summary>
        public DeviceConfiguration()
        {
            this.CaptureType = ItemColorDepth.Auto;
            // A .NET custom date format with a two-digit month, a two-digit day and a four-digit
            // year and no separators, eight characters in all.
            this.EndorsementDateFormat = "MMddyyyy";
        }

        /// <summary>
        /// Backed by _recogCritical; Clone copies it under this property name.
        /// </summary>
        public bool RecognitionCriticalError
        {
            get
            {
                return this._recogCritical;
            }
            set
            {
                this._recogCritical = value;
            }
        }

        /// <summary>
        /// Excluded from XML, so the file name is fixed by the class and never read from a saved
        /// file; it returns the static _fileName.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string DefaultFileName
        {
            get
            {
                return _fileName;
            }
        }
        public string CaptureDeviceLibrary
        {
            get
            {
                return this._captureDeviceLibrary;
            }
            set
            {
                this._captureDeviceLibrary = value;
            }
        }
        public string DataDirectory
        {
            get
            {
                return this._dataDirectory;
            }
            set
            {
                this._dataDirectory = value;
            }
        }
        public bool DownStreamDream
        {
            get
            {
                return this._downStreamDream;
            }
            set
            {
                this._downStreamDream = value;
            }
        }
        /// <summary>
        /// DupChecking and DuplicateItemCriticalError are stored independently of each other, as
        /// are the two enterprise duplicate flags near the end of the class.
        /// </summary>
        public bool DupChecking
        {
            get
            {
                return this._dupChecking;
            }
            set
            {
                this._dupChecking = value;
            }
        }
        /// <summary>
        /// Stored as a double and starts at 100; the setter accepts any value, including zero,
        /// negatives or fractions.
        /// </summary>
        public double DupCheckingHistorySize
        {
            get
            {
                return this._dupCheckingHistorySize;
            }
            set
            {
                this._dupCheckingHistorySize = value;
            }
        }
        public bool DuplicateItemCriticalError
        {
            get
            {
                return this._duplicateItemCriticalError;
            }
            set
            {
                this._duplicateItemCriticalError = value;
            }
        }
        public bool InlineDream
        {
            get
            {
                return this._inlineDream;
            }
            set
            {
                this._inlineDream = value;
            }
        }
        public string Institution
        {
            get
            {
                return this._institution;
            }
            set
            {
                this._institution = value;
            }
        }
        /// <summary>
        /// Each IQA flag is independent: setting Iqa to false leaves Iqa1CriticalError and
        /// Iqa2CriticalError as they were.
        /// </summary>
        public bool Iqa
        {
            get
            {
                return this._iqa;
            }
            set
            {
                this._iqa = value;
            }
        }
        public bool Iqa1CriticalError
        {
            get
            {
                return this._iqa1CriticalError;
            }
            set
            {
                this._iqa1CriticalError = value;
            }
        }
        public bool Iqa2CriticalError
        {
            get
            {
                return this._iqa2CriticalError;
            }
            set
            {
                this._iqa2CriticalError = value;
            }
        }
        public int SortPatternId
        {
            get
            {
                return this._sortPatternId;
            }
            set
            {
                this._sortPatternId = value;
            }
        }
        public string BankParmsDirectory
        {
            get
            {
                return this._bankParmsDirectory;
            }
            set
            {
                this._bankParmsDirectory = value;
            }
        }
        /// <summary>
        /// Returns and stores the array reference itself, so a caller that changes the array's
        /// contents changes this configuration too. Clone hands the same array to the copy.
        /// </summary>
        public byte[] Zip
        {
            get
            {
                return this._zip;
            }
            set
            {
                this._zip = value;
            }
        }
        /// <summary>
        /// Nested configuration that Clone deep-copies through its own Clone when it is not null.
        /// </summary>
        public CaptureSequenceConfiguration SequenceConfiguration
        {
            get
            {
                return this._sequenceConfiguration;
            }
            set
            {
                this._sequenceConfiguration = value;
            }
        }
        /// <summary>
        /// Starts true, unlike the other flags in this class, which start false.
        /// </summary>
        public bool RearEndorsement
        {
            get
            {
                return this._rearEndorsement;
            }
            set
            {
                this._rearEndorsement = value;
            }
        }
        public string EndorsementLine1
        {
            get
            {
                return this._endorsementLine1;
            }
            set
            {
                this._endorsementLine1 = value;
            }
        }
        public string EndorsementLine2
        {
            get
            {
                return this._endorsementLine2;
            }
            set
            {
                this._endorsementLine2 = value;
            }
        }
        public string EndorsementLine3
        {
            get
            {
                return this._endorsementLine3;
            }
            set
            {
                this._endorsementLine3 = value;
            }
        }
        /// <summary>
        /// Auto-property set to MMddyyyy by the constructor; a null or any other string is stored
        /// as given.
        /// </summary>
        public string EndorsementDateFormat { get; set; }

        /// <summary>
        /// Enum-typed view of the BOFD endorsement setting, kept out of XML. It shares
        /// _bofdEndorsementType with the int property below, so a write through either one shows in
        /// both.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public BOFDEndorsementType BOFDEndorsement
        {
            get
            {
                return this._bofdEndorsementType;
            }
            set
            {
                this._bofdEndorsementType = value;
            }
        }

        /// <summary>
        /// Int-typed view that XML serialization reads and writes. The getter casts the enum to its
        /// number. The setter turns the number into text and parses it back with Enum.Parse, which
        /// accepts a numeric string even when no member has that value. For example, setting 2
        /// stores the member whose value is 2, or an unnamed value 2 if there is none, without
        /// error.
        /// </summary>
        public int BOFDEndorsementType
        {
            get
            {
                return (int)this._bofdEndorsementType;
            }
            set
            {
                this._bofdEndorsementType = (BOFDEndorsementType)Enum.Parse(typeof(BOFDEndorsementType), value.ToString());
            }
        }
        public string CaptureProfileName
        {
            get
            {
                return this._captureProfileName;
            }
            set
            {
                this._captureProfileName = value;
            }
        }
        public string InstitutionTR
        {
            get
            {
                return this._institutionTR;
            }
            set
            {
                this._institutionTR = value;
            }
        }
        public string InstitutionName
        {
            get
            {
                return this._institutionName;
            }
            set
            {
                this._institutionName = value;
            }
        }
        public string InstitutionContactPhone
        {
            get
            {
                return this._institutionContactPhone;
            }
            set
            {
                this._institutionContactPhone = value;
            }
        }
        public string MerchantName
        {
            get
            {
                return this._merchantName;
            }
            set
            {
                this._merchantName = value;
            }
        }
        public string MerchantContactPhone
        {
            get
            {
                return this._merchantContactPhone;
            }
            set
            {
                this._merchantContactPhone = value;
            }
        }
        public string Account
        {
            get
            {
                return this._account;
            }
            set
            {
                this._account = value;
            }
        }
        public string LocationName
        {
            get
            {
                return this._locationName;
            }
            set
            {
                this._locationName = value;
            }
        }
        public string LocationContactName
        {
            get
            {
                return this._locationContactName;
            }
            set
            {
                this._locationContactName = value;
            }
        }
        public string LocationContactPhone
        {
            get
            {
                return this._locationContactPhone;
            }
            set
            {
                this._locationContactPhone = value;
            }
        }
        public string PayeeEndorsementLine1
        {
            get
            {
                return this._payeeEndorsementLine1;
            }
            set
            {
                this._payeeEndorsementLine1 = value;
            }
        }
        public string PayeeEndorsementLine2
        {
            get
            {
                return this._payeeEndorsementLine2;
            }
            set
            {
                this._payeeEndorsementLine2 = value;
            }
        }
        public string PayeeEndorsementLine3
        {
            get
            {
                return this._payeeEndorsementLine3;
            }
            set
            {
                this._payeeEndorsementLine3 = value;
            }
        }
        public string PayeeEndorsementLine4
        {
            get
            {
                return this._payeeEndorsementLine4;
            }
            set
            {
                this._payeeEndorsementLine4 = value;
            }
        }
        public string PayeeEndorsementFontName
        {
            get
            {
                return this._payeeEndorsementFontName;
            }
            set
            {
                this._payeeEndorsementFontName = value;
            }
        }
        /// <summary>
        /// Font size and horizontal location are kept as strings, so no numeric check happens when
        /// they are set.
        /// </summary>
        public string PayeeEndorsementFontSize
        {
            get
            {
                return this._payeeEndorsementFontSize;
            }
            set
            {
                this._payeeEndorsementFontSize = value;
            }
        }
        public string PayeeEndorsementHorizontalLocation
        {
            get
            {
                return this._payeeEndorsementHorizontalLocation;
            }
            set
            {
                this._payeeEndorsementHorizontalLocation = value;
            }
        }
        /// <summary>
        /// Enum-typed twin of PayeeEndorsementType, kept out of XML; both read and write
        /// _payeeEndorsementType.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public PayeeEndorsementType PayeeEndorsement
        {
            get
            {
                return this._payeeEndorsementType;
            }
            set
            {
                this._payeeEndorsementType = value;
            }
        }

        /// <summary>
        /// Uses the same conversion as BOFDEndorsementType: a cast to int on read and Enum.Parse of
        /// the number's text on write, with unnamed numeric values accepted.
        /// </summary>
        public int PayeeEndorsementType
        {
            get
            {
                return (int)this._payeeEndorsementType;
            }
            set
            {
                this._payeeEndorsementType = (PayeeEndorsementType)Enum.Parse(typeof(PayeeEndorsementType), value.ToString());
            }
        }
        public string SequencePrefix
        {
            get
            {
                return this._sequencePrefix;
            }
            set
            {
                this._sequencePrefix = value;
            }
        }
        /// <summary>
        /// Clone copies this reference rather than the object, so a source and its clone share one
        /// analysis configuration and edits to its members show in both.
        /// </summary>
        public ImageQualityAnalysisConfiguration IqaConfiguration
        {
            get
            {
                return this._iqaConfiguration;
            }
            set
            {
                this._iqaConfiguration = value;
            }
        }
        public string CaptureUserName
        {
            get
            {
                return this._captureUserName;
            }
            set
            {
                this._captureUserName = value;
            }
        }
        /// <summary>
        /// This flag is stored apart from ScannedImagesFolder; nothing here requires the folder to
        /// be non-empty when the flag is true.
        /// </summary>
        public bool UseScannedImagesFolder
        {
            get
            {
                return this._useScannedImagesFolder;
            }
            set
            {
                this._useScannedImagesFolder = value;
            }
        }
        public string ScannedImagesFolder
        {
            get
            {
                return this._scannedImagesFolder;
            }
            set
            {
                this._scannedImagesFolder = value;
            }
        }
        public string InstitutionCity
        {
            get
            {
                return this._institutionCity;
            }
            set
            {
                this._institutionCity = value;
            }
        }
        public string InstitutionState
        {
            get
            {
                return this._institutionState;
            }
            set
            {
                this._institutionState = value;
            }
        }
        public bool EnableVirtualTellerStamp
        {
            get
            {
                return this._enableVirtualTellerStamp;
            }
            set
            {
                this._enableVirtualTellerStamp = value;
            }
        }
        public bool EnableBlankRearImage
        {
            get
            {
                return this._enableBlankRearImage;
            }
            set
            {
                this._enableBlankRearImage = value;
            }
        }
        public bool IsRiskReviewEnabled
        {
            get
            {
                return this._isRiskReviewEnabled;
            }
            set
            {
                this._isRiskReviewEnabled = value;
            }
        }
        /// <summary>
        /// Auto-properties default to false.
        /// </summary>
        public bool EnterpriseDuplicateItemCriticalError { get; set; }
        public bool EnterpriseDuplicateCheckingEnabled { get; set; }

        /// <summary>
        /// Constant token strings in angle brackets, nested so that callers reach them as
        /// DeviceConfiguration.EndorsementKeys. This class never substitutes them into the
        /// endorsement lines itself.
        /// </summary>
        public class EndorsementKeys
        {
            public const string CDate = "<CDATE>";
            public const string InstitutionTR = "<InstitutionTR>";
            public const string ProcessingDate = "<ProcessingDate>";
            public const string DeviceId = "<DeviceId>";
            public const string SEQUENCE = "<SEQUENCE>";
        }

        /// <summary>
        /// Set to ItemColorDepth.Auto by the constructor, so a new instance starts at Auto rather
        /// than at the enum's zero value.
        /// </summary>
        public ItemColorDepth CaptureType { get; set; }

        /// <summary>
        /// SequenceConfiguration is deep-copied when present and stays null otherwise;
        /// IqaConfiguration and Zip are shared by reference.
        /// </summary>
        public override object Clone()
        {
            // The copy begins with constructor and initializer defaults, and each assignment below
            // overwrites one of them with the source's value.
            DeviceConfiguration configuration = new DeviceConfiguration();
            configuration.BankParmsDirectory = this.BankParmsDirectory;
            configuration.CaptureDeviceLibrary = this.CaptureDeviceLibrary;
            configuration.DataDirectory = this.DataDirectory;
            configuration.DownStreamDream = this.DownStreamDream;
            configuration.DupChecking = this.DupChecking;
            configuration.DupCheckingHistorySize = this.DupCheckingHistorySize;
            configuration.EndorsementLine1 = this.EndorsementLine1;
            configuration.EndorsementLine2 = this.EndorsementLine2;
            configuration.EndorsementLine3 = this.EndorsementLine3;
            // Id and Version are inherited from ConfigurationBase and are copied here along with
            // this class's own settings.
            configuration.Id = this.Id;
            configuration.InlineDream = this.InlineDream;
            configuration.Institution = this.Institution;
            configuration.Iqa = this.Iqa;
            configuration.Iqa1CriticalError = this.Iqa1CriticalError;
            configuration.Iqa2CriticalError = this.Iqa2CriticalError;
            configuration.DuplicateItemCriticalError = this.DuplicateItemCriticalError;
            configuration.RecognitionCriticalError = this.RecognitionCriticalError;
            configuration.IsRiskReviewEnabled = this.IsRiskReviewEnabled;
            configuration.EnterpriseDuplicateItemCriticalError = this.EnterpriseDuplicateItemCriticalError;
            configuration.EnterpriseDuplicateCheckingEnabled = this.EnterpriseDuplicateCheckingEnabled;
            configuration.RearEndorsement = this.RearEndorsement;
            configuration.SequenceConfiguration = this.SequenceConfiguration == null ? null : (CaptureSequenceConfiguration)this.SequenceConfiguration.Clone();
            configuration.SortPatternId = this.SortPatternId;
            configuration.Version = this.Version;
            configuration.Zip = this.Zip;
            configuration.IqaConfiguration = this.IqaConfiguration;
            // Copied through the int property, so the value makes an Enum.Parse round trip rather
            // than a direct field copy; the resulting enum value is the same.
            configuration.BOFDEndorsementType = this.BOFDEndorsementType;
            configuration.CaptureProfileName = this.CaptureProfileName;
            configuration.InstitutionTR = this.InstitutionTR;
            configuration.InstitutionName = this.InstitutionName;
            configuration.InstitutionContactPhone = this.InstitutionContactPhone;
            configuration.MerchantName = this.MerchantName;
            configuration.MerchantContactPhone = this.MerchantContactPhone;
            // Makes the same round trip through the int property as the BOFD setting above.
            configuration.PayeeEndorsementType = this.PayeeEndorsementType;
            configuration.LocationName = this.LocationName;
            configuration.LocationContactName = this.LocationContactName;
            configuration.LocationContactPhone = this.LocationContactPhone;
            configuration.PayeeEndorsementFontName = this.PayeeEndorsementFontName;
            configuration.PayeeEndorsementHorizontalLocation = this.PayeeEndorsementHorizontalLocation;
            configuration.PayeeEndorsementFontSize = this.PayeeEndorsementFontSize;
            configuration.PayeeEndorsementLine1 = this.PayeeEndorsementLine1;
            configuration.PayeeEndorsementLine2 = this.PayeeEndorsementLine2;
            configuration.PayeeEndorsementLine3 = this.PayeeEndorsementLine3;
            configuration.PayeeEndorsementLine4 = this.PayeeEndorsementLine4;
            configuration.Account = this.Account;
            configuration.SequencePrefix = this.SequencePrefix;
            configuration.CaptureUserName = this.CaptureUserName;
            configuration.UseScannedImagesFolder = this.UseScannedImagesFolder;
            configuration.ScannedImagesFolder = this.ScannedImagesFolder;
            configuration.CaptureType = this.CaptureType;
            configuration.EndorsementDateFormat = this.EndorsementDateFormat;
            configuration.InstitutionCity = this.InstitutionCity;
            configuration.InstitutionState = this.InstitutionState;
            configuration.EnableVirtualTellerStamp = this.EnableVirtualTellerStamp;
            configuration.EnableBlankRearImage = this.EnableBlankRearImage;
            return configuration;
        }
    }
}
