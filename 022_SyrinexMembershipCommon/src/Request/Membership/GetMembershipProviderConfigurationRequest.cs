/*
 * Request carrying only a provider name through BaseRequest; the empty constructor serves
 * XmlSerializer and the other serves callers.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class GetMembershipProviderConfigurationRequest : BaseRequest
	{
		public GetMembershipProviderConfigurationRequest()
		{

		}

		public GetMembershipProviderConfigurationRequest(string providerName)
			: base(providerName)
		{

		}
	}
}
