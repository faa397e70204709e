/*
 * Holds one merchant group's configuration as a serializable data object. It stores the group's
 * identity, the configuration, deposit and deployment group ids it uses directly, and a parallel
 * set of Inherited values kept alongside them. It also carries amount limits, custom field groups
 * and lists, export templates and counts. Almost every member is a plain get/set over a private
 * field with a default, so a new instance is usable before anything is assigned. A private bit set
 * records whether certain members were assigned: two setters add a bit as they store,
 * SetListProperties adds bits for the deposit and item custom field lists, and IsPropertySet reads
 * them back, with bits only ever added, never cleared.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	/// <summary>
	/// Class which can be used to hold info about a merchant group
	/// </summary>
	[Serializable]
	[XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
	public class MerchantGroup : ConfigurationObjectBase
	{
		/// <summary>
		/// Ids default to Guid.Empty and strings to String.Empty, so a fresh instance returns those
		/// values rather than null.
		/// </summary>
		private Guid _merchantGroupId = Guid.Empty;
		private string _description = String.Empty;
		private Guid _institutionId = Guid.Empty;
		private string _previousName = String.Empty;

		private Guid _merchantCaptureConfigurationId = Guid.Empty;
		private Guid _merchantWebCaptureConfigurationId = Guid.Empty;
		private Guid _merchantIqaConfigurationId = Guid.Empty;
		private Guid _merchantWebIqaConfigurationId = Guid.Empty;
		private Guid _merchantDisplayConfigurationId = Guid.Empty;
		private Guid _merchantWebDisplayConfigurationId = Guid.Empty;

		/// <summary>
		/// Role value held as an int, exposed as AccessibleMerchantRoles, and 0 until set.
		/// </summary>
		private int _merchantWebUserRoleIds = 0;
		private DepositAmountLimits _amountLimits = new DepositAmountLimits();

		/// <summary>
		/// Inherited values are stored apart from the group's own values; nothing in this class
		/// merges them or falls back from one to the other.
		/// </summary>
		private Guid _inheritedMerchantIqaConfigurationId = Guid.Empty;
		private Guid _inheritedMerchantWebIqaConfigurationId = Guid.Empty;
		private Guid _inheritedMerchantDisplayConfigurationId = Guid.Empty;
		private Guid _inheritedMerchantWebDisplayConfigurationId = Guid.Empty;

		private Guid _inheritedMerchantCaptureConfigurationId = Guid.Empty;
		private Guid _inheritedMerchantWebCaptureConfigurationId = Guid.Empty;
		private Guid _inheritedDepositGroupId = Guid.Empty;
		private int _inheritedMerchantWebUserRoleIds = 0;
		/// <summary>
		/// Built with the bool constructor overload, unlike _amountLimits, so the two default limit
		/// objects need not start alike.
		/// </summary>
		private DepositAmountLimits _inheritedAmountLimits = new DepositAmountLimits(true);
		private Guid _inheritedDeploymentGroupId = Guid.Empty;
		private InheritableOptions _inheritableOptions = new InheritableOptions();
		private Guid _deploymentGroupId = Guid.Empty;
		private Guid _depositGroupId = Guid.Empty;
		private Guid _depositCustomFieldGroupId = Guid.Empty;
		private Guid _batchCustomFieldGroupId = Guid.Empty;
		private Guid _itemCustomFieldGroupId = Guid.Empty;
		private Guid _couponCustomFieldGroupId = Guid.Empty;
		/// <summary>
		/// These lists start empty, while the two CustomFieldGroupEx fields below start null, so
		/// those two need a null check before use.
		/// </summary>
		private List<CustomField> _depositCustomFields = new List<CustomField>();
		private List<CustomField> _batchCustomFields = new List<CustomField>();
		private List<CustomField> _itemCustomFields = new List<CustomField>();
		private CustomFieldGroupEx _customFieldsInherited = null;
		private CustomFieldGroupEx _allLevelCustomFields = null;
		private List<ClientExportTemplate> _exportTemplates = new List<ClientExportTemplate>();
		private CustomFieldLimits _customFieldLimits = new CustomFieldLimits();
		/// <summary>
		/// These counts are set independently; nothing here keeps them equal to the sizes of the
		/// custom field lists.
		/// </summary>
		private int _depositCustomFieldCount;
		private int _itemCustomFieldCount;
		private int _batchCustomFieldCount;
		private int _couponCustomFieldCount;
		private bool _limitDashboardExposure;
		/// <summary>
		/// Nullable, unlike the other ids, so an unset approval profile is null rather than
		/// Guid.Empty; InheritedApprovalProfileId still defaults to Guid.Empty.
		/// </summary>
		private Guid? _approvalProfileId;
		private Guid _inheritedApprovalProfileId = Guid.Empty;

		/// <summary>
		/// Bits are added by SetProperty and tested by IsPropertySet. Being private, this field is
		/// not written by XmlSerializer, so a deserialized instance gets bits only from the
		/// flag-setting setters that run while reading.
		/// </summary>
		private PropertyFlags _propertyFlags;
		/// <summary>
		/// None is 0 and each other member is a single bit (1, 2, 4, 8), so they combine with |;
		/// assigning BatchCustomFieldGroupId and then AllLevelCustomFields leaves 1 | 8 = 9.
		/// </summary>
		[Flags]
		internal enum PropertyFlags
		{
			None,
			BatchCustomFieldGroupId = 1 << 0,
			DepositCustomFields = 1 << 1,
			ItemCustomFields = 1 << 2,
			AllLevelCustomFields = 1 << 3,
		};

		public MerchantGroup()
		{
		}

		/// <summary>
		/// Forwards the state object to the base class; reachable only inside the assembly.
		/// </summary>
		internal MerchantGroup(ObjectState state)
			: base(state)
		{
		}

		public Guid MerchantGroupId
		{
			get { return _merchantGroupId; }
			set { _merchantGroupId = value; }
		}
		public String Description
		{
			get { return _description; }
			set { _description = value; }
		}
		public Guid InstitutionId
		{
			get { return _institutionId; }
			set { _institutionId = value; }
		}
		public string PreviousName
		{
			get { return _previousName; }
			set { _previousName = value; }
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

		/// <summary>
		/// Exposes _merchantWebUserRoleIds under a different name, and XmlSerializer uses this
		/// property name for the element.
		/// </summary>
		public int AccessibleMerchantRoles
		{
			get { return _merchantWebUserRoleIds; }
			set { _merchantWebUserRoleIds = value; }
		}
		public Guid DepositGroupId
		{
			get { return _depositGroupId; }
			set { _depositGroupId = value; }
		}

		public DepositAmountLimits AmountLimits
		{
			get { return _amountLimits; }
			set { _amountLimits = value; }
		}
		public Guid DeploymentGroupId
		{
			get { return _deploymentGroupId; }
			set { _deploymentGroupId = value; }
		}
		public Guid InheritedMerchantIqaConfigurationId
		{
			get { return _inheritedMerchantIqaConfigurationId; }
			set { _inheritedMerchantIqaConfigurationId = value; }
		}
		public Guid InheritedMerchantWebIqaConfigurationId
		{
			get { return _inheritedMerchantWebIqaConfigurationId; }
			set { _inheritedMerchantWebIqaConfigurationId = value; }
		}
		public Guid InheritedMerchantCaptureConfigurationId
		{
			get { return _inheritedMerchantCaptureConfigurationId; }
			set { _inheritedMerchantCaptureConfigurationId = value; }
		}
		public Guid InheritedMerchantWebCaptureConfigurationId
		{
			get { return _inheritedMerchantWebCaptureConfigurationId; }
			set { _inheritedMerchantWebCaptureConfigurationId = value; }
		}
		public Guid InheritedMerchantDisplayConfigurationId
		{
			get { return _inheritedMerchantDisplayConfigurationId; }
			set { _inheritedMerchantDisplayConfigurationId = value; }
		}
		public Guid InheritedMerchantWebDisplayConfigurationId
		{
			get { return _inheritedMerchantWebDisplayConfigurationId; }
			set { _inheritedMerchantWebDisplayConfigurationId = value; }
		}

		public int InheritedAccessibleMerchantRoles
		{
			get { return _inheritedMerchantWebUserRoleIds; }
			set { _inheritedMerchantWebUserRoleIds = value; }
		}
		public Guid InheritedDepositGroupId
		{
			get { return _inheritedDepositGroupId; }
			set { _inheritedDepositGroupId = value; }
		}

		public DepositAmountLimits InheritedAmountLimits
		{
			get { return _inheritedAmountLimits; }
			set { _inheritedAmountLimits = value; }
		}

		public InheritableOptions InheritableOptions
		{
			get { return _inheritableOptions; }
			set { _inheritableOptions = value; }
		}

		public Guid DepositCustomFieldGroupId
		{
			get { return _depositCustomFieldGroupId; }
			set { _depositCustomFieldGroupId = value; }
		}

		/// <summary>
		/// Besides storing the value, marks the BatchCustomFieldGroupId bit, even when the value is
		/// Guid.Empty or equals the current one.
		/// </summary>
		public Guid BatchCustomFieldGroupId
		{
			get { return _batchCustomFieldGroupId; }
			set 
			{ 
				_batchCustomFieldGroupId = value;
				SetProperty(PropertyFlags.BatchCustomFieldGroupId);
			}
		}
		public Guid ItemCustomFieldGroupId
		{
			get { return _itemCustomFieldGroupId; }
			set { _itemCustomFieldGroupId = value; }
		}
		public Guid CouponCustomFieldGroupId
		{
			get { return _couponCustomFieldGroupId; }
			set { _couponCustomFieldGroupId = value; }
		}

		/// <summary>
		/// Replacing the list sets no flag; assigning null makes SetListProperties throw a
		/// NullReferenceException on the Count access.
		/// </summary>
		public List<CustomField> DepositCustomFields
		{
			get { return _depositCustomFields; }
			set { _depositCustomFields = value; }
		}
		public List<CustomField> BatchCustomFields
		{
			get { return _batchCustomFields; }
			set { _batchCustomFields = value; }
		}
		public List<CustomField> ItemCustomFields
		{
			get { return _itemCustomFields; }
			set { _itemCustomFields = value; }
		}

		public CustomFieldGroupEx CustomFieldsInherited
		{
			get { return _customFieldsInherited; }
			set { _customFieldsInherited = value; }
		}
		/// <summary>
		/// Marks the AllLevelCustomFields bit on every assignment, including null.
		/// </summary>
		public CustomFieldGroupEx AllLevelCustomFields
		{
			get { return _allLevelCustomFields; }
			set 
			{ 
				_allLevelCustomFields = value;
				SetProperty(PropertyFlags.AllLevelCustomFields);
			}
		}
		public List<ClientExportTemplate> ExportTemplates
		{
			get { return _exportTemplates; }
			set { _exportTemplates = value; }
		}

		public CustomFieldLimits CustomFieldLimits
		{
			get { return _customFieldLimits; }
			set { _customFieldLimits = value; }
		}

		public int DepositCustomFieldCount
		{
			get { return _depositCustomFieldCount; }
			set { _depositCustomFieldCount = value; }
		}
		public int ItemCustomFieldCount
		{
			get { return _itemCustomFieldCount; }
			set { _itemCustomFieldCount = value; }
		}
		public int BatchCustomFieldCount
		{
			get { return _batchCustomFieldCount; }
			set { _batchCustomFieldCount = value; }
		}
		public int CouponCustomFieldCount
		{
			get { return _couponCustomFieldCount; }
			set { _couponCustomFieldCount = value; }
		}

		public Guid InheritedDeploymentGroupId
		{
			get { return _inheritedDeploymentGroupId; }
			set { _inheritedDeploymentGroupId = value; }
		}

		public bool LimitDashboardExposure
		{
			get { return _limitDashboardExposure; }
			set { _limitDashboardExposure = value; }
		}

		public Guid? ApprovalProfileId
		{
			get { return _approvalProfileId; }
			set { _approvalProfileId = value; }
		}
		public Guid InheritedApprovalProfileId
		{
			get { return _inheritedApprovalProfileId; }
			set { _inheritedApprovalProfileId = value; }
		}

		/// <summary>
		/// Adds bits with OR; no method here removes them.
		/// </summary>
		private void SetProperty(PropertyFlags propertyFlag)
		{
			_propertyFlags |= propertyFlag;
		}
		/// <summary>
		/// Call after the deposit and item lists are filled. Only the first element of each is
		/// examined: if it reports CustomField.PropertyFlags.AccountDefaults, the matching bit is
		/// set. An empty list sets nothing, later elements are never looked at, and batch custom
		/// fields are not checked here.
		/// </summary>
		internal void SetListProperties()
		{
			if (_depositCustomFields.Count > 0
				&& _depositCustomFields[0].IsPropertySet(CustomField.PropertyFlags.AccountDefaults))
			{
				SetProperty(PropertyFlags.DepositCustomFields);
			}
			if (_itemCustomFields.Count > 0
				&& _itemCustomFields[0].IsPropertySet(CustomField.PropertyFlags.AccountDefaults))
			{
				SetProperty(PropertyFlags.ItemCustomFields);
			}
		}
		/// <summary>
		/// True only when every bit in the argument is set. With flags 9, AllLevelCustomFields (8)
		/// gives true and ItemCustomFields (4) gives false, while None (0) is always true.
		/// </summary>
		internal bool IsPropertySet(PropertyFlags propertyFlag)
		{
			return (_propertyFlags & propertyFlag) == propertyFlag;
		}
	}
}
