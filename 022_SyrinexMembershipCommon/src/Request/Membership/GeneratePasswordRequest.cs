/*
 * Request with no data of its own beyond the provider name handed to BaseRequest.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class GeneratePasswordRequest : BaseRequest
	{
		public GeneratePasswordRequest()
		{

		}

		public GeneratePasswordRequest(string providerName)
			: base(providerName)
		{

		}


	}
}
