/*
 * Request holding nothing of its own; its only data is the provider name passed to BaseRequest.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class GetNumberOfUsersOnlineRequest : BaseRequest
	{
		public GetNumberOfUsersOnlineRequest()
		{

		}

		public GetNumberOfUsersOnlineRequest(string providerName)
			: base(providerName)
		{

		}
	}
}
