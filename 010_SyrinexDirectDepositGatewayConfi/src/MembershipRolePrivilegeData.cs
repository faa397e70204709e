namespace Syrinex.Direct.DepositGateway.Configuration
{
	using System.Xml.Serialization;
	using Syrinex.Membership.Common;

	[XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
	public class MembershipRolePrivilegeData : ConfigurationObjectBase
	{
		/// <summary>
		/// Role details.
		/// </summary>
		private SyrinexRole _role;

		/// <summary>
		/// Instantiate class.
		/// </summary>
		public MembershipRolePrivilegeData()
		{
			// Every constructor sets a role, so RoleData is non-null unless a caller assigns null.
			_role = new SyrinexRole();
		}

		/// <summary>
		/// Instantiate class with supplied state.
		/// </summary>
		public MembershipRolePrivilegeData(ObjectState state) :
			base(state)
		{
			_role = new SyrinexRole();
		}

		/// <summary>
		/// Instantiate new instance and copy all details
		/// from supplied instance.
		/// </summary>
		public MembershipRolePrivilegeData(MembershipRolePrivilegeData copy)
		{
			// The copy gets its own role built from the source's role data, so later changes to
			// one instance's role do not reach the other. Base state is not passed on, so the copy
			// starts with the default base state.
			_role = new SyrinexRole(copy.RoleData);
		}

		/// <summary>
		/// Role details.
		/// </summary>
		public SyrinexRole RoleData
		{
			get { return _role; }
			set { _role = value; }
		}
	}
}
