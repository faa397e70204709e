/*
 * Carries the header data of one deposit as read-write properties: identifiers, source, dates,
 * account, approval and status flags. Nearly every member is a plain stored value whose default
 * comes from its field initializer. DepositTotal is the exception, because it forces precision 15
 * on what it stores, while FormatedTotal reads back the formatted total. Nothing here keeps
 * members consistent with one another, so ItemCount, DebitCount, CreditCount and DepositTotal hold
 * only what callers assign.
 */
namespace Syrinex.Direct
{
    using Syrinex.Direct.Collections;
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// Subset of properties from Capture Metadatabase Capture table
    /// </summary>
    [Serializable]
    [DebuggerDisplay("DepositId={DepositId} ItemCount={ItemCount} SourceName={SourceName} DepositTotal={DepositTotal} CapturedProcessingDate={CapturedProcessingDate}")]
    [XmlType(Namespace = DirectNamespace.Direct)]
    [XmlInclude(typeof(Syrinex.Direct.Utility.MerchantTransmission))]
    public class Deposit
    {
        private int _itemCount = 0;
        private DateTime _branchReceivedDate;
        private DateTime _transmissionDate;
        /// <summary>
        /// Shared by every Deposit in the process. Being static, XmlSerializer does not write it,
        /// and the DepositTotal setter does not read it.
        /// </summary>
        private static int _defaultPrecision = 12;
        private bool _isCancelled = false;

        /// <summary>
        /// The 0 goes through the DepositTotal setter, so a new deposit's total already has
        /// precision 15.
        /// </summary>
        public Deposit()
        {
            DepositTotal = 0;
        }
        private int _debitCount = 0;
        private int _creditCount = 0;
        private string _depositDescripiton;
        public int DebitCount
        {
            get { return _debitCount; }
            set { _debitCount = value; }
        }

        public int CreditCount
        {
            get { return _creditCount; }
            set { _creditCount = value; }
        }
        string _institutionName = string.Empty;
        public string InstitutionName
        {
            get { return _institutionName; }
            set { _institutionName = value; }
        }

        string _defaultRoutingNumber = string.Empty;
        public string DefaultRoutingNumber
        {
            get { return _defaultRoutingNumber; }
            set { _defaultRoutingNumber = value; }
        }

        public string DepositDescription
        {
            get { return _depositDescripiton; }
            set { _depositDescripiton = value; }
        }

        public static int DefaultPrecision
        {
            get { return _defaultPrecision; }
            set { _defaultPrecision = value; }
        }

        /// <summary>
        /// The setter sets Precision to 15 on the incoming value before storing it, whatever
        /// DefaultPrecision holds. The getter returns the stored value as is.
        /// </summary>
        public EvvaDex.Currency DepositTotal
        {
            get { return _depositTotal; }
            set { value.Precision = 15; _depositTotal = value; }
        }

        /// <summary>
        /// Both dictionaries stay null until assigned, since the constructor does not create them;
        /// check before use.
        /// </summary>
        public CaptureFieldDictionary CustomFieldsDictionary
        {
            get { return _customFieldsDict; }
            set { _customFieldsDict = value; }
        }

        public CaptureFieldDictionary DepositDetails
        {
            get { return _depositDetails; }
            set { _depositDetails = value; }
        }

        /// <summary>
        /// The Guid identifiers in this class start as Guid.Empty, not a fresh Guid, until a caller
        /// assigns one.
        /// </summary>
        public Guid DepositId
        {
            get { return _depositId; }
            set { _depositId = value; }
        }

        private Guid _depositId = Guid.Empty;
        public string CaptureSequenceBase
        {
            get { return _captureSequenceBase; }
            set { _captureSequenceBase = value; }
        }
        private string _captureSequenceBase = string.Empty;

        public string SequenceBase
        {
            get { return _sequenceBase; }
            set { _sequenceBase = value; }
        }
        private string _sequenceBase = string.Empty;

        /// <summary>
        /// A stored number only; nothing in this class counts items to keep it in step.
        /// </summary>
        public int ItemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }

        public string ApplicationName
        {
            get { return _applicationName; }
            set { _applicationName = value; }
        }

        private string _applicationName = string.Empty;

        public Guid InstitutionId
        {
            get { return _institutionId; }
            set { _institutionId = value; }
        }
        private Guid _institutionId = Guid.Empty;

        public Guid DepositGroupId
        {
            get { return _depositGroupId; }
            set { _depositGroupId = value; }
        }
        private Guid _depositGroupId = Guid.Empty;

