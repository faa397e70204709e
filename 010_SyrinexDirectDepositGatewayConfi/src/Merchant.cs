using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// A class that contains all the customized settings for a merchant
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ConfigurationObjectBase.Namespace)]
    [DebuggerDisplay("MerchantId={MerchantId} DisplayName={DisplayName} MerchantGroupId={MerchantGroupId} CreatedDate={CreatedDate} FirstTransmissionDate={FirstTransmissionDate}")]
    public class Merchant : ConfigurationObjectBase
    {
        #region property accessors
        /// <summary>
        /// Unique identifier for this merchant instance
        /// </summary>  
        /// <value>GUID</value>
        public Guid MerchantId { get { return _merchantId; } set { _merchantId = value; } }
        /// <summary>
        /// Merchant name.
        /// </summary>
        public string DisplayName { get { return _merchantDisplayName; } set { _merchantDisplayName = value; } }
        /// <summary>
        /// Number identifying the merchant.
        /// </summary>
        public int MerchantNumber { get { return _merchantNumber; } set { _merchantNumber = value; } }
        /// <summary>
        /// A way to physically identify the merchant in case they are the source of deposited items.
        /// </summary>
        public string TaxId { get { return _taxId; } set { _taxId = value; } }
        /// <summary>
        /// A brief description of the merchant.
        /// </summary>
        public string Description { get { return _description; } set { _description = value; } }
        /// <summary>
        /// A unique identifier for the merchant group to which this merchant belongs.
        /// </summary>
        /// <value>GUID</value>
        public Guid MerchantGroupId { get { return _merchantGroupId; } set { _merchantGroupId = value; } }
        /// <summary>
        /// A unique identifier for the configuration that defines how items are captured and uploaded.
        /// </summary>
        /// <value>GUID</value>
        public Guid MerchantIqaConfigurationId { get { return _merchantIqaConfigurationId; } set { _merchantIqaConfigurationId = value; } }
        /// <summary>
        /// A unique identifier for the configuration that defines how items are captured and uploaded via the Web.
        /// </summary>
        /// <value>GUID</value>
        public Guid MerchantWebIqaConfigurationId { get { return _merchantWebIqaConfigurationId; } set { _merchantWebIqaConfigurationId = value; } }
        /// <summary>
        /// A unique identifier for the configuration that defines how items are captured.
        /// </summary>
        /// <value>GUID</value>
        public Guid MerchantCaptureConfigurationId { get { return _merchantCaptureConfigurationId; } set { _merchantCaptureConfigurationId = value; } }
        /// <summary>
        /// A unique identifier for the configuration that defines how items are captured via the Web.
        /// </summary>
        /// <value>GUID</value>
        public Guid MerchantWebCaptureConfigurationId { get { return _merchantWebCaptureConfigurationId; } set { _merchantWebCaptureConfigurationId = value; } }
        /// <summary>
        /// A bitmask of the available roles to which Web users accounts attached to this merchant can be assigned
        /// </summary>
        public int AccessibleMerchantRoles { get { return _merchantWebUserRoleIds; } set { _merchantWebUserRoleIds = value; } }
        /// <summary>
        /// A unique identifier for the configuration that defines how items are displayed.
        /// </summary>
        /// <value>GUID</value>
        public Guid MerchantDisplayConfigurationId { get { return _merchantDisplayConfigurationId; } set { _merchantDisplayConfigurationId = value; } }
        /// <summary>
        /// A unique identifier for the configuration that defines how items are displayed via the Web.
        /// </summary>
        /// <value>GUID</value>
        public Guid MerchantWebDisplayConfigurationId { get { return _merchantWebDisplayConfigurationId; } set { _merchantWebDisplayConfigurationId = value; } }
        ///<summary>
        ///Amount limits for deposits of the various comparison types
        ///</summary>
        public DepositAmountLimits AmountLimits { get { return _amountLimits; } set { _amountLimits = value; } }
        /// <summary>
        /// A unique identifier for the configuration that defines how items are inherited.
        /// </summary>
        /// <value>GUID</value>
        public Guid InheritedMerchantIqaConfigurationId
        {
            get
            {
                return _inheritedMerchantIqaConfigurationId;
            }
            set
            {
                _inheritedMerchantIqaConfigurationId = value;
            }
        }
        /// <summary>
        /// A unique identifier for the configuration that defines how items are inherited via the Web.
        /// </summary>
        /// <value>GUID</value>
        public Guid InheritedMerchantWebIqaConfigurationId
        {
            get
            {
                return _inheritedMerchantWebIqaConfigurationId;
            }
            set
            {
                _inheritedMerchantWebIqaConfigurationId = value;
            }
        }

        /// <summary>
        /// A unique identifier for the configuration that defines how items are inherited.
        /// </summary>
        /// <value>GUID</value>
        public Guid InheritedMerchantCaptureConfigurationId
        {
            get
            {
                return _inheritedMerchantCaptureConfigurationId;
            }
            set
            {
                _inheritedMerchantCaptureConfigurationId = value;
            }
        }
        /// <summary>
        /// A unique identifier for the configuration that defines how items are inherited via the Web.
        /// </summary>
        /// <value>GUID</value>
        public Guid InheritedMerchantWebCaptureConfigurationId
        {
            get
            {
                return _inheritedMerchantWebCaptureConfigurationId;
            }
            set
            {
                _inheritedMerchantWebCaptureConfigurationId = value;
            }
        }
        /// <summary>
        /// A bitmask of the inherited available roles to which Web users accounts attached to this merchant can be assigned
        /// </summary>
        public int InheritedAccessibleMerchantRoles { get { return _inheritedMerchantWebUserRoleIds; } set { _inheritedMerchantWebUserRoleIds = value; } }
        /// <summary>
        /// A unique identifier for the configuration that defines how items are inherited.
        /// </summary>
        /// <value>GUID</value>
        public Guid InheritedMerchantDisplayConfigurationId
        {
            get
            {
                return _inheritedMerchantDisplayConfigurationId;
            }
            set
            {
                _inheritedMerchantDisplayConfigurationId = value;
            }
        }
        /// <summary>
        /// A unique identifier for the configuration that defines how items are inherited via the Web.
        /// </summary>
        /// <value>GUID</value>
        public Guid InheritedMerchantWebDisplayConfigurationId
        {
            get
            {
                return _inheritedMerchantWebDisplayConfigurationId;
            }
            set
            {
                _inheritedMerchantWebDisplayConfigurationId = value;
            }
        }
        /// <summary>
        /// The value of the DepositGroupId GUID to which the merchant inherits a value.
        /// </summary>
        public Guid InheritedDepositGroupId { get { return _inheritedDepositGroupId; } set { _inheritedDepositGroupId = value; } }
        /// <summary>
        /// The value of the DeploymentGroup GUID to which the merchant inherits a value.
        /// </summary>
        public Guid InheritedDeploymentGroupId
        {
            get
            {
                return _inheritedDeploymentGroupId;
            }
            set
            {
                _inheritedDeploymentGroupId = value;
            }
        }
        /// <summary>
        /// Object that indicates which properties of this merchant inherit their values from the DepositGroup
        /// </summary>
        public InheritableOptions InheritableOptions { get { return _inheritableOptions; } set { _inheritableOptions = value; } }
        /// <summary>
        /// Object that indicates which properties of this accounts inherit their values from this merchant.
        /// </summary>
        public InheritableOptions AccountInheritableOptions { get { return _accountInheritableOptions; } set { _accountInheritableOptions = value; } }
        ///<summary>
        ///Amount limits for deposits of the various comparison types
        ///</summary>
        public DepositAmountLimits InheritedAmountLimits { get { return _inheritedAmountLimits; } set { _inheritedAmountLimits = value; } }
        /// <summary>
        /// Unique identifier of the deposit group to which this merchant belongs.
        /// </summary>
        /// <value>GUID</value>
        public Guid DepositGroupId { get { return _depositGroupId; } set { _depositGroupId = value; } }
        
        /// <summary>
        /// Unique identifier of the deployment group to which this merchant belongs.
        /// </summary>
        /// <value>GUID</value>
        public Guid DeploymentGroupId { get { return _deploymentGroupId; } set { _deploymentGroupId = value; } }
        /// <summary>
        /// Used to identify whether the merchant is disabled. 
        /// </summary>
        public bool Disabled { get { return _disabled; } set { _disabled = value; } }
        /// <summary>
        /// The new value of the LogicallyDeleted flag for this merchant. It will be NULL if not specified.
        /// </summary>
        public bool? LogicallyDeleted { get { return _logicallyDeleted; } set { _logicallyDeleted = value; } }
        /// <summary>
        /// Indicates the count of scanners to order/own. This can be zero, and should be if the merchant uses a scanner from another vendor.
        /// </summary>
        public int Licenses { get { return _licenses; } set { _licenses = value; } }
        /// <summary>
        /// The date/time that the merchant was live. Generally correlates to the first upload or logon.
        /// </summary>
        public DateTime? MerchantLiveDate { get { return _merchantLiveDate; } set { _merchantLiveDate = value; } }
        /// <summary>
        /// Primary contact information as specified by the merchant. This information will be updated in Direct for Administrators when available.
        /// </summary>
        public CustomerContact PrimaryContact { get { return _primaryContact; } set { _primaryContact = value; } }
        /// <summary>
        /// Billing address for this merchant.
        /// </summary>
        public CustomerAddress PrimaryAddress { get { return _primaryAddress; } set { _primaryAddress = value; } }
        /// <summary>
        /// Collection of all scanners owned and operated by this merchant.
        /// </summary>
        public List<Scanner> Scanners { get { return _scanners; } set { _scanners = value; } }
        /// <summary>
        /// Collection of all accounts to which deposits can be sent.
        /// </summary>
        public List<MerchantAccount> Accounts
        {
            get
            {
                return _accounts;
            }
            set
            {
                _accounts = value;
            }
        }
        /// <summary>
        /// Collection of scanner orders and scanners that are  owned by the merchant, or that the merchant has ordered.
        /// </summary>
        public List<ScannerOrder> ScannerOrders { get { return _scannerOrders; } set { _scannerOrders = value; } }
        /// <summary>
        /// The EFT originating Transit Routing number.
        /// </summary>
        public string OriginatingTR { get { return _originatingTR; } set { _originatingTR = value; } }
        /// <summary>
        /// The routing number printed on the physical deposit ticket.
        /// </summary>
        public string DepositTicketRoutingNumber { get { return _depositTicketRoutingNumber; } set { _depositTicketRoutingNumber = value; } }
        /// <summary>
        /// The tran code printed on the physical deposit ticket for the customer's primary checking account.
        /// </summary>
        public string DepositTicketTranCode { get { return _depositTicketTranCode; } set { _depositTicketTranCode = value; } }
        /// <summary>
        /// The serial number printed on the physical deposit ticket for the customer's primary checking account.
        /// </summary>
        public string DepositTicketSerial { get { return _depositTicketSerial; } set { _depositTicketSerial = value; } }
        /// <summary>
        /// The account number printed on the physical deposit ticket.
        /// </summary>
        public string DepositTicketAccountField { get { return _depositTicketAccountField; } set { _depositTicketAccountField = value; } }
        public string DepositTicketItemTypeName { get { return _depositTicketItemTypeName; } set { _depositTicketItemTypeName = value; } }
        public Guid DepositCustomFieldGroupId { get { return _depositCustomFieldGroupId; } set { _depositCustomFieldGroupId = value; } }
        /// <summary>
        /// A unique identifier for the custom field group represents the list of batch time custom fields
        /// </summary>
        public Guid BatchCustomFieldGroupId
        {
            get { return _batchCustomFieldGroupId; }
            set
            {
                _batchCustomFieldGroupId = value;
                // Marks this member as explicitly assigned, so
                // IsPropertySet(BatchCustomFieldGroupId) can tell a deliberately set Guid.Empty
                // from one never touched; the XmlSerializer also goes through this setter on
                // deserialization.
                SetProperty(PropertyFlags.BatchCustomFieldGroupId);
            }
        }
        /// <summary>
        ///A unique identifier for the custom field group represents the list of coupon custom fields
        /// </summary>
        public Guid CouponCustomFieldGroupId { get { return _couponCustomFieldGroupId; } set { _couponCustomFieldGroupId = value; } }
        /// <summary>
        /// A unique identifier for the custom field group represents the list of item custom fields
        /// </summary>
        public Guid ItemCustomFieldGroupId { get { return _itemCustomFieldGroupId; } set { _itemCustomFieldGroupId = value; } }
        /// <summary>
        /// Collection of custom fields that collect data at the deposit level.
        /// </summary>
        public List<CustomField> DepositCustomFields { get { return _depositCustomFields; } set { _depositCustomFields = value; } }
        /// <summary>
        /// Collection of custom fields that collect data at the batch level.
        /// </summary>
        public List<CustomField> BatchCustomFields { get { return _batchCustomFields; } set { _batchCustomFields = value; } }
        /// <summary>
        /// Collection of custom fields that collect data at the item level.
        /// </summary>
        public List<CustomField> ItemCustomFields { get { return _itemCustomFields; } set { _itemCustomFields = value; } }
        /// <summary>
        /// Collection of all custom field groups accessible by this merchant.
        /// </summary>
        public CustomFieldGroupEx CustomFieldsInherited { get { return _customFieldsInherited; } set { _customFieldsInherited = value; } }

        /// <summary>
        /// Collection of all custom field groups defined in this merchant node (not inherited).
        /// </summary>
        public CustomFieldGroupEx AllLevelCustomFields
        {
            get
            {
                return _allLevelCustomFields;
            }
            set
            {
                _allLevelCustomFields = value;
                // Records assignment in the flag set; a null assigned here still counts as set, so
                // the flag means "was assigned", not "has content".
                SetProperty(PropertyFlags.AllLevelCustomFields);
            }
        }
        /// <summary>
        /// The date and time the merchant was created.
        /// </summary>
        public DateTime? CreatedDate { get { return _createdDate; } set { _createdDate = value; } }
        /// <summary>
        /// The user or DGW instance that added the merchant. This is a reserved/system field. It is intended to be read-only although not yet so implemented. Please do not modify this property.
        /// </summary>
        public string CreatedBy { get { return _createdBy; } set { _createdBy = value; } }
        /// <summary>
        /// The user or DGW instance that last modified the merchant. This is a reserved/system field. It is intended to be read-only although not yet so implemented. Please do not modify this property.
        /// </summary>
        public string LastModifiedBy { get { return _lastModifiedBy; } set { _lastModifiedBy = value; } }
        /// <summary>
        /// Assigning through this property sets the PayeeEndorsement flag, but
        /// ReadPayeeEndorsementFromXml writes the field directly and leaves the flag untouched.
        /// </summary>
        public PayeeEndorsement PayeeEndorsementConfig { get { return _payeeEndorsement; } set { _payeeEndorsement = value; SetProperty(PropertyFlags.PayeeEndorsement); } }
        /// <summary>
        /// Returns false instead of throwing when the XML cannot be parsed; on failure the previous
        /// PayeeEndorsement value is kept because the field is only assigned after a successful
        /// parse.
        /// </summary>
        public bool ReadPayeeEndorsementFromXml(string xml)
        {
            try
            {
                _payeeEndorsement = XmlFactory.FromXmlString<PayeeEndorsement>(xml);
            } 
            catch 
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Serializes the current PayeeEndorsement object through XmlFactory; it is the counterpart
        /// of ReadPayeeEndorsementFromXml.
        /// </summary>
        public String WritePayeeEndorsementToXml()
        {
            return XmlFactory.ToXmlString(_payeeEndorsement);
        }
        /// <summary>
        /// Ignored by XML serialization so the enum is carried only once, as the integer
        /// PayeeEndorsementType below; both properties share the same backing field.
        /// </summary>
        [XmlIgnore]
        public PayeeEndorsementType PayeeEndorsement
        {
            get
            {
                return _payeeEndorsementType;
            }
            set
            {
                _payeeEndorsementType = value;
            }
        }
        /// <summary>
        /// Integer view of the endorsement type used for serialization. The setter goes through
        /// Enum.Parse on the decimal text, so any integer is accepted even without a named member,
        /// e.g. 2 becomes (PayeeEndorsementType)2.
        /// </summary>
        public int PayeeEndorsementType
        {
            get
            {
                return (int)_payeeEndorsementType;
            }
            set
            {
                _payeeEndorsementType = (PayeeEndorsementType)Enum.Parse(typeof(PayeeEndorsementType), value.ToString());
            }
        }
        public bool DisableNotification
        {
            get
            {
                return _disableNotification;
            }
            set
            {
                _disableNotification = value;
                // Flagged so an explicitly assigned false can be told apart from the default
                // false.
                SetProperty(PropertyFlags.DisableNotification);
            }
        }
        public string BillingAccount
        {
            get
            {
                return _billingAccount;
            }
            set
            {
                _billingAccount = value;
                // Only BillingAccount raises the Billing flag; assigning BillingOrganization alone
                // leaves it unset.
                SetProperty(PropertyFlags.Billing);
            }
        }
        public string BillingOrganization { get { return _billingOrganization; } set { _billingOrganization = value; } }
        public bool BatchEnabled
        {
            get
            {
                return _batchEnabled;
            }
            set
            {
                _batchEnabled = value;
                // Only BatchEnabled raises the Batching flag; BatchTicketItemTypeName,
                // AutoGenerateBatchTickets and AutoGenerateBatchSize do not.
                SetProperty(PropertyFlags.Batching);
            }
        }
        public string BatchTicketItemTypeName
        {
            get
            {
                return _batchTicketItemTypeName;
            }
            set
            {
                _batchTicketItemTypeName = value;
            }
        }

        public bool AutoGenerateBatchTickets
        {
            get
            {
                return _autoGenerateBatchTickets;
            }
            set
            {
                _autoGenerateBatchTickets = value;
            }
        }

        public int AutoGenerateBatchSize
        {
            get
            {
                return _autoGenerateBatchSize;
            }
            set
            {
                _autoGenerateBatchSize = value;
            }
        }
        /// <summary>
        /// Collection of export templates that push data to clients.
        /// </summary>
        public List<ClientExportTemplate> ExportTemplates { get { return _exportTemplates; } set { _exportTemplates = value; } }
        public string ACHCompanyName
        {
            get
            {
                return _achCompanyName;
            }
            set
            {
                _achCompanyName = value;
                // Only ACHCompanyName raises the ACH flag; the other ACH fields below are plain
                // assignments and do not mark the group as set.
                SetProperty(PropertyFlags.ACH);
            }
        }
        public string ACHCompanyID { get { return _achCompanyID; } set { _achCompanyID = value; } }
        public string ACHCompanyEntryDescription { get { return _achCompanyEntryDescription; } set { _achCompanyEntryDescription = value; } }
        public string ACHCompanyDiscretionaryData { get { return _achCompanyDiscretionaryData; } set { _achCompanyDiscretionaryData = value; } }
        public bool DepositApprovalEnabled { get { return _depositApprovalEnabled; } set { _depositApprovalEnabled = value; } }
        public bool EnforceCouponReconciliation { get { return _enforceCouponReconciliation; } set { _enforceCouponReconciliation = value; } }
        public bool EnableCouponCapture { get { return _enableCouponCapture; } set { _enableCouponCapture = value; } }
        /// <summary>
        /// Constraints limiting the number of custom fields that can be assigned to deposits.
        /// </summary>
        public CustomFieldLimits CustomFieldLimits { get { return _customFieldLimits; } set { _customFieldLimits = value; } }
        /// <summary>
        /// The number of fields collected at the deposit level by the terminal
        /// </summary>
        public int DepositCustomFieldCount { get { return _depositCustomFieldCount; } set { _depositCustomFieldCount = value; } }
        /// <summary>
        /// The number of fields collected at the item level by the terminal
        /// </summary>
        public int ItemCustomFieldCount { get { return _itemCustomFieldCount; } set { _itemCustomFieldCount = value; } }
        /// <summary>
        /// The number of fields collected at the batch level by the terminal
        /// </summary>
        public int BatchCustomFieldCount { get { return _batchCustomFieldCount; } set { _batchCustomFieldCount = value; } }
        /// <summary>
        /// The number of fields collected at the coupon level by the terminal
        /// </summary>
        public int CouponCustomFieldCount { get { return _couponCustomFieldCount; } set { _couponCustomFieldCount = value; } }
        /// <summary>
        ///  Represents the Historical Deposit limit for subsequent history request by customers.
        /// </summary>
        public int DepositHistoryDayLimit
        {
            get
            {
                return _depositHistoryDayLimit;
            }
            set
            {
                _depositHistoryDayLimit = value;
            }
        }
        /// <summary>
        /// When set this custom field will be updated on each upload with the most recent IP address of the DeployedDevice that uploaded the deposit.
        /// </summary>
        public string LocationTrackingField { get { return _locationTrackingField; } set { _locationTrackingField = value; } }
        /// <summary>
        /// A unique identifier of the approval profile to which this merchant is subscribed.
        /// </summary>
        public Guid? ApprovalProfileId { get { return _approvalProfileId; } set { _approvalProfileId = value; } }
        /// <summary>
        /// the approval profile pointed to by the DepositGroup from which this merchant inherits when its own is not set
        /// </summary>
        public Guid InheritedApprovalProfileId { get { return _inheritedApprovalProfileId; } set { _inheritedApprovalProfileId = value; } }
        /// <summary>
        /// specifies if the merchant is enabled for merchant edit of MICR line
        /// </summary>
        public bool MICREditEnabled { get { return _micrEditEnabled; } set { _micrEditEnabled = value; } }
        /// <summary>
        /// AmountLimitExceptionReport unique to Merchant
        /// </summary>
        public bool AmountLimitExceptionReportEnabled { get { return _amountLimitExceptionReportEnabled; } set { _amountLimitExceptionReportEnabled = value; } }
        /// <summary>
        /// The date and time of the first item upload by the merchant. This information should be refreshed on each logon and on each upload.
        /// </summary>
        public DateTime? FirstTransmissionDate { get; set; }

        public NativeAuthentication NativeAuthentication { get { return _nativeAuthentication; } set { _nativeAuthentication = value; } }
        public bool HasLockedAccounts { get { return _hasLockedAccounts; } set { _hasLockedAccounts = value; } }
        public bool MfaOutOfBand { get { return _mfaOutOfBand; } set { _mfaOutOfBand = value; } }
        public DateTime SurveyStartDate { get { return _surveyStartDate; } set { _surveyStartDate = value; } }
        public IntervalType SurveyInterval { get { return _surveyInterval; } set { _surveyInterval = value; } }
        public DateTime AuditStartDate { get { return _auditStartDate; } set { _auditStartDate = value; } }
        public List<MerchantAuditHistory> MerchantAuditHistories { get { return _merchantAuditHistories; } set { _merchantAuditHistories = value; } }
        public List<Subscription> MerchantSubscriptions { get { return _subscriptions; } set { _subscriptions = value; } }
        public bool FrankingEnabled { get { return _frankingEnabled; } set { _frankingEnabled = value; } }
        #endregion
        #region fields
        private int _merchantNumber;
        private Guid _merchantId = Guid.Empty;
        private string _merchantDisplayName = string.Empty;
        private string _taxId = string.Empty;
        private string _description = string.Empty;
        private Guid _merchantGroupId = Guid.Empty;
        private Guid _merchantIqaConfigurationId = Guid.Empty;
        private Guid _merchantWebIqaConfigurationId = Guid.Empty;
        private Guid _merchantDisplayConfigurationId = Guid.Empty;
        private Guid _merchantWebDisplayConfigurationId = Guid.Empty;
        private Guid _merchantCaptureConfigurationId = Guid.Empty;
        private Guid _merchantWebCaptureConfigurationId = Guid.Empty;
        private int _merchantWebUserRoleIds;
        /// <summary>
        /// Member-owned limits start as a default instance; the inherited limits below use the
        /// other constructor overload.
        /// </summary>
        private DepositAmountLimits _amountLimits = new DepositAmountLimits();
        private Guid _inheritedMerchantIqaConfigurationId = Guid.Empty;
        private Guid _inheritedMerchantWebIqaConfigurationId = Guid.Empty;
        private Guid _inheritedMerchantDisplayConfigurationId = Guid.Empty;
        private Guid _inheritedMerchantWebDisplayConfigurationId = Guid.Empty;
        private Guid _inheritedMerchantCaptureConfigurationId = Guid.Empty;
        private Guid _inheritedMerchantWebCaptureConfigurationId = Guid.Empty;
        private int _inheritedMerchantWebUserRoleIds;
        private Guid _inheritedDepositGroupId = Guid.Empty;
        private Guid _inheritedDeploymentGroupId = Guid.Empty;
        private InheritableOptions _inheritableOptions = new InheritableOptions();
        private InheritableOptions _accountInheritableOptions = new InheritableOptions();
        /// <summary>
        /// Built through the bool overload, unlike _amountLimits; these hold values taken from the
        /// deposit group.
        /// </summary>
        private DepositAmountLimits _inheritedAmountLimits = new DepositAmountLimits(true);
        private Guid _depositGroupId = Guid.Empty;
        private Guid _deploymentGroupId = Guid.Empty;
        private bool _disabled;
        /// <summary>
        /// Nullable so a caller can leave the flag unspecified, but a new instance starts at false
        /// rather than null.
        /// </summary>
        private bool? _logicallyDeleted = false;
        private int _licenses;
        private DateTime? _merchantLiveDate;
        private CustomerContact _primaryContact;
        private CustomerAddress _primaryAddress;
        private List<Scanner> _scanners = new List<Scanner>();
        private List<MerchantAccount> _accounts = new List<MerchantAccount>();
        private List<ScannerOrder> _scannerOrders = new List<ScannerOrder>();
        private string _originatingTR = string.Empty;
        private string _depositTicketRoutingNumber = string.Empty;
        private string _depositTicketTranCode = string.Empty;
        private string _depositTicketSerial = string.Empty;
        private string _depositTicketAccountField = string.Empty;
        private string _depositTicketItemTypeName = string.Empty;
        private Guid _depositCustomFieldGroupId = Guid.Empty;
        private Guid _batchCustomFieldGroupId = Guid.Empty;
        private Guid _itemCustomFieldGroupId = Guid.Empty;
        private Guid _couponCustomFieldGroupId = Guid.Empty;
        private List<CustomField> _depositCustomFields = new List<CustomField>();
        private List<CustomField> _batchCustomFields = new List<CustomField>();
        private List<CustomField> _itemCustomFields = new List<CustomField>();
        private CustomFieldGroupEx _customFieldsInherited;
        private CustomFieldGroupEx _allLevelCustomFields;
        private DateTime? _createdDate;
        private string _createdBy = string.Empty;
        private string _lastModifiedBy = string.Empty;
        private PayeeEndorsement _payeeEndorsement = new PayeeEndorsement();
        private PayeeEndorsementType _payeeEndorsementType = Syrinex.Direct.PayeeEndorsementType.NoAlteration;
        private bool _disableNotification;
        private string _billingAccount = string.Empty;
        private string _billingOrganization = string.Empty;
        private bool _batchEnabled;
        private string _batchTicketItemTypeName = string.Empty;
        private bool _autoGenerateBatchTickets;
        private int _autoGenerateBatchSize;
        private List<ClientExportTemplate> _exportTemplates = new List<ClientExportTemplate>();
        private CustomFieldLimits _customFieldLimits = new CustomFieldLimits();
        private List < Subscription > _subscriptions = new List < Subscription > ();
        private int _depositCustomFieldCount;
        private int _itemCustomFieldCount;
        private int _batchCustomFieldCount;
        private int _couponCustomFieldCount;
        private string _achCompanyName = string.Empty;
        private string _achCompanyID = string.Empty;
        private string _achCompanyEntryDescription = string.Empty;
        private string _achCompanyDiscretionaryData = string.Empty;
        /// <summary>
        /// Default history window of 30 days.
        /// </summary>
        private int _depositHistoryDayLimit = 30;
        private string _locationTrackingField = string.Empty;
        private bool _depositApprovalEnabled;
        private bool _enableCouponCapture;
        private bool _enforceCouponReconciliation;
        private Guid? _approvalProfileId;
        private Guid _inheritedApprovalProfileId = Guid.Empty;
        private bool _micrEditEnabled;
        private bool _amountLimitExceptionReportEnabled;
        /// <summary>
        /// By default both authentication flags are on; this is a [Flags] combination, so clearing
        /// one leaves the other.
        /// </summary>
        private NativeAuthentication _nativeAuthentication = NativeAuthentication.SmartDeposit | NativeAuthentication.WebDeposit;
        private bool _hasLockedAccounts;
        private bool _mfaOutOfBand;
        private DateTime _surveyStartDate = DateTime.MinValue;
        private IntervalType _surveyInterval;
        private DateTime _auditStartDate = DateTime.MinValue;
        private List<MerchantAuditHistory> _merchantAuditHistories = new List<MerchantAuditHistory>();

        private bool _frankingEnabled;
        #endregion
        #region construction
        /// <summary>
        /// CreateService a default instance that lives only in memory.
        /// </summary>
        public Merchant() 
        {
        }
        internal Merchant(ObjectState state)
            : base(state)
        {
        }
        #endregion

        #region hidden machinery
        /// <summary>
        /// One bit per property group that tracks explicit assignment; each value is a distinct
        /// power of two so groups combine with bitwise OR.
        /// </summary>
        [Flags]
        internal enum PropertyFlags
        {
            None = 0,
            PayeeEndorsement = 1 << 0,
            DisableNotification = 1 << 1,
            Billing = 1 << 2,
            BatchCustomFieldGroupId = 1 << 3,
            Batching = 1 << 4,
            ACH = 1 << 5,
            DepositCustomFields = 1 << 6,
            ItemCustomFields = 1 << 7,
            MerchantAccounts = 1 << 8,
            AllLevelCustomFields = 1 << 9
        }
        /// <summary>
        /// Starts at None; bits are only ever added, never cleared, for the life of the instance.
        /// </summary>
        private PropertyFlags _propertyFlags;

        /// <summary>
        /// OR-ing makes repeated calls harmless; once set, a flag stays set.
        /// </summary>
        private void SetProperty(PropertyFlags propertyFlag)
        {
            _propertyFlags |= propertyFlag;
        }

        /// <summary>
        /// List properties cannot flag themselves on Add, so their flags are derived here from the
        /// first element only. An empty list never sets a flag, and if the first element lacks its
        /// own flag, later elements are not checked.
        /// </summary>
        internal void SetListProperties()
        {
            if (_depositCustomFields.Count > 0 && _depositCustomFields[0].IsPropertySet(CustomField.PropertyFlags.AccountDefaults))
            {
                SetProperty(PropertyFlags.DepositCustomFields);
            }
            if (_itemCustomFields.Count > 0 && _itemCustomFields[0].IsPropertySet(CustomField.PropertyFlags.AccountDefaults))
            {
                SetProperty(PropertyFlags.ItemCustomFields);
            }
            if (_accounts.Count > 0 && _accounts[0].IsPropertySet(MerchantAccount.PropertyFlags.UniqueAccountId))
            {
                SetProperty(PropertyFlags.MerchantAccounts);
            }
        }

        /// <summary>
        /// All bits of the argument must be present; passing a combination returns true only when
        /// every flag in it is set, and passing None always returns true.
        /// </summary>
        internal bool IsPropertySet(PropertyFlags propertyFlag)
        {
            return (_propertyFlags & propertyFlag) == propertyFlag;
        }
        #endregion
    }
}
