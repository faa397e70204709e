using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	/// <summary>
	/// Class which can be used to hold info about a merchant
	/// </summary>
	[Serializable]
	[XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
	public class MerchantInfo : ConfigurationObjectBase
	{
		public MerchantInfo()
		{
			// Starts with empty strings rather than nulls for the three text members.
			Name = string.Empty;
			DisplayName = string.Empty;
			Description = string.Empty;
		}

		/// <summary>
		/// Copies the three text values by reference; merchant must not be null.
		/// </summary>
		public MerchantInfo(Merchant merchant)
		{
			Name = merchant.Name;
			DisplayName = merchant.DisplayName;
			Description = merchant.Description;
		}
		
		public string DisplayName { get; set; }
		public string Description { get; set; }
	}
}
