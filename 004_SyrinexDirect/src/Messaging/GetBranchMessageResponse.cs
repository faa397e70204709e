/*
 * A serializable response wrapping a message as a raw XmlNode. Its parameterless constructor
 * leaves Message null until it is assigned.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    [Serializable]
    [XmlType(Namespace = Namespaces.Message)]
	public class GetBranchMessageResponse
	{
		public GetBranchMessageResponse() { }

		public GetBranchMessageResponse(XmlNode message)
		{
			this.Message = message;
		}

		public XmlNode Message { get; set; }
	}
}
