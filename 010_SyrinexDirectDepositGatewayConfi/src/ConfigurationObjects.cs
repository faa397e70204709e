/*
 * Holds XML-serializable configuration objects for a deposit gateway: per-device capture settings,
 * custom field definitions, grouped custom field lists and display field layouts.
 * DeviceConfiguration and DisplayConfiguration derive from ConfigurationObjectBase and each wrap a
 * nested payload (DeviceConfig, DisplayConfig) that is converted to and from an XML string through
 * Direct.Utility.XmlFactory. CustomField is ordered, compared and hashed by its Name alone, and
 * uses a bit flag to record whether AllowAccountDefaults was ever assigned. DisplayConfig keeps
 * nine CaptureField lists; PopulateEmptyFieldGroups creates or tops up each one from a
 * deposit-level or an item-level source list, always adding clones rather than the source objects.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Serialization.Configuration;
using System.Collections;
using System.Diagnostics;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	/// <summary>
	/// Flat per-device settings plus a nested DeviceConfig, which is stored as its own XML string
	/// through ReadConfigFromXml and WriteConfigToXml rather than as part of these properties. With
	/// XmlSerializer, each public property name becomes an element name, so renaming a property
	/// changes the serialized XML.
	/// </summary>
	[Serializable, XmlType(Namespace = "http://schemas.imagingvendor.example/direct/depositgateway/config")]
	public class DeviceConfiguration : ConfigurationObjectBase
	{
#region Private Members
		private Guid _deviceConfigId = Guid.Empty;
		private string _description = string.Empty;
		private string _sortPatternPackagePath = string.Empty;
		/// <summary>
		/// Starts as an empty DeviceConfig, so callers that read DeviceConfig before
		/// ReadConfigFromXml get an object rather than null.
		/// </summary>
		private DeviceConfig _deviceConfig = new DeviceConfig();
		private bool _duplicateCheckingEnabled;
		private int _duplicateHistorySize;
		private bool _duplicateItemCriticalError;
		private bool _iqaEnabled;
		private bool _iqa1CriticalError;
		private bool _iqa2CriticalError;
		private int _sortPatternId;
		private string _sortPatternInstitution = string.Empty;
		private bool _endorsementEnabled;
		private string _endorsementLine1 = string.Empty;
		private string _endorsementLine2 = string.Empty;
		private string _endorsementLine3 = string.Empty;
		private bool _inlineCorrection;
		private CorrectionOption _correctionOption = CorrectionOption.ItemLevel;
		private ImageType _imageType;
		/// <summary>
		/// Default of 30 is kept whenever the value is never assigned, including deserialized XML
		/// that has no CacheDuration element.
		/// </summary>
		private int _cacheDuration = 30;
		private string _captureProfileName = string.Empty;
		private string _institutionTR = string.Empty;
		private string _institutionName = string.Empty;
		private string _institutionContactPhone = string.Empty;
		private string _merchantName = string.Empty;
		private string _merchantContactPhone = string.Empty;

		private string _account = string.Empty;
		private string _locationName = string.Empty;
		private string _locationContactName = string.Empty;
		private string _locationContactPhone = string.Empty;
		private bool _amountRejectEnabled;
		private bool _amountRejectCriticalError;
		private BOFDEndorsementType _BOFDEndorsementType;
		private PayeeEndorsementType _payeeEndorsementType;
		private string _payeeEndorsementLine1 = string.Empty;
		private string _payeeEndorsementLine2 = string.Empty;
		private string _payeeEndorsementLine3 = string.Empty;
		private string _payeeEndorsementLine4 = string.Empty;
		private string _payeeEndorsementFontName = string.Empty;
		private string _payeeEndorsementFontSize = string.Empty;
		private string _horizontalLocation = string.Empty;
		private string _sequencePrefix = string.Empty;
		private bool _allowHistoryReset;
		/// <summary>
		/// These three flags default to true. XmlSerializer only calls setters for elements that
		/// are present, so XML that omits them leaves them true, while the other booleans fall back
		/// to false.
		/// </summary>
		private bool _enableDataProtection = true;
		private bool _requireDepositControlTotal = true;
		private bool _enterpriseDuplicateCheckingEnabled;
		private bool _enterpriseDuplicateItemCriticalError;
		private bool _amountRejectFailedItemsOnly = true;
		/// <summary>
		/// CaptureType defaults to ImageType.Both, whereas ImageType at field 33 is left at the
		/// enum's zero value.
		/// </summary>
		private ImageType _captureType = ImageType.Both;
		private bool _enableVirtualTellerStamp;
		private bool _enableBlankRearImage;
		private bool _isRiskReviewEnabled;
#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public DeviceConfiguration()
		{
			// Only the public constructor sets this .NET custom date format. Objects built through
			// the internal ObjectState constructor start with EndorsementDateFormat null.
			EndorsementDateFormat = "MMddyyyy";
		}

		/// <summary>
		/// Passes the object state to ConfigurationObjectBase. It skips the public constructor
		/// body, so EndorsementDateFormat is not initialized on this path.
		/// </summary>
		internal DeviceConfiguration(ObjectState state)
			: base(state)
		{

		}
	
		#region Properties
		public Guid DeviceConfigId
		{
			get { return _deviceConfigId; }
			set { _deviceConfigId = value; }
		}
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		public string SortPatternPackagePath
		{
			get { return _sortPatternPackagePath; }
			set { _sortPatternPackagePath = value; }
		}	
		public DeviceConfig DeviceConfig
		{
			get { return _deviceConfig; }
			set { _deviceConfig = value; }
		}

		public bool DuplicateCheckingEnabled
		{
			get { return _duplicateCheckingEnabled; }
			set { _duplicateCheckingEnabled = value; }
		}

		public int DuplicateHistorySize
		{
			get { return _duplicateHistorySize; }
			set { _duplicateHistorySize = value; }
		}

		public bool DuplicateItemCriticalError
		{
			get { return _duplicateItemCriticalError; }
			set { _duplicateItemCriticalError = value; }
		}
		public bool IqaEnabled
		{
			get { return _iqaEnabled; }
			set { _iqaEnabled = value; }
		}
		/// <summary>
		/// Bad image critical error enabled?
		/// </summary>
		public bool Iqa1CriticalError
		{
			get { return _iqa1CriticalError; }
			set { _iqa1CriticalError = value; }
		}

		/// <summary>
		/// Bad image critical error enabled?
		/// </summary>
		public bool Iqa2CriticalError
		{
			get { return _iqa2CriticalError; }
			set { _iqa2CriticalError = value; }
		}

		public int SortPatternId
		{
			get { return _sortPatternId; }
			set { _sortPatternId = value; }
		}
		public string SortPatternInstitution
		{
			get { return _sortPatternInstitution; }
			set { _sortPatternInstitution = value; }
		}
		public bool EndorsementEnabled
		{
			get { return _endorsementEnabled; }
			set { _endorsementEnabled = value; }
		}
		public string EndorsementLine1
		{
			get { return _endorsementLine1; }
			set { _endorsementLine1 = value; }
		}
		public string EndorsementLine2
		{
			get { return _endorsementLine2; }
			set { _endorsementLine2 = value; }
		}
		public string EndorsementLine3
		{
			get { return _endorsementLine3; }
			set { _endorsementLine3 = value; }
		}
		/// <summary>
		/// Auto-property with no backing field in the Private Members region. Its "MMddyyyy"
		/// default comes only from the public constructor.
		/// </summary>
		public string EndorsementDateFormat { get; set; }

		public bool InlineCorrection
		{
			get { return _inlineCorrection; }
			set { _inlineCorrection = value; }
		}

		public CorrectionOption CorrectionOption
		{
			get { return _correctionOption; }
			set { _correctionOption = value; }
		}
		public ImageType ImageType
		{
			get { return _imageType; }
			set { _imageType = value; }
		}
		public int CacheDuration
		{
			get { return _cacheDuration; }
			set { _cacheDuration = value; }
		}

		public bool AmountRejectEnabled
		{
			get { return _amountRejectEnabled; }
			set { _amountRejectEnabled = value; }
		}

		public bool AmountRejectFailedItemsOnly
		{
			get { return _amountRejectFailedItemsOnly; }
			set { _amountRejectFailedItemsOnly = value; }
		}

		public bool AmountRejectCriticalError
		{
			get { return _amountRejectCriticalError; }
			set { _amountRejectCriticalError = value; }
		}
		/// <summary>
		/// To keep UI code and legacy code working, a BOFDEndorsementType
		/// int property must remain. Also, XmlIgnore prevents the postback
		/// error related to def of val type.
		/// </summary>
		[XmlIgnore]
		public BOFDEndorsementType BOFDEndorsement
		{
			get { return _BOFDEndorsementType; }
			set { _BOFDEndorsementType = value; }
		}
		
		/// <summary>
		/// This int form is the one that gets serialized. The setter converts the number to text
		/// and runs Enum.Parse, so 2 becomes "2" and then the enum value 2. Enum.Parse accepts a
		/// numeric string even when no member is defined for it, so this behaves like a cast.
		/// </summary>
		public int BOFDEndorsementType
		{
			get { return (int)_BOFDEndorsementType; }
			set { _BOFDEndorsementType = (BOFDEndorsementType)Enum.Parse(typeof(BOFDEndorsementType), value.ToString()); }
		}
		public string CaptureProfileName
		{
			get { return _captureProfileName; }
			set { _captureProfileName = value; }
		}
		
		public string InstitutionTR
		{
			get { return _institutionTR; }
			set { _institutionTR = value; }
		}
		public string InstitutionName
		{
			get { return _institutionName; }
			set { _institutionName = value; }
		}
		public string InstitutionContactPhone
		{
			get { return _institutionContactPhone; }
			set { _institutionContactPhone = value; }
		}
		public string MerchantName
		{
			get { return _merchantName; }
			set { _merchantName = value; }
		}
		public string MerchantContactPhone
		{
			get { return _merchantContactPhone; }
			set { _merchantContactPhone = value; }
		}
		public string Account
		{
			get { return _account; }
			set { _account = value; }
		}

		public string LocationName
		{
			get { return _locationName; }
			set { _locationName = value; }
		}
		public string LocationContactName
		{
			get { return _locationContactName; }
			set { _locationContactName = value; }
		}
		public string LocationContactPhone
		{
			get { return _locationContactPhone; }
			set { _locationContactPhone = value; }
		}
		
		public string PayeeEndorsementLine1
		{
			get { return _payeeEndorsementLine1; }
			set { _payeeEndorsementLine1 = value; }
		}
		public string PayeeEndorsementLine2
		{
			get { return _payeeEndorsementLine2; }
			set { _payeeEndorsementLine2 = value; }
		}
		public string PayeeEndorsementLine3
		{
			get { return _payeeEndorsementLine3; }
			set { _payeeEndorsementLine3 = value; }
		}
		public string PayeeEndorsementLine4
		{
			get { return _payeeEndorsementLine4; }
			set { _payeeEndorsementLine4 = value; }
		}
		public string PayeeEndorsementFontName
		{
			get { return _payeeEndorsementFontName; }
			set { _payeeEndorsementFontName = value; }
		}
		public string PayeeEndorsementFontSize
		{
			get { return _payeeEndorsementFontSize; }
			set { _payeeEndorsementFontSize = value; }
		}
		/// <summary>
		/// Backed by _horizontalLocation; the field name omits the PayeeEndorsement prefix.
		/// </summary>
		public string PayeeEndorsementHorizontalLocation
		{
			get { return _horizontalLocation; }
			set { _horizontalLocation = value; }
		}

		/// <summary>
		/// Excluded from XML like BOFDEndorsement. The enum travels through the int
		/// PayeeEndorsementType property below.
		/// </summary>
		[XmlIgnore]
		public PayeeEndorsementType PayeeEndorsement
		{
			get { return _payeeEndorsementType;	}
			set { _payeeEndorsementType = value; }
		}

		/// <summary>
		/// Same int-to-enum round trip as BOFDEndorsementType: value.ToString() is passed to
		/// Enum.Parse, so any numeric value is accepted.
		/// </summary>
		public int PayeeEndorsementType
		{
			get { return (int)_payeeEndorsementType; }
			set { _payeeEndorsementType = (PayeeEndorsementType)Enum.Parse(typeof(PayeeEndorsementType), value.ToString()); }
		}
		public string SequencePrefix
		{
			get { return _sequencePrefix; }
			set { _sequencePrefix = value; }
		}

		public bool AllowHistoryReset
		{
			get { return _allowHistoryReset; }
			set { _allowHistoryReset = value; }
		}
		public bool EnableDataProtection
		{
			get { return _enableDataProtection; }
			set { _enableDataProtection = value; }
		}
		/// <summary>
		/// The property name, spelling included, is the XML element name for
		/// _requireDepositControlTotal. Renaming it would stop existing XML from populating it,
		/// which would leave its default of true in place.
		/// </summary>
		public bool RequireDeopsitControlTotal
		{
			get { return _requireDepositControlTotal; }
			set { _requireDepositControlTotal = value; }
		}
		public bool EnterpriseDuplicateCheckingEnabled
		{
			get { return _enterpriseDuplicateCheckingEnabled; }
			set { _enterpriseDuplicateCheckingEnabled = value; }
		}
		public bool EnterpriseDuplicateItemCriticalError
		{
			get { return _enterpriseDuplicateItemCriticalError; }
			set { _enterpriseDuplicateItemCriticalError = value; }
		}		
		public ImageType CaptureType
		{
			get { return _captureType; }
			set { _captureType = value; }
		}
		public bool EnableVirtualTellerStamp
		{
			get { return _enableVirtualTellerStamp; }
			set { _enableVirtualTellerStamp = value; }
		}
		public bool EnableBlankRearImage
		{
			get { return _enableBlankRearImage; }
			set { _enableBlankRearImage = value; }
		}
		public bool IsRiskReviewEnabled
		{
			get { return _isRiskReviewEnabled; }
			set { _isRiskReviewEnabled = value; }
		}
		#endregion

		/// <summary>
		/// Replaces _deviceConfig with the deserialized object and reports success. Any exception
		/// is swallowed and yields false; because the assignment never completes, the previous
		/// DeviceConfig stays in place.
		/// </summary>
		public bool ReadConfigFromXml(string xml)
		{
			try
			{
				_deviceConfig = Direct.Utility.XmlFactory.FromXmlString<DeviceConfig>(xml);
			}
			catch
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// Serializes the current DeviceConfig. An empty string tells the caller that serialization
		/// threw, since every exception is caught.
		/// </summary>
		public string WriteConfigToXml()
		{
			try
			{
				return Direct.Utility.XmlFactory.ToXmlString(_deviceConfig);
			}
			catch
			{

			}
			return string.Empty;
		}
	}

	/// <summary>
	/// A custom field definition. Equals, GetHashCode and CompareTo all use Name only, so two
	/// fields with different CustomFieldId values but the same Name count as equal in Contains,
	/// Remove, Sort and hash-based collections.
	/// </summary>
	[Serializable, XmlType(Namespace = "http://schemas.imagingvendor.example/direct/depositgateway/config")]
	[DebuggerDisplay("CustomFieldId={CustomFieldId} Name={Name} DisplayName={DisplayName} FieldType={FieldType}, Length={Length} Regex={Regex} DepositSchemaName={DepositSchemaName} IsRequired={IsRequired}")]
	public class CustomField : XmlExtendable , IComparable
	{
		#region Flags
		/// <summary>
		/// Records which properties were explicitly assigned. AccountDefaults is the only real bit;
		/// None is zero.
		/// </summary>
		[FlagsAttribute]
		internal enum PropertyFlags
		{
			None = 0,
			AccountDefaults = 1,
		}

		/// <summary>
		/// ORs the flag into _propertyFlags. No member here ever clears a bit, so once set it stays
		/// set for the life of the object.
		/// </summary>
		private void SetProperty(PropertyFlags propertyFlag)
		{
			_propertyFlags |= propertyFlag;
		}

		/// <summary>
		/// True only when every bit of propertyFlag is present. For example, with _propertyFlags =
		/// 0, asking for AccountDefaults (1) gives 0 &amp; 1 = 0, which is not 1, so the result is
		/// false. Asking for None always returns true, because x &amp; 0 equals 0.
		/// </summary>
		internal bool IsPropertySet(PropertyFlags propertyFlag)
		{
			return ((_propertyFlags & propertyFlag) == propertyFlag);
		}
		#endregion

		#region Private Members
		private Guid _customFieldId = Guid.Empty;
		private Guid _customFieldGroupId = Guid.Empty;
		private string _name = string.Empty;
		private string _displayName = string.Empty;
		private string _fieldType = string.Empty;
		private int _length;
		private string _regex = string.Empty;
		private string _depositSchemaName = string.Empty;
		/// <summary>
		/// New fields are required by default. XML that omits IsRequired keeps this true.
		/// </summary>
		private bool _isRequired = true;
		/// <summary>
		/// Starts as an empty list so callers can add pick-list items without first assigning the
		/// property.
		/// </summary>
		private List<PickListItem> _PickListItems = new List<PickListItem>();
		private ObjectState _state;
		private bool _allowAccountDefaults;
		private string _defaultValue = string.Empty;
		private string _inteKeyValue = string.Empty;
		private bool _accountDefaultsChanged;
		private AccountDefaultsList _accountDefaults = new AccountDefaultsList();
		/// <summary>
		/// Left at the enum's zero value until assigned. IsUnEditableField reads it.
		/// </summary>
		private DefaultValueConstraints _constraints;
		private int _displayOrder;
		private bool _inherited;
		private bool _intelKey;
		private int _labelId;
		private bool _x937Export = false;

		private PropertyFlags _propertyFlags;

		#endregion

		#region Properties
		public Guid CustomFieldId
		{
			get { return _customFieldId; }
			set	{ _customFieldId = value; }
		}
		public Guid CustomFieldGroupId
		{
			get	{ return _customFieldGroupId; }
			set	{ _customFieldGroupId = value; }
		}
		public string Name
		{
			get	{ return _name; }
			set	{ _name = value; }
		}
		public string DisplayName
		{
			get { return _displayName; }
			set { _displayName = value; }
		}
		public string FieldType
		{
			get { return _fieldType; }
			set { _fieldType = value; }
		}
		public int Length
		{
			get { return _length; }
			set { _length = value; }
		}
		public string Regex
		{
			get { return _regex; }
			set { _regex = value; }
		}
		public string DepositSchemaName
		{
			get { return _depositSchemaName; }
			set { _depositSchemaName = value; }
		}
		public bool IsRequired
		{
			get { return _isRequired; }
			set { _isRequired = value; }
		}
		public List<PickListItem> PickListItems
		{
			get { return _PickListItems; }
			set { _PickListItems = value; }
		}
		public ObjectState State
		{
			get { return _state; }
			set { _state = value; }
		}
		public string DefaultValue
		{
			get { return _defaultValue; }
			set { _defaultValue = value; }
		}

		public string IntelKeyValue
		{
			get { return _inteKeyValue; }
			set { _inteKeyValue = value; }
		}

		public DefaultValueConstraints Constraints
		{
			get { return _constraints; }
			set { _constraints = value; }
		}

		public int DisplayOrder
		{
			get { return _displayOrder; }
			set { _displayOrder = value; }
		}

		public bool Inherited
		{
			get { return _inherited; }
			set { _inherited = value; }
		}

		public bool AllowAccountDefaults
		{
			get { return _allowAccountDefaults; }
			// Besides storing the value, the setter marks the AccountDefaults flag. IsPropertySet
			// then tells "assigned false" apart from "never assigned", including when
			// XmlSerializer assigns it from an element in the XML.
			set { _allowAccountDefaults = value; SetProperty(PropertyFlags.AccountDefaults); }
		}

		public AccountDefaultsList AccountDefaults
		{
			get { return _accountDefaults; }
			set { _accountDefaults = value; }
		}
		public bool AccountDefaultsChanged
		{
			get { return _accountDefaultsChanged; }
			set { _accountDefaultsChanged = value; }
		}

		/// <summary>
		/// True only when FieldType is exactly "String" or "Numeric" (ordinal, case-sensitive) and
		/// Constraints is Hidden or ReadOnly. For example, "Numeric" with ReadOnly gives true,
		/// "numeric" with ReadOnly gives false, and any other type string gives false whatever the
		/// constraint.
		/// </summary>
		public bool IsUnEditableField
		{
			get
			{
				return (_fieldType.Equals("String") || _fieldType.Equals("Numeric")) &&
					   (_constraints.Equals(DefaultValueConstraints.Hidden) || _constraints.Equals(DefaultValueConstraints.ReadOnly));
			}
		}

		public bool IntelKey
		{
			get { return _intelKey; }
			set { _intelKey = value; }
		}

		public int LabelId
		{
			get { return _labelId; }
			set { _labelId = value; }
		}

		public bool X937Export
		{
			get { return _x937Export; }
			set { _x937Export = value; }
		}
		#endregion

		/// <summary>
		/// Thin wrapper over XmlFactory. It returns a new list without touching PickListItems, so
		/// the caller must assign the result, and any deserialization exception reaches the caller.
		/// </summary>
		public List<PickListItem> ReadList(string itemListString)
		{
			return Utility.XmlFactory.FromXmlString<List<PickListItem>>(itemListString);
		}

		public string WriteList(List<PickListItem> itemList)
		{
			return Utility.XmlFactory.ToXmlString<List<PickListItem>>(itemList);
		}

		/// <summary>
		/// Same pattern as ReadList: the parsed AccountDefaultsList is only returned, and
		/// AccountDefaults and AccountDefaultsChanged are left unchanged.
		/// </summary>
		public AccountDefaultsList ReadAccountDefaults(string accDefString)
		{
			return Utility.XmlFactory.FromXmlString<AccountDefaultsList>(accDefString);
		}

		public string WriteAccountDefaults(AccountDefaultsList list)
		{
			return Utility.XmlFactory.ToXmlString<AccountDefaultsList>(list);
		}

		/// <summary>
		/// Compares a candidate value with DefaultValue according to FieldType. Any FieldType other
		/// than "String" or "Numeric" always returns false.
		/// </summary>
		public bool IsDefaultValue(string fieldValue)
		{
			switch (_fieldType)
			{
				case "String":
					// Exact ordinal string match, so "abc" and "ABC" differ.
					return fieldValue.Equals(_defaultValue);
				case "Numeric":
					// The local named length holds the parsed fieldValue, not a length.
					long length, defaultVal;
					// Both strings must be non-empty and parse as Int64. For example, "007"
					// against a default of "7" gives 7 == 7, which is true. "", "12a", or a value
					// beyond the Int64 range on either side fails the test and drops to return
					// false.
					if(!fieldValue.Equals(string.Empty) && !_defaultValue.Equals(string.Empty) && 
						Int64.TryParse(fieldValue, out length) && Int64.TryParse(_defaultValue, out defaultVal))
					{
						return length.Equals(defaultVal);
					}
						break;
			}
			return false;
		}

		/// <summary>
		/// Written in the shape of Predicate&lt;CustomField&gt; for List.FindAll and similar calls.
		/// It ignores the instance it is called on and tests only the argument's Inherited flag.
		/// </summary>
		public bool InheritedCustomFieldPredicate(CustomField field)
		{
			if (field.Inherited)
				return true;
			return false;
		}

		/// <summary>
		/// The complement of InheritedCustomFieldPredicate: it selects fields whose Inherited is
		/// false.
		/// </summary>
		public bool NonInheritedCustomFieldPredicate(CustomField field)
		{
			if (!field.Inherited)
				return true;
			return false;
		}

		#region IComparable Members

		/// <summary>
		/// Orders by Name using string.CompareTo, which is culture-sensitive. Any argument that is
		/// not a CustomField, null included, raises ArgumentException.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj is CustomField)
			{
				CustomField temp = (CustomField)obj;
				return this._name.CompareTo(temp.Name);
			}
			throw new ArgumentException("Object is not a CustomField.");
		}

		/// <summary>
		/// Equality means CompareTo returns 0, so the culture-sensitive name comparison decides it.
		/// Passing an object of another type, or null, raises the ArgumentException from CompareTo.
		/// </summary>
		public override bool Equals(object obj) 
		{		
			return this.CompareTo(obj) == 0;
		}

		/// <summary>
		/// Hashes the name to match the name-based Equals. Changing Name while the field sits in a
		/// hash-based collection leaves it under its old bucket.
		/// </summary>
		public override int GetHashCode() 
		{ 
			return _name.GetHashCode();
		}
		#endregion
	}
	/// <summary>
	/// Encapsulates all custom field groups and extends a place to cache
	/// additional information, like custom fields counts.
	/// </summary>
	[Serializable, XmlType(Namespace = "http://schemas.imagingvendor.example/direct/depositgateway/config")]
	public class CustomFieldGroupEx : XmlExtendable
	{
		/// <summary>
		/// All four lists start empty. Their setters can still store null, which is why each count
		/// property checks for null.
		/// </summary>
		private List<CustomField> _depositFields = new List<CustomField>();
		private List<CustomField> _itemFields = new List<CustomField>();
		private List<CustomField> _batchFields = new List<CustomField>();
		private List<CustomField> _couponFields = new List<CustomField>();
		
		public CustomFieldGroupEx()
		{
		}

		public List<CustomField> DepositFields
		{
			get { return _depositFields; }
			set { _depositFields = value; }
		}

		public List<CustomField> ItemFields
		{
			get { return _itemFields; }
			set { _itemFields = value; }
		}

		public List<CustomField> BatchFields
		{
			get { return _batchFields; }
			set { _batchFields = value; }
		}

		public List<CustomField> CouponFields
		{
			get { return _couponFields; }
			set { _couponFields = value; }
		}

		/// <summary>
		/// Returns 0 for a null list, so callers can read the counts without checking the list
		/// first. The three counts below follow the same rule.
		/// </summary>
		public int DepositFieldCount
		{
			get
			{
				if (_depositFields == null)
					return 0;
				return _depositFields.Count;
			}
		}

		public int ItemFieldCount
		{
			get
			{
				if (_itemFields == null)
					return 0;
				return _itemFields.Count;
			}
		}

		public int BatchFieldCount
		{
			get
			{
				if (_batchFields == null)
					return 0;
				return _batchFields.Count;
			}
		}

		public int CouponFieldCount
		{
			get
			{
				if (_couponFields == null)
					return 0;
				return _couponFields.Count;
			}
		}

	}

	#region Display Configuration
	/// <summary>
	/// Holds one CaptureField list per display area. None of them has an initializer, so they are
	/// null after construction, and also after deserializing XML that omits them, until
	/// PopulateEmptyFieldGroups or a setter fills them.
	/// </summary>
	[Serializable, XmlType(Namespace = "http://schemas.imagingvendor.example/direct/depositgateway/config")]
	public class DisplayConfig : XmlExtendable
	{
		#region private Members
		private List<CaptureField> _mainFieldGroup;
		private List<CaptureField> _captureFieldGroup;
		private List<CaptureField> _correctFieldGroup;
		private List<CaptureField> _balanceFieldGroup;
		private List<CaptureField> _historyFieldGroup;
		private List<CaptureField> _historyDetailFieldGroup;
		private List<CaptureField> _searchFieldGroup;
		private List<CaptureField> _depositApprovalFieldGroup;
		private List<CaptureField> _depositApprovalDetailFieldGroup;
		#endregion

		public DisplayConfig()
		{
		}

		#region Properties
		[XmlArrayItem(typeof(CaptureField))]
		public List<CaptureField> MainFieldGroup
		{
			get { return _mainFieldGroup; }
			set { _mainFieldGroup = value; }
		}
		[XmlArrayItem(typeof(CaptureField))]
		public List<CaptureField> CaptureFieldGroup
		{
			get { return _captureFieldGroup; }
			set { _captureFieldGroup = value; }
		}
		[XmlArrayItem(typeof(CaptureField))]
		public List<CaptureField> CorrectFieldGroup
		{
			get { return _correctFieldGroup; }
			set { _correctFieldGroup = value; }
		}
		[XmlArrayItem(typeof(CaptureField))]
		public List<CaptureField> BalanceFieldGroup
		{
			get { return _balanceFieldGroup; }
			set { _balanceFieldGroup = value; }
		}
		[XmlArrayItem(typeof(CaptureField))]
		public List<CaptureField> HistoryFieldGroup
		{
			get { return _historyFieldGroup; }
			set { _historyFieldGroup = value; }
		}
		public List<CaptureField> HistoryDetailFieldGroup
		{
			get { return _historyDetailFieldGroup; }
			set { _historyDetailFieldGroup = value; }
		}
		public List<CaptureField> SearchFieldGroup
		{
			get { return _searchFieldGroup; }
			set { _searchFieldGroup = value; }
		}
		public List<CaptureField> DepositApprovalFieldGroup
		{
			get { return _depositApprovalFieldGroup; }
			set { _depositApprovalFieldGroup = value; }
		}
		public List<CaptureField> DepositApprovalDetailFieldGroup
		{
			get { return _depositApprovalDetailFieldGroup; }
			set { _depositApprovalDetailFieldGroup = value; }
		}
		#endregion

		/// <summary>
		/// For each group: if it is null, it gets a fresh cloned copy of the source list; if it is
		/// empty, clones are appended; if its count differs from the source, only source fields
		/// whose Name is not already in the group are appended. Equal counts leave the group
		/// untouched even when names differ. For example, a group of A,B with source A,B,C gets C
		/// added; a group of A,B with source A,C is left alone because 2 equals 2.
		/// </summary>
		public void PopulateEmptyFieldGroups(List<CaptureField> inFields, List<CaptureField> inDepFields)
		{
			// Main, History and DepositApproval are built from the deposit-level list inDepFields.
			// The remaining six groups use inFields.
			if (MainFieldGroup == null)
				MainFieldGroup = CloneFieldsCollection(inDepFields);
			else if (MainFieldGroup.Count == 0)
				this.MainFieldGroup.AddRange(CloneFieldsCollection(inDepFields));
			else if (MainFieldGroup.Count != inDepFields.Count)
				this.MainFieldGroup.AddRange(GetUpdatedDisplayFields(MainFieldGroup, inDepFields));
			
			
			// Item-level group. Fields in the group that no longer appear in inFields are never
			// removed here, only missing ones are added.
			if (CaptureFieldGroup == null)
				CaptureFieldGroup = CloneFieldsCollection(inFields);
			else if (CaptureFieldGroup.Count == 0)
				this.CaptureFieldGroup.AddRange(CloneFieldsCollection(inFields));
			else if (CaptureFieldGroup.Count != inFields.Count)
				this.CaptureFieldGroup.AddRange(GetUpdatedDisplayFields(CaptureFieldGroup, inFields));

			if (CorrectFieldGroup == null)
				CorrectFieldGroup = CloneFieldsCollection(inFields);
			else if (CorrectFieldGroup.Count  == 0)
				this.CorrectFieldGroup.AddRange(CloneFieldsCollection(inFields));
			else if (CorrectFieldGroup.Count != inFields.Count)
				this.CorrectFieldGroup.AddRange(GetUpdatedDisplayFields(CorrectFieldGroup, inFields));

			if (BalanceFieldGroup == null)
				BalanceFieldGroup = CloneFieldsCollection(inFields);
			else if (BalanceFieldGroup.Count == 0)
				this.BalanceFieldGroup.AddRange(CloneFieldsCollection(inFields));
			else if (BalanceFieldGroup.Count != inFields.Count)
				this.BalanceFieldGroup.AddRange(GetUpdatedDisplayFields(BalanceFieldGroup, inFields));

			// History mirrors Main and uses the deposit-level fields.
			if (HistoryFieldGroup == null)
				HistoryFieldGroup = CloneFieldsCollection(inDepFields);
			else if (HistoryFieldGroup.Count == 0)
				this.HistoryFieldGroup.AddRange(CloneFieldsCollection(inDepFields));
			else if (HistoryFieldGroup.Count != inDepFields.Count)
				this.HistoryFieldGroup.AddRange(GetUpdatedDisplayFields(HistoryFieldGroup, inDepFields));

			// HistoryDetail, Search and DepositApprovalDetail take the item-level fields, pairing
			// with their deposit-level summary groups.
			if (HistoryDetailFieldGroup == null)
				HistoryDetailFieldGroup = CloneFieldsCollection(inFields);
			else if (HistoryDetailFieldGroup.Count == 0)
				this.HistoryDetailFieldGroup.AddRange(CloneFieldsCollection(inFields));
			else if (HistoryDetailFieldGroup.Count != inFields.Count)
				this.HistoryDetailFieldGroup.AddRange(GetUpdatedDisplayFields(HistoryDetailFieldGroup, inFields));
			
			if (SearchFieldGroup == null)
				SearchFieldGroup = CloneFieldsCollection(inFields);
			else if (SearchFieldGroup.Count == 0)
				this.SearchFieldGroup.AddRange(CloneFieldsCollection(inFields));
			else if (SearchFieldGroup.Count != inFields.Count)
				this.SearchFieldGroup.AddRange(GetUpdatedDisplayFields(SearchFieldGroup, inFields));

			if (DepositApprovalFieldGroup == null)
				DepositApprovalFieldGroup = CloneFieldsCollection(inDepFields);
			else if (DepositApprovalFieldGroup.Count == 0)
				this.DepositApprovalFieldGroup.AddRange(CloneFieldsCollection(inDepFields));
			else if (DepositApprovalFieldGroup.Count != inDepFields.Count)
				this.DepositApprovalFieldGroup.AddRange(GetUpdatedDisplayFields(DepositApprovalFieldGroup, inDepFields));
				
			if (DepositApprovalDetailFieldGroup == null)
				DepositApprovalDetailFieldGroup = CloneFieldsCollection(inFields);
			else if (DepositApprovalDetailFieldGroup.Count == 0)
				this.DepositApprovalDetailFieldGroup.AddRange(CloneFieldsCollection(inFields));
			else if (DepositApprovalDetailFieldGroup.Count != inFields.Count)
				this.DepositApprovalDetailFieldGroup.AddRange(GetUpdatedDisplayFields(DepositApprovalDetailFieldGroup, inFields));
		}

		/// <summary>
		/// Returns clones of source fields whose Name, compared case-sensitively, is absent from
		/// fieldsCollection. One predicate object is reused, with its Name changed before each
		/// synchronous Exists call. The collection is not updated inside the loop, so two source
		/// fields sharing a missing name are both returned. The parameter is named inDepFields but
		/// also receives item-level lists.
		/// </summary>
		private IEnumerable<CaptureField> GetUpdatedDisplayFields(List<CaptureField> fieldsCollection, List<CaptureField> inDepFields)
		{
			List<CaptureField> captureFields = new List<CaptureField>();
			CaptureFieldPredicate temp = new CaptureFieldPredicate();

			foreach (CaptureField field in inDepFields)
			{
				temp.Name = field.Name;
				if (!fieldsCollection.Exists(temp.FieldExists))
				{
					captureFields.Add(field.Clone() as CaptureField);
				}
			}

			return captureFields;

		}

		/// <summary>
		/// Deep-copies all nine groups through CloneFieldsCollection, setting the private fields
		/// directly in the object initializer. Each group must be non-null, for example after
		/// PopulateEmptyFieldGroups has run, because CloneFieldsCollection enumerates its argument.
		/// </summary>
		public object Clone()
		{

			return new DisplayConfig()
			{
				_balanceFieldGroup = this.CloneFieldsCollection(this._balanceFieldGroup),
				_captureFieldGroup = this.CloneFieldsCollection(this._captureFieldGroup),
				_correctFieldGroup = this.CloneFieldsCollection(this._correctFieldGroup),
				_historyFieldGroup = this.CloneFieldsCollection(this._historyFieldGroup),
				_historyDetailFieldGroup = this.CloneFieldsCollection(this._historyDetailFieldGroup),
				_searchFieldGroup = this.CloneFieldsCollection(this._searchFieldGroup),
				_mainFieldGroup = this.CloneFieldsCollection(this._mainFieldGroup),
				_depositApprovalFieldGroup = this.CloneFieldsCollection(_depositApprovalFieldGroup),
				_depositApprovalDetailFieldGroup = this.CloneFieldsCollection(_depositApprovalDetailFieldGroup)
			};
		}

		/// <summary>
		/// Builds a new list in the same order, holding each element's Clone() cast with as, so
		/// edits to the result do not alter the input list. The input list must not be null.
		/// </summary>
		public List<CaptureField> CloneFieldsCollection(List<CaptureField> inFields)
		{
			List<CaptureField> outFields = new List<CaptureField>();
			foreach (CaptureField field in inFields)
			{
				outFields.Add(field.Clone() as CaptureField);
			}
			return outFields;
		}

		/// <summary>
		/// Carries a name so that its FieldExists method can be passed as a
		/// Predicate&lt;CaptureField&gt; bound to the current Name.
		/// </summary>
		public class CaptureFieldPredicate
		{
			private string _name = string.Empty;

			public CaptureFieldPredicate()
			{
			}

			public string Name
			{
				get { return _name; }
				set { _name = value; }
			}

			/// <summary>
			/// Exact, case-sensitive match on the field's Name.
			/// </summary>
			public bool FieldExists(CaptureField field)
			{
				return field.Name.Equals(_name);
			}

		}
	}

	/// <summary>
	/// Stored display configuration for one deposit schema. The DisplayConfig payload stays null
	/// until ReadDisplayConfig or the DisplayConfig setter supplies it.
	/// </summary>
	[Serializable, XmlType(Namespace = "http://schemas.imagingvendor.example/direct/depositgateway/config")]
	public class DisplayConfiguration : ConfigurationObjectBase
	{
		#region Private Members
		private Guid _displayConfigurationId = Guid.Empty;
		private string _description = string.Empty;
		private string _depositSchemaName = string.Empty;
		private DisplayConfig _displayConfig;
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		public DisplayConfiguration()
		{
		}
		internal DisplayConfiguration(ObjectState state)
			: base(state)
		{

		}

		#region Properties
		public Guid DisplayConfigurationId
		{
			get { return _displayConfigurationId; }
			set { _displayConfigurationId = value; }
		}
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		public string DepositSchemaName
		{
			get { return _depositSchemaName; }
			set { _depositSchemaName = value; }
		}
		public DisplayConfig DisplayConfig
		{
			get { return _displayConfig; }
			set { _displayConfig = value; }
		}
		#endregion

		/// <summary>
		/// Replaces the current DisplayConfig with one parsed from XML. Unlike
		/// DeviceConfiguration.ReadConfigFromXml, nothing is caught, so parse errors reach the
		/// caller.
		/// </summary>
		public void ReadDisplayConfig(string displayConfig)
		{
			_displayConfig = ReadConfig(displayConfig);
		}
		
		/// <summary>
		/// Serializes whatever DisplayConfig is currently held, which may still be null if nothing
		/// was read or assigned.
		/// </summary>
		public string WriteDisplayConfig()
		{
			return WriteConfig(_displayConfig);
		}

		#region Private Methods
		private DisplayConfig ReadConfig(string xml)
		{ 
			return Direct.Utility.XmlFactory.FromXmlString<DisplayConfig>(xml);
		}

		private string WriteConfig(DisplayConfig config)
		{
			return Direct.Utility.XmlFactory.ToXmlString(config);
		}
		#endregion
	}
	#endregion
}
