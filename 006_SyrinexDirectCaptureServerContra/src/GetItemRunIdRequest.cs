/*
 * Carries one item Guid and the caller's credentials. The parameterless constructor leaves ItemId
 * as Guid.Empty until it is set.
 */
using System;
namespace Syrinex.Direct.CaptureServer.Contract
{
	[Serializable]
	[CEContractXmlType]
	public class GetItemRunIdRequest : CaptureEngineRequest
	{
        public Guid ItemId { get; set; }
        public GetItemRunIdRequest() { }
        public GetItemRunIdRequest(Guid itemId, CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
            ItemId = itemId;
        }
	}
}
