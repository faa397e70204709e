using System;
using System.Xml;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/direct/messaging")]
	public class GetBranchMessageResponse
	{
		/// <summary>
		/// Parameterless for XML serialization; Message stays null until set.
		/// </summary>
		public GetBranchMessageResponse() { }

		public GetBranchMessageResponse(XmlNode message)
		{
			this.Message = message;
		}

		public XmlNode Message { get; set; }
	}
}
