/*
 * Holds one deposit group's configuration, from schema and file locations to work types and
 * feature flags, as a plain object that XmlSerializer reads and writes in the namespace below;
 * groups sort by Name, copy field by field and print as their name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Core
{
	[XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/core")]
	public class DepositGroup : DepositGatewayObjectBase, IComparable, ICloneable
	{
		#region Members

		private Guid _depositGroupId = Guid.Empty;
		private String _description = String.Empty;
		private DepositSchemaName _depositSchema = DepositSchemaName.Merchant;
		private String _itemView = String.Empty;
		private String _importXsl = String.Empty;
		private Guid _exportConfigId = Guid.Empty;
		private String _depositDirectory = String.Empty;
		private Boolean _workTypesEnabled;
		/// <summary>
		/// Left null by the parameterless constructor; only the full constructor or the WorkTypes
		/// setter gives it a list.
		/// </summary>
		private List<Direct.WorkType> _workTypes;
		private Boolean _bocEnabled;
		private Boolean _achDecisioningEnabled;
		private DateTime? _notificationDeadline;
		private Boolean _enterpriseDuplicateDetection;

		#endregion

		#region Properties

		public Guid DepositGroupId { get { return _depositGroupId; } set { _depositGroupId = value; } }

		public String Description { get { return _description; } set { _description = value; } }

		public DepositSchemaName DepositSchema { get { return _depositSchema; } set { _depositSchema = value; } }

		public String ItemView { get { return _itemView; } set { _itemView = value; } }

		public String ImportXsl { get { return _importXsl; } set { _importXsl = value; } }

		public Guid ExportConfigId { get { return _exportConfigId; } set { _exportConfigId = value; } }

		public String DepositDirectory { get { return _depositDirectory; } set { _depositDirectory = value; } }

		public Boolean WorkTypesEnabled { get { return _workTypesEnabled; } set { _workTypesEnabled = value; } }

		public List<Direct.WorkType> WorkTypes { get { return _workTypes; } set { _workTypes = value; } }

		/// <summary>
		/// Derived only from the schema, not from WorkTypesEnabled: true for Branch and false for
		/// any other schema, so WorkTypesEnabled can be true while this is false.
		/// </summary>
		public bool SupportsWorkTypes { get { return DepositSchema == DepositSchemaName.Branch; } }

		public bool BocEnabled { get { return _bocEnabled; } set { _bocEnabled = value; } }

		public bool ACHDecisioningEnabled { get { return _achDecisioningEnabled; } set { _achDecisioningEnabled = value; } }

		public DateTime? NotificationDeadline { get { return _notificationDeadline; } set { _notificationDeadline = value; } }

		public bool EnterpriseDuplicateDetection { get { return _enterpriseDuplicateDetection; } set { _enterpriseDuplicateDetection = value; } }

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves every field at its declared default, which is what XmlSerializer needs to create
		/// the object before filling its properties.
		/// </summary>
		public DepositGroup()  { }

		/// <summary>
		/// Does not set BocEnabled, ACHDecisioningEnabled, NotificationDeadline or
		/// EnterpriseDuplicateDetection, so those stay false or null until set through their
		/// properties.
		/// </summary>
		public DepositGroup(Guid depositGroupId, String name, String description, DepositSchemaName depositSchema, String itemView, String importXsl, Guid exportConfigId, String depositDirectory, bool workTypesEnabled, List<Direct.WorkType> workTypes)
		{
			_depositGroupId = depositGroupId;
			_name = name;
			_description = description;
			_depositSchema = depositSchema;
			_itemView = itemView;
			_importXsl = importXsl;
			_exportConfigId = exportConfigId;
			_depositDirectory = depositDirectory;
			_workTypesEnabled = workTypesEnabled;
			_workTypes = workTypes;
		}

		#endregion

		#region IComparable Implementation

		/// <summary>
		/// Orders groups by Name with culture-sensitive string CompareTo; any argument that is not
		/// a DepositGroup, null included, raises ArgumentException.
		/// </summary>
		public Int32 CompareTo(object obj)
		{
			if (obj is DepositGroup)
			{
				DepositGroup depGrp = (DepositGroup)obj;
				return this.Name.CompareTo(depGrp.Name);
			}
			else
			{
				throw new ArgumentException("Object is not a LightWeightConfigObject.");
			}
		}

		#endregion

		#region ICloneable

		/// <summary>
		/// Copies every field, but WorkTypes is copied by reference, so the clone and the original
		/// share one list and adding or removing a work type in either shows in both.
		/// </summary>
		public Object Clone()
		{
			var c = new DepositGroup();
			c.DepositGroupId = _depositGroupId;
			c.Description = _description;
			c.DepositSchema = _depositSchema;
			c.ItemView = _itemView;
			c.ImportXsl = _importXsl;
			c.ExportConfigId = _exportConfigId;
			c.DepositDirectory = _depositDirectory;
			c.Name = _name;
			c.WorkTypesEnabled = _workTypesEnabled;
			c.WorkTypes = _workTypes;
			c.ACHDecisioningEnabled = _achDecisioningEnabled;
			c.BocEnabled = _bocEnabled;
			c.NotificationDeadline = _notificationDeadline;
			c.EnterpriseDuplicateDetection = _enterpriseDuplicateDetection;
			return c;
		}

		#endregion

		/// <summary>
		/// Falls back to the base ToString only when the name is exactly String.Empty; a null name
		/// is returned as null.
		/// </summary>
		public override string ToString()
		{
			if (this._name != String.Empty)
			{
				return this._name;
			}
			else
			{
				return base.ToString();
			}
		}
	}
}
