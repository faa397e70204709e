/*
 * Choices for handling account information, serialized under the config XML namespace.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	[Serializable]
	[XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
	public enum AccountConversionOption
	{
		KeepExistingAccountInformation,
		AssignNewAccountInformation,
		DontMigrateAccountInformation,
		/// <summary>
		/// Alias sharing value 0 with KeepExistingAccountInformation.
		/// </summary>
		MigrateAccountInformation = KeepExistingAccountInformation
	}
}
