/*
 * Holds one privilege: an id, an internal name, a display name, a grouping label and the name of
 * the role category it belongs to. Every field starts as Guid.Empty or an empty string, never
 * null.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Membership.Common
{
	[XmlType(Namespace = "http://schemas.vendor.example/security/membership")]
	public class SyrinexPrivilege
	{
		private System.Guid _privilegeId = System.Guid.Empty;
		private string _name = string.Empty;
		private string _displayName = string.Empty;
		private string _privilegeGrouping = string.Empty;
		/// <summary>
		/// SyrinexRole reads this value from its first privilege when the role has no category of
		/// its own.
		/// </summary>
		private string _roleCategoryName = string.Empty;

		public SyrinexPrivilege()
		{
		}

		public System.Guid PrivilegeId
		{
			get { return _privilegeId; }
			set { _privilegeId = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string DisplayName
		{
			get { return _displayName; }
			set { _displayName = value; }
		}

		public string RoleCategoryName
		{
			get { return _roleCategoryName; }
			set { _roleCategoryName = value; }
		}

		public string PrivilegeGrouping
		{
			get { return _privilegeGrouping; }
			set { _privilegeGrouping = value; }
		}
	}
}
