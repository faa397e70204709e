/*
 * A serializable response holding an array of message Guids. Its parameterless constructor, used
 * by XML serialization, supplies an empty array instead of null.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    [Serializable]
    [XmlType(Namespace = Namespaces.Message)]
	public class GetBranchMessageIdsResponse
	{		
		public GetBranchMessageIdsResponse()
		:this(new Guid[0]) { }

		public GetBranchMessageIdsResponse(Guid[] messageIds)
		{
			MessageIds = messageIds;
		}

		public Guid[] MessageIds { get; set; }
	}
}
