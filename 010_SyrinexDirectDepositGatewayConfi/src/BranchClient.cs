using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;


namespace Syrinex.Direct.DepositGateway.Configuration
{
	/// <summary>
	/// This class maps the client Ids to branch Ids for web clients connecting to
	/// the deposit source service
	/// We need this to get around the Client GUIDs being written to the deposit external Id field
	/// as well as the bizzare channel id population mechanism.
	/// </summary>
	[XmlType( Namespace = "http://schemas.imaging.example/direct/depositgateway/config" )]
	internal class BranchClient : ConfigurationObjectBase
	{
		/// <summary>
		/// Maps one web client to a branch so its branch configuration can be found, and carries
		/// the sequence prefix used for that client.
		/// </summary>
		Guid _clientId = Guid.Empty;
		Guid _branchId = Guid.Empty;
		/// <summary>
		/// Zero until set; the shown code puts no range on it.
		/// </summary>
		int _sequencePrefix = 0;
		
		/// <summary>
		/// this is the clients unique id
		/// </summary>
		public Guid ClientId
		{
			get { return this._clientId; }
			set { _clientId = value; }
		}

		/// <summary>
		/// this is the branch id it maps to, we need this to later 
		/// get the branch configuration
		/// </summary>
		public Guid BranchId
		{
			get { return _branchId; }
			set { _branchId = value; }
		}

		/// <summary>
		/// The sequence prefix for this branch and client
		/// </summary>
		public int SequencePrefix
		{
			get { return _sequencePrefix; }
			set { _sequencePrefix = value; }
		}
	}
}
