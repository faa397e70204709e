/*
 * Request carrying the full BaseMultiProfilesRequest criteria, namely user name, two profile
 * name/value pairs and excluded roles, to a named provider; it adds no fields and its constructor
 * forwards every argument unchanged.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class GetCountLockedUsersForMultiProfilesRequest : BaseMultiProfilesRequest
	{
		public GetCountLockedUsersForMultiProfilesRequest()
		{

		}

		public GetCountLockedUsersForMultiProfilesRequest(string userName, string profilePropertyName, string profilePropertyValue,
																	  string profilePropertyName2, string profilePropertyValue2, string[] excludeRoles, string providerName)
			 : base(userName, profilePropertyName, profilePropertyValue, profilePropertyName2, profilePropertyValue2, excludeRoles, providerName)
		{

		}
	}
}
