/*
 * Request carrying the full BaseMultiProfilesRequest criteria to a named provider with no fields
 * of its own; it matches GetCountLockedUsersForMultiProfilesRequest member for member.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class UnlockUsersForMultiProfilesRequest : BaseMultiProfilesRequest
	{

		public UnlockUsersForMultiProfilesRequest()
		{

		}

		public UnlockUsersForMultiProfilesRequest(string userName, string profilePropertyName, string profilePropertyValue,
																	  string profilePropertyName2, string profilePropertyValue2, string[] excludeRoles, string providerName)
			: base(userName, profilePropertyName, profilePropertyValue, profilePropertyName2, profilePropertyValue2, excludeRoles, providerName)
		{

		}

	}
}