        public string SourceGroup
        {
            get { return _sourceGroup; }
            set { _sourceGroup = value; }
        }
        private string _sourceGroup = string.Empty;

        public string SourceName
        {
            get { return _sourceName; }
            set { _sourceName = value; }
        }
        private string _sourceName = string.Empty;

        public string SourceLocation
        {
            get { return _sourceLocation; }
            set { _sourceLocation = value; }
        }
        private string _sourceLocation = string.Empty;

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }
        private string _username = string.Empty;

        public DateTime CapturedProcessingDate
        {
            get { return _capturedProcessingDate; }
            set { _capturedProcessingDate = value; }
        }
        /// <summary>
        /// Both processing dates default to the local DateTime.Now at construction, including the
        /// time of day. BranchReceivedDate and TransmissionDate instead default to
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _capturedProcessingDate = DateTime.Now;

        public DateTime CurrentProcessingDate
        {
            get { return _currentProcessingDate; }
            set { _currentProcessingDate = value; }
        }
        private DateTime _currentProcessingDate = DateTime.Now;

        public DateTime BranchReceivedDate
        {
            get { return _branchReceivedDate; }
            set { _branchReceivedDate = value; }
        }

        public DateTime TransmissionDate
        {
            get { return _transmissionDate; }
            set { _transmissionDate = value; }
        }

        public bool IsCancelled
        {
            get
            {
                return _isCancelled;
            }
            set
            {
                _isCancelled = value;
            }
        }

        public string CustomFields
        {
            get { return _customFields; }
            set { _customFields = value; }
        }
        private string _customFields = string.Empty;

        public bool FailedExport
        {
            get { return _failedExport; }
            set { _failedExport = value; }
        }
        private EvvaDex.Currency _depositTotal;
        private string _formatedAmount;

        /// <summary>
        /// The getter formats the current DepositTotal on each read, so the text follows the total.
        /// </summary>
        public string FormatedTotal
        {
            get { return _depositTotal.ToString(); }
            set { _formatedAmount = value; }
        }
        private CaptureFieldDictionary _customFieldsDict;
        private CaptureFieldDictionary _depositDetails;
        private bool _failedExport;

        public string WorkTypeName
        {
            get { return _workTypeName; }
            set { _workTypeName = value; }
        }

        private string _workTypeName = string.Empty;

        /// <summary>
        /// Unlike most strings here, the account name and number default to null rather than empty.
        /// </summary>
        public string DepositAccountName
        {
            get { return _depositAccountName; }
            set { _depositAccountName = value; }
        }

        public string DepositAccount
        {
            get { return _depositAccount; }
            set { _depositAccount = value; }
        }

        private string _depositAccountName;
        private string _depositAccount;

        private bool _amountlimitExceeded = false;
        public bool AmountLimitExceeded
        {
            get { return _amountlimitExceeded; }
            set { _amountlimitExceeded = value; }
        }

        private int _deviceIdLength = 0;
        public int DeviceIdLength
        {
            get { return _deviceIdLength; }
            set { _deviceIdLength = value; }
        }

        private bool _autoSubmitted = false;
        public bool AutoSubmitted
        {
            get { return _autoSubmitted; }
            set { _autoSubmitted = value; }
        }
        private string _createdBy = string.Empty;
        public string CreatedBy
        {
            get { return _createdBy; }
            set { _createdBy = value; }
        }

        private Guid _depositAccountId = Guid.Empty;
        public Guid DepositAccountId
        {
            get { return _depositAccountId; }
            set { _depositAccountId = value; }
        }

        private bool _queued;
        public bool Queued
        {
            get { return _queued; }
            set { _queued = value; }
        }

        private bool _approvalEnabled;
        public bool ApprovalEnabled
        {
            get { return _approvalEnabled; }
            set { _approvalEnabled = value; }
        }

        /// <summary>
        /// Starts at the enum's zero value. The EditFlags Has extension reports a flag only when
        /// all its bits are set.
        /// </summary>
        public EditFlags EditFlags { get; set; }

        private Guid _approvalProfileId = Guid.Empty;
        public Guid ApprovalProfileId
        {
            get { return _approvalProfileId; }
            set { _approvalProfileId = value; }
        }

        private string _approvalProfileName = string.Empty;
        public string ApprovalProfileName
        {
            get { return _approvalProfileName; }
            set { _approvalProfileName = value; }
        }
    }
}
