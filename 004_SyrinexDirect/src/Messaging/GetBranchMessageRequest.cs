/*
 * A serializable request naming one message by Guid. Its parameterless constructor leaves
 * MessageId at Guid.Empty until the property is set.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    [Serializable]
    [XmlType(Namespace = Namespaces.Message)]
	public class GetBranchMessageRequest
	{
		public GetBranchMessageRequest() { }

		public GetBranchMessageRequest(Guid messageId)
		{
			MessageId = messageId;
		}

		public Guid MessageId { get; set; }
	}
}
