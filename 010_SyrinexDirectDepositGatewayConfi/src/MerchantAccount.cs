using System;
using System.Diagnostics;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// A class to describe a deposit-to account on a merchant
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigurationObjectBase.Namespace)]
    [DebuggerDisplay("AccountId={AccountId} Account={Account}, Name={Name} RoutingNumber={RoutingNumber} InstitutionRoutingNumberId={InstitutionRoutingNumberId} FirstTransmissionDate={FirstTransmissionDate}")]
    public class MerchantAccount
    {
        #region accessors
        /// <summary>
        /// A unique identifier for this instance
        /// </summary>
        /// <value>GUID</value>
        public Guid AccountId
        {
            get
            {
                return _accountId;
            }
            set
            {
                _accountId = value;
                // Flags the account ID as explicitly assigned; Merchant.SetListProperties reads
                // this flag from the first account to set its MerchantAccounts flag.
                SetProperty(PropertyFlags.UniqueAccountId);
            }
        }
        /// <summary>
        /// Account number
        /// </summary>
        public string Account { get { return _account; } set { _account = value; } }
        /// <summary>
        /// A convenient display name for the account
        /// </summary>
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// ABA routing number of the institution or branch on which the account is located
        /// </summary>
        public string RoutingNumber { get { return _routingNumber; } set { _routingNumber = value; } }
        /// <summary>
        /// Unique identifier of the institution related routing number to which the decina file will be transmitted.
        /// </summary>
        public Guid InstitutionRoutingNumberId
        {
            get
            {
                return _institutionRoutingNumberId;
            }

            set
            {
                _institutionRoutingNumberId = value;
            }
        }

        public ObjectState State { get { return _state; } set { _state = value; } }
        /// <summary>
        /// serial number in hexadecimal format (used on check 21 documents in MICR)
        /// </summary>
        public string Serial { get { return _serial; } set { _serial = value; _isSerialSet = true; } }
        /// <summary>
        /// Transaction code used on check 21 documents in MICR
        /// </summary>
        public string TranCode { get { return _tranCode; } set { _tranCode = value; _isTranCodeSet = true; } }
        /// <summary>
        /// Represents the preferred order of the account for UI
        /// </summary>
        public int DisplayOrder { get { return _displayOrder; } set { _displayOrder = value; } }
        /// <summary>
        /// Contact information for this account.
        /// </summary>
        public CustomerContact AccountContact { get { return _accountContact; } set { _accountContact = value; } }
        /// <summary>
        /// Represents the bitmask indicating which suboption values are to be inherited from the merchant node
        /// </summary>
        public InheritableOptions AccountInheritableOptions { get { return _accountInheritableOptions; } set { _accountInheritableOptions = value; } }
        /// <summary>
        /// Represents the Currency Types associated with an account.
        /// </summary>
        public CurrencyTypeDesc CurrencyType
        {
            get
            {
                return _currencyType;
            }
            set
            {
                _currencyType = value;
            }
        }
        /// <summary>
        /// The date and time that items were first uploaded for this account. This is a system managed field.
        /// </summary>
        public DateTime? FirstTransmissionDate { get; set; }
        /// <summary>
        /// The date the account was created. This is system managed, it cannot be set on CreateOrUpdate calls.
        /// </summary>
        public DateTime? CreatedDate { get { return _createdDate; } set { _createdDate = value; } }
        /// <summary>
        /// Object which represents the account-level approval code criteria.
        /// </summary>
        public FIApprovalCodesCriteria ApprovalOptions { get; set; }
        #endregion
        #region fields
        private ObjectState _state;
        private Guid _accountId = Guid.Empty;
        private string _account = string.Empty;
        private string _name = string.Empty;
        private string _routingNumber = string.Empty;
        private Guid _institutionRoutingNumberId = Guid.Empty;
        private bool _isSerialSet;
        private string _serial = string.Empty;
        private bool _isTranCodeSet;
        private string _tranCode = string.Empty;
        private int _displayOrder;
        private CustomerContact _accountContact = new CustomerContact();
        private InheritableOptions _accountInheritableOptions = new InheritableOptions();
        private CurrencyTypeDesc _currencyType;
        private DateTime? _createdDate;
        #endregion

        public MerchantAccount()
        {
            // Every new account starts with approval codes disabled and no codes in the mask, so
            // ApprovalOptions is not null unless a caller assigns null.
            ApprovalOptions = new FIApprovalCodesCriteria { Enabled = false, Mask = FIApprovalCodes.None };
        }

        #region overrides
        /// <summary>
        /// Display the account number, or the default text if account number hasn't been specified on the instance.
        /// </summary>
        public override string ToString()
        {
            // Falls back to the type name when no account number is set; a null account assigned
            // through the setter would throw here.
            if (!_account.Equals(string.Empty))
            {
                return _account;
            }
            return base.ToString();
        }
        #endregion

        [Flags]
        internal enum PropertyFlags
        {
            None = 0,
            UniqueAccountId = 1 << 0
        }
        private PropertyFlags _propertyFlags;
        private void SetProperty(PropertyFlags propertyFlag)
        {
            _propertyFlags |= propertyFlag;
        }

        /// <summary>
        /// True only when all bits of the argument are set; passing None always returns true.
        /// </summary>
        internal bool IsPropertySet(PropertyFlags propertyFlag)
        {
            return (_propertyFlags & propertyFlag) == propertyFlag;
        }
    }
}
