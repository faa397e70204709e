/*
 * Field a merchant search matches against; TaxId is 0 and the default.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	[XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
	public enum MerchantSearchField
	{
		TaxId,
		UserNumber,
		DisplayName
	}
}
