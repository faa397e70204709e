/*
 * Describes a role by id, name, description, category and privilege list, and is XML-serializable
 * in the same namespace as SyrinexPrivilege. While the category is empty, reading it fills it in
 * from the first privilege.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Syrinex.Membership.Common
{
	[XmlType(Namespace = "http://schemas.vendor.example/security/membership")]
	public class SyrinexRole : IEquatable<SyrinexRole>
	{
		private System.Guid _roleId = System.Guid.Empty;
		private string _description = string.Empty;
		private string _name = string.Empty;
		private string _category = string.Empty;
		private List<SyrinexPrivilege> _privileges = new List<SyrinexPrivilege>();

		public SyrinexRole()
		{ }

		/// <summary>
		/// The new list stops additions or removals on one role from affecting the other, but both
		/// roles still share the same SyrinexPrivilege objects. Reading copy.RoleCategory may also
		/// fill in the source role's category.
		/// </summary>
		public SyrinexRole(SyrinexRole copy)
		{
			_roleId = copy.RoleId;
			_description = copy.Description;
			_name = copy.RoleName;
			_category = copy.RoleCategory;
			_privileges = new List<SyrinexPrivilege>(copy.Privileges.ToArray());
		}

		public System.Guid RoleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		
		public string RoleName
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public List<SyrinexPrivilege> Privileges
		{
			get { return _privileges; }
			set { _privileges = value; }
		}

		public string RoleCategory
		{
			get 
			{
				// If there are no privileges, or the first has an empty category name, the field
				// stays empty and is derived again on the next read.
				if (_category == string.Empty)
				{
					_category = DetermineRoleCategory();
				}

				return _category;
			}
			set { _category = value; }
		}

		private string DetermineRoleCategory()
		{
			if (_privileges.Count > 0)
			{
				return _privileges[0].RoleCategoryName;
			}
			return string.Empty;
		}

		public List<string> GetPrivilegesAsStrings()
		{
			var priv = new List<string>();
			
			foreach(var pr in _privileges)
				priv.Add(pr.Name);

			return priv;
		}

		public bool Equals(SyrinexRole other)
		{
			if (other == null) return false;

			// Only name and id are compared; description, category and privileges are ignored.
			if (other.RoleName == this.RoleName && other.RoleId == this.RoleId)
				return true;
			else
				return false;
		}
	}
}
