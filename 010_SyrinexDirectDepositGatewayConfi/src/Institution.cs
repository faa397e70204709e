/*
 * Holds one institution's configuration for the deposit gateway as a serializable object. It
 * covers group and profile ids, per-channel IQA, display and capture configuration ids (merchant,
 * merchant web, branch, API), custom field groups and lists, limits, scanners and option objects.
 * Most properties are plain get/set over a backing field, but a few setters and SetListProperties
 * also record in a private bit mask which values were assigned, and internal code reads it through
 * IsPropertySet. Payee endorsement, custom field limits and the item-level reject override can be
 * moved to and from XML strings through XmlFactory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

using Syrinex.EvvaDex;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	#region class Institution

	/// <summary>
	/// Marked for binary serialization and put in the config XML namespace; in the debugger an
	/// instance shows as a one-line summary of InstitutionId, PrimaryTR and CreditsFirst.
	/// </summary>
	[Serializable]
	[XmlType( Namespace = "http://schemas.imaging.example/direct/depositgateway/config")]
	[DebuggerDisplay( "InstitutionId={InstitutionId} PrimaryTR={PrimaryTR} CreditsFirst={CreditsFirst}")]
	public class Institution : ConfigurationObjectBase
	{
		#region members

		private Guid _institutionId = Guid.Empty;
		
		private string _description = String.Empty;

		private string _primaryTR = String.Empty;

		/// <summary>
		/// Routing numbers, scanners, memo-post configs, roles and risk review configs start as
		/// empty lists. The custom field lists, ATM profiles and associated approval profiles
		/// declared further down start as null, so code reading those must check for null.
		/// </summary>
		private List<InstitutionRoutingNumber> _routingNumbers = new List<InstitutionRoutingNumber>();
		
		private Guid _merchantDepositGroupId = Guid.Empty;

		private Guid _branchDepositGroupId = Guid.Empty;

		private Guid _branchDeploymentGroupId = Guid.Empty;

		private Guid _merchantDeploymentGroupId = Guid.Empty;

		private Guid _merchantIqaConfigurationId = Guid.Empty;

		private Guid _merchantWebIqaConfigurationId = Guid.Empty;

		private Guid _branchIqaConfigurationId = Guid.Empty;

		private Guid _apiIqaConfigurationId = Guid.Empty;

		private Guid _merchantDisplayConfigurationId = Guid.Empty;

		private Guid _merchantWebDisplayConfigurationId = Guid.Empty;

		private Guid _branchDisplayConfigurationId = Guid.Empty;

		private Guid _apiDisplayConfigurationId = Guid.Empty;

		private Guid _merchantCaptureConfigurationId = Guid.Empty;

		private Guid _merchantWebCaptureConfigurationId = Guid.Empty;

		private Guid _branchCaptureConfigurationId = Guid.Empty;

		private Guid _apiCaptureConfigurationId = Guid.Empty;

		private Guid _merchantDepositCustomFieldGroupId = Guid.Empty;

		private bool _creditsFirst = false;		// nullable bool won't serialize in xml

		private bool _geoLocation = false;

		private int _passwordGracePeriod = 0;

		private bool _enableEmailAlert = false;
		
		private Guid _merchantBatchCustomFieldGroupId = Guid.Empty;

		private Guid _merchantItemCustomFieldGroupId = Guid.Empty;

		private Guid _merchantCouponCustomFieldGroupId = Guid.Empty;

		private Guid _branchDepositCustomFieldGroupId = Guid.Empty;

		private Guid _branchItemCustomFieldGroupId = Guid.Empty;

		private List<Scanner> _scanners = new List<Scanner>();

		private DateTime _branchEndOfDay = DateTime.MinValue;
		
		/// <summary>
		/// PayeeEndorsement, InheritableOptions, DepositAmountLimits and MfaSecurityOptions are
		/// created here, so their getters return an object unless a caller assigns null.
		/// </summary>
		private PayeeEndorsement _payeeEndorsement = new PayeeEndorsement();

		private InheritableOptions _inheritableOptions = new InheritableOptions();

		private DepositAmountLimits _amountLimits = new DepositAmountLimits();

		private Guid _notificationProfileId = Guid.Empty;
		
		private Guid _clientBranchProfileId = Guid.Empty;

		private Guid _apiBranchProfileId = Guid.Empty;
		
		private CustomerContact _primaryContact = null;

		private CustomerAddress _primaryAddress = null;

		private List<MemoPostConfigBase> _lsMemoPostConfigs = new List<MemoPostConfigBase>();

		private List<string> _institutionRoles = new List<string>();

		/// <summary>
		/// Both start null; the ItemTypeConfiguration setter inspects whatever is assigned to
		/// decide whether to record a flag.
		/// </summary>
		private ItemTypeConfiguration _itemConfig = null;

		private ItemConstraintConfiguration _itemConsConfig = null;

		private Guid _merchantApprovalProfileId = Guid.Empty;

		private string _timeZone = String.Empty;

		// API capture amount limits
		public Syrinex.EvvaDex.Currency _usdItemAmountLimit = new Currency( 0, CaptureItemBase.DefaultPrecision);
		/// <summary>
		/// Both limits start as a zero Currency at CaptureItemBase.DefaultPrecision. The public
		/// constructor then raises each to its MaximumValue, while the ObjectState constructor
		/// leaves them at zero. The fields are public and also exposed through UsdItemAmountLimit
		/// and CadItemAmountLimit, so both paths reach the same object.
		/// </summary>
		public Syrinex.EvvaDex.Currency _cadItemAmountLimit = new Currency( 0, CaptureItemBase.DefaultPrecision);
		private List<RiskReviewConfiguration> _riskReviewConfigs = new List<RiskReviewConfiguration>();

		private MfaSecurityOptions _mfaOptions = new MfaSecurityOptions();
		#endregion

		#region ctors

		/// <summary>
		/// Runs after the field initializers, so the limits set here overwrite the zero values
		/// above. ApprovalOptions starts disabled with the None mask. CustomFieldLimits and
		/// ItemLevelRejectOverride get default instances, so their XML writers start from a real
		/// object.
		/// </summary>
		public Institution() 
		{
			this._customFieldLimits = new CustomFieldLimits();
			this.ApprovalOptions = new FIApprovalCodesCriteria() { Enabled = false, Mask = FIApprovalCodes.None};
			// Because the getter returns the Currency object held in the field, setting Value here
			// changes the stored limit itself.
			this.UsdItemAmountLimit.Value = this.UsdItemAmountLimit.MaximumValue;
			this.CadItemAmountLimit.Value = this.CadItemAmountLimit.MaximumValue;
			this.ItemLevelRejectOverride = new FIMerchantApprovalCriteria();
		}

		/// <summary>
		/// Unlike the public constructor, this leaves CustomFieldLimits, ApprovalOptions and
		/// ItemLevelRejectOverride null, and the USD and CAD limits keep their zero value.
		/// </summary>
		internal Institution( ObjectState state ) :
			base ( state ) { }

		#endregion

		private CustomFieldLimits _customFieldLimits;
		private List<ATMProfile> _atmProfiles;

		/// <summary>
		/// All six custom field lists start null; SetListProperties dereferences four of them, so
		/// those must be assigned before it is called.
		/// </summary>
		private List<CustomField> _merchantDepositCustomFields = null;
		private List<CustomField> _merchantBatchCustomFields = null;
		private List<CustomField> _merchantItemCustomFields = null;
		private List<CustomField> _merchantCouponCustomFields = null;
		private List<CustomField> _branchDepositCustomFields = null;
		private List<CustomField> _branchItemCustomFields = null;
		private List<Guid> _associatedApprovalProfiles = null;
		private bool _sendRescanRequestEmail;
		private bool _includeCCBranchContact;
		private bool _showDepositGroupInDashboard;

		private int _merchantWebUserRoleIds = 0;

		/// <summary>
		/// Each value is a distinct power of two, so several can be held at once in _propertyFlags.
		/// For example, after setting NotificationProfileId (1) and PayeeEndorsementConfig (2) the
		/// mask is 3.
		/// </summary>
		[Flags]
		internal enum PropertyFlags
		{
			None = 0,
			NotificationProfile = 1,
			PayeeEndorsement = 2,
			MerchantBatchCustomFieldGroupId = 4,
			MerchantDepositCustomFields = 8,
			MerchantItemCustomFields = 16,
			BranchDepositCustomFields = 32,
			BranchItemCustomFields = 64,
			ItemTypeConfiguration = 128,
			MerchantCouponCustomFieldGroupId = 256
		}

		/// <summary>
		/// Starts as None and only gains bits. SetProperty ORs a flag in and nothing in this class
		/// clears one, so a flag stays set even if the property is later assigned its default
		/// again.
		/// </summary>
		private PropertyFlags _propertyFlags;
		private void SetProperty( PropertyFlags propertyFlag ) { _propertyFlags |= propertyFlag; }
		/// <summary>
		/// Requires every bit of the argument to be present. With a mask of 3,
		/// IsPropertySet(NotificationProfile) is true but NotificationProfile |
		/// MerchantBatchCustomFieldGroupId (5) is false; None always yields true.
		/// </summary>
		internal bool IsPropertySet( PropertyFlags propertyFlag ) { return ( _propertyFlags & propertyFlag ) == propertyFlag; }
		/// <summary>
		/// Sets a flag for a list only when the list is non-empty and its first entry has
		/// AccountDefaults set; later entries are not checked. The batch and coupon lists are not
		/// examined, and those two flags come only from the MerchantBatch and MerchantCoupon group
		/// id setters.
		/// </summary>
		internal void SetListProperties()
		{
			if ( _merchantDepositCustomFields.Count > 0 && _merchantDepositCustomFields[0].IsPropertySet( CustomField.PropertyFlags.AccountDefaults ))
				SetProperty( PropertyFlags.MerchantDepositCustomFields );
			if ( _merchantItemCustomFields.Count > 0 && _merchantItemCustomFields[0].IsPropertySet( CustomField.PropertyFlags.AccountDefaults ))
				SetProperty( PropertyFlags.MerchantItemCustomFields );
			if ( _branchDepositCustomFields.Count > 0 && _branchDepositCustomFields[0].IsPropertySet( CustomField.PropertyFlags.AccountDefaults ))
				SetProperty( PropertyFlags.BranchDepositCustomFields );
			if ( _branchItemCustomFields.Count > 0 && _branchItemCustomFields[0].IsPropertySet( CustomField.PropertyFlags.AccountDefaults ))
				SetProperty( PropertyFlags.BranchItemCustomFields );
		}

		#region properties

		public Guid InstitutionId
		{
			get { return _institutionId; }
			set { _institutionId = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public string PrimaryTR
		{
			get { return _primaryTR; }
			set { _primaryTR = value; }
		}

		public List<InstitutionRoutingNumber> RoutingNumbers
		{
			get { return _routingNumbers; }
			set { _routingNumbers = value; }
		}


		public Guid MerchantDepositGroupId
		{
			get { return _merchantDepositGroupId; }
			set { _merchantDepositGroupId = value; }
		}

		public Guid BranchDepositGroupId
		{
			get { return _branchDepositGroupId; }
			set { _branchDepositGroupId = value; }
		}

		/// <summary>
		/// Obsolete alias that reads and writes the same field as BranchDeploymentGroupId, never
		/// the merchant deployment group.
		/// </summary>
		[ Obsolete( "Use BranchDeploymentGroupId or MerchantDeploymentGroupId instead" ) ]
		public Guid DeploymentGroupId
		{
			get { return _branchDeploymentGroupId; }
			set { _branchDeploymentGroupId = value; }
		}

		public Guid BranchDeploymentGroupId 
		{
			get { return _branchDeploymentGroupId; }
			set { _branchDeploymentGroupId = value; }
		}

		public Guid MerchantDeploymentGroupId 
		{
			get { return _merchantDeploymentGroupId; }
			set { _merchantDeploymentGroupId = value; }
		}

		public Guid MerchantIqaConfigurationId
		{
			get { return _merchantIqaConfigurationId; }
			set { _merchantIqaConfigurationId = value; }
		}

		public Guid MerchantWebIqaConfigurationId
		{
			get { return _merchantWebIqaConfigurationId; }
			set { _merchantWebIqaConfigurationId = value; }
		}

		public Guid BranchIqaConfigurationId
		{
			get { return _branchIqaConfigurationId; }
			set { _branchIqaConfigurationId = value; }
		}

		public Guid ApiIqaConfigurationId
		{
			get { return _apiIqaConfigurationId; }
			set { _apiIqaConfigurationId = value; }
		}

		public Guid MerchantDisplayConfigurationId
		{
			get { return _merchantDisplayConfigurationId; }
			set { _merchantDisplayConfigurationId = value; }
		}
		
		public Guid MerchantWebDisplayConfigurationId
		{
			get { return _merchantWebDisplayConfigurationId; }
			set { _merchantWebDisplayConfigurationId = value; }
		}

		public Guid BranchDisplayConfigurationId
		{
			get { return _branchDisplayConfigurationId; }
			set { _branchDisplayConfigurationId = value; }
		}

		public Guid ApiDisplayConfigurationId
		{
			get { return _apiDisplayConfigurationId; }
			set { _apiDisplayConfigurationId = value; }
		}

		public Guid MerchantCaptureConfigurationId
		{
			get { return _merchantCaptureConfigurationId; }
			set { _merchantCaptureConfigurationId = value; }
		}

		public Guid MerchantWebCaptureConfigurationId
		{
			get { return _merchantWebCaptureConfigurationId; }
			set { _merchantWebCaptureConfigurationId = value; }
		}

		public Guid BranchCaptureConfigurationId
		{
			get { return _branchCaptureConfigurationId; }
			set { _branchCaptureConfigurationId = value; }
		}

		public Guid ApiCaptureConfigurationId
		{
			get { return _apiCaptureConfigurationId; }
			set { _apiCaptureConfigurationId = value; }
		}

		public Guid MerchantDepositCustomFieldGroupId
		{
			get { return _merchantDepositCustomFieldGroupId; }
			set { _merchantDepositCustomFieldGroupId = value; }
		}

		public bool CreditsFirst
		{
			get { return _creditsFirst; }
			set { _creditsFirst = value; }
		}

		public bool Geolocation
		{
			get { return _geoLocation; }
			set { _geoLocation = value; }
		}

		public int PasswordGracePeriod
		{
			get { return _passwordGracePeriod; }
			set { _passwordGracePeriod = value; }
		}

		public bool EnableEmailAlert
		{
			get { return _enableEmailAlert; }
			set { _enableEmailAlert = value; }
		}

		public Guid MerchantBatchCustomFieldGroupId
		{
			get { return _merchantBatchCustomFieldGroupId; }
			set 
			{ 
				_merchantBatchCustomFieldGroupId = value;
				// Records the flag on every assignment, even when the value is Guid.Empty or
				// unchanged.
				SetProperty( PropertyFlags.MerchantBatchCustomFieldGroupId );
			}
		}

		public Guid MerchantItemCustomFieldGroupId
		{
			get { return _merchantItemCustomFieldGroupId; }
			set { _merchantItemCustomFieldGroupId = value; }
		}

		public Guid MerchantCouponCustomFieldGroupId
		{
			get { return _merchantCouponCustomFieldGroupId; }
			set 
			{ 
				_merchantCouponCustomFieldGroupId = value; 
				// Records its flag on every assignment, the same way the batch group id setter
				// does.
				SetProperty( PropertyFlags.MerchantCouponCustomFieldGroupId );
			}
		}

		public Guid BranchDepositCustomFieldGroupId
		{
			get { return _branchDepositCustomFieldGroupId; }
			set { _branchDepositCustomFieldGroupId = value; }
		}

		public Guid BranchItemCustomFieldGroupId
		{
			get { return _branchItemCustomFieldGroupId; }
			set { _branchItemCustomFieldGroupId = value; }
		}


		public InheritableOptions InheritableOptions
		{
			get { return _inheritableOptions; }
			set { _inheritableOptions = value; }
		}

		public DepositAmountLimits AmountLimits
		{
			get { return _amountLimits; }
			set { _amountLimits = value; }
		}
		
		public CustomerContact PrimaryContact
		{
			get { return _primaryContact; }
			set { _primaryContact = value; }
		}

		public CustomerAddress PrimaryAddress
		{
			get { return _primaryAddress; }
			set { _primaryAddress = value; }
		}

		public List<Scanner> Scanners
		{
			get { return _scanners; }
			set { _scanners = value; }
		}

		public ItemTypeConfiguration ItemTypeConfiguration
		{
			get { return _itemConfig; }
			set 
			{ 
				_itemConfig = value; 
				// Records the flag only for a non-null configuration whose first item type has
				// FrontImageCaptureRegions set. Assigning null or a config with no item types
				// leaves any earlier flag in place, since flags are never cleared.
				if ( _itemConfig != null && _itemConfig.ItemTypeConfig.ItemTypes.Count > 0 && _itemConfig.ItemTypeConfig.ItemTypes[0].IsPropertySet( CaptureItemType.PropertyFlags.FrontImageCaptureRegions ))
					SetProperty( PropertyFlags.ItemTypeConfiguration );
			}
		}

		public ItemConstraintConfiguration ItemConstraintConfiguration
		{
			get { return _itemConsConfig; }
			set { _itemConsConfig = value; }
		}

		public List<ATMProfile> ATMProfiles
		{
			get { return _atmProfiles; }
			set { _atmProfiles = value; }
		}


		public List<string> InstitutionRoles
		{
			get { return _institutionRoles; }
			set { _institutionRoles = value; }
		}

		public List<CustomField> MerchantDepositCustomFields
		{
			get { return _merchantDepositCustomFields; }
			set { _merchantDepositCustomFields = value; }
		}

		public List<CustomField> MerchantBatchCustomFields
		{
			get { return _merchantBatchCustomFields; }
			set { _merchantBatchCustomFields = value; }
		}

		public List<CustomField> MerchantItemCustomFields
		{
			get { return _merchantItemCustomFields; }
			set { _merchantItemCustomFields = value; }
		}

		public List<CustomField> MerchantCouponCustomFields
		{
			get { return _merchantCouponCustomFields; }
			set { _merchantCouponCustomFields = value; }
		}

		public List<CustomField> BranchDepositCustomFields
		{
			get { return _branchDepositCustomFields; }
			set { _branchDepositCustomFields = value; }
		}

		public List<CustomField> BranchItemCustomFields
		{
			get { return _branchItemCustomFields; }
			set { _branchItemCustomFields = value; }
		}

		public List<Guid> AssociatedApprovalProfiles
		{
			get { return _associatedApprovalProfiles; }
			set { _associatedApprovalProfiles = value; }
		}

		public DateTime BranchEndOfDay
		{
			get { return _branchEndOfDay; }
			set { _branchEndOfDay = value;	}
		}

		public PayeeEndorsement PayeeEndorsementConfig
		{
			get { return _payeeEndorsement; }
			// Assignment here records the PayeeEndorsement flag; ReadPayeeEndorsementFromXml
			// writes the field directly and does not.
			set { _payeeEndorsement = value; SetProperty( PropertyFlags.PayeeEndorsement ); }
		}

		/// <summary>
		/// Returns false if XmlFactory.FromXmlString throws; in that case the field is not assigned
		/// and the previous endorsement remains. On success the parsed object replaces it and true
		/// is returned.
		/// </summary>
		public bool ReadPayeeEndorsementFromXml( string xml )
		{
			try
			{
				_payeeEndorsement = XmlFactory.FromXmlString<PayeeEndorsement>( xml);
				_payeeEndorsement.ChangeLog = String.Empty;					// otherwise bigger than DB field
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Any exception from serialization is swallowed and reported as String.Empty.
		/// </summary>
		public string WritePayeeEndorsementToXml()
		{
			try
			{
				return XmlFactory.ToXmlString( _payeeEndorsement ); 
			}
			catch
			{}
			return String.Empty;
		}

		public Guid NotificationProfileId
		{
			get { return _notificationProfileId; }
			// Records the NotificationProfile flag on every assignment.
			set { _notificationProfileId = value; SetProperty( PropertyFlags.NotificationProfile ); }
		}

		public Guid ClientBranchProfileId
		{
			get { return _clientBranchProfileId; }
			set { _clientBranchProfileId = value; }
		}

		public Guid ApiBranchProfileId
		{
			get { return _apiBranchProfileId; }
			set { _apiBranchProfileId = value; }
		}

		public CustomFieldLimits CustomFieldLimits
		{
			get { return _customFieldLimits; }
			set { _customFieldLimits = value; }
		}

		public List<MemoPostConfigBase> MemoPostConfigs
		{
			get { return _lsMemoPostConfigs ; }
			set { _lsMemoPostConfigs = value ;}
		}

		/// <summary>
		/// Has no try/catch, unlike the payee endorsement reader. A string that fails to parse
		/// throws to the caller and leaves _customFieldLimits unchanged.
		/// </summary>
		public void ReadCustomFieldLimitsFromXml( string xml )
		{
			_customFieldLimits = XmlFactory.FromXmlString<CustomFieldLimits>( xml);
		}

		/// <summary>
		/// Same pattern as WritePayeeEndorsementToXml: an exception becomes String.Empty.
		/// </summary>
		public string WriteCustomFieldLimitsToXml()
		{
			try
			{
				return XmlFactory.ToXmlString( _customFieldLimits ); 
			}
			catch
			{ }
			return String.Empty;
		}

		public Guid MerchantApprovalProfileId
		{
			get { return _merchantApprovalProfileId; }
			set { _merchantApprovalProfileId = value; }
		}


		public Currency CadItemAmountLimit
		{
			get { return _cadItemAmountLimit; }
			set { _cadItemAmountLimit = value; }
		}
		public Currency UsdItemAmountLimit
		{
			get { return _usdItemAmountLimit; }
			set { _usdItemAmountLimit = value; }
		}
		public MfaSecurityOptions MfaOptions
		{
			get { return _mfaOptions; }
			set { _mfaOptions = value; }
		}
		/// <summary>
		/// Auto-property with no initializer; only the public constructor fills it, so it is null
		/// after the ObjectState constructor until assigned.
		/// </summary>
		public FIApprovalCodesCriteria ApprovalOptions { get; set; }

		private XAABillingExportConfiguration _xaaBillingExportConfiguration;
		public XAABillingExportConfiguration XAABillingExportConfiguration
		{
			get { return _xaaBillingExportConfiguration; }
			set { _xaaBillingExportConfiguration = value; }
		}

		private SurveySettings _surveySettings;
		public SurveySettings SurveySettings
		{
			get { return _surveySettings; }
			set { _surveySettings = value; }
		}
		
		public List<RiskReviewConfiguration> RiskReviewConfigs
		{ 
			get { return _riskReviewConfigs; }
			set { _riskReviewConfigs = value; } 
		}
		/// <summary>
		/// Like ApprovalOptions, filled only by the public constructor.
		/// </summary>
		public FIMerchantApprovalCriteria ItemLevelRejectOverride { get; set; }

		public bool SendRescanRequestEmail
		{
			get { return _sendRescanRequestEmail; }
			set { _sendRescanRequestEmail = value; }
		}

		public bool IncludeCCBranchContact
		{
			get { return _includeCCBranchContact; }
			set { _includeCCBranchContact = value; }
		}

		public bool ShowDepositGroupInDashboard
		{
			get { return _showDepositGroupInDashboard; }
			set { _showDepositGroupInDashboard = value; }
		}

		public string TimeZone
		{
			get { return _timeZone; }
			set { _timeZone = value; }
		}

		public string CultureInfo { get; set; }
		public string DateTimeFormat { get; set; }

		public int AccessibleMerchantRoles
		{
			get { return _merchantWebUserRoleIds; }
			set { _merchantWebUserRoleIds = value; }
		}
		#endregion

		#region utility

		/// <summary>
		/// Replaces ItemLevelRejectOverride through its setter; errors from
		/// XmlFactory.FromXmlString are not caught and reach the caller.
		/// </summary>
		public void ReadItemLevelRejectOverrideToXml( string xml )
		{
			this.ItemLevelRejectOverride = XmlFactory.FromXmlString<FIMerchantApprovalCriteria>( xml );
		}

		/// <summary>
		/// Turns any serialization exception into String.Empty.
		/// </summary>
		public string WriteItemLevelRejectOverrideToXml()
		{
			try
			{
				return XmlFactory.ToXmlString( this.ItemLevelRejectOverride );
			}
			catch
			{
				return String.Empty;
			}
		}

		#endregion
	}

	#endregion
}
