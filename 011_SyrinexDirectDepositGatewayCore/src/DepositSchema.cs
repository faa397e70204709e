/*
 * Pairs a deposit schema name with that schema's default export XSL, as a serializable object
 * whose defaults are the Merchant schema and an empty XSL string.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Core
{
	[XmlType(Namespace="http://schemas.vendor.example/direct/depositgateway/core")]
	public class DepositSchema
	{
		#region Members

		private DepositSchemaName _schemaName = DepositSchemaName.Merchant;
		private String _defaultExportXsl = String.Empty;

		#endregion

		#region Properties

		public DepositSchemaName SchemaName { get { return _schemaName; } set { _schemaName = value; } }

		public String DefaultExportXsl { get { return _defaultExportXsl; } set { _defaultExportXsl = value; } }

		#endregion

		#region Constructors

		public DepositSchema()
		{
		}

		#endregion
	}
}
