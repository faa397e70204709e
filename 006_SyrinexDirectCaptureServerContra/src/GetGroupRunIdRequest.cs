/*
 * Carries a group Guid and the credentials, and the matching response returns a single run Guid.
 * The parameterless constructor leaves GroupId as Guid.Empty.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
	[Serializable]
	[CEContractXmlType]
	public class GetGroupRunIdRequest : CaptureEngineRequest
	{
		public Guid GroupId { get; set; }
        public GetGroupRunIdRequest() { }
        public GetGroupRunIdRequest(Guid groupId, CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
            GroupId = groupId;
        }
	}
}
