/*
 * Holds only the caller's credentials, handed to the base request, in the same shape as
 * GetAvailableForCancelRunIdsRequest.
 */
using System;
namespace Syrinex.Direct.CaptureServer.Contract
{
	[Serializable]
	[CEContractXmlType]
	public class GetAvailableRunIdsRequest : CaptureEngineRequest
	{
        public GetAvailableRunIdsRequest() { }
        public GetAvailableRunIdsRequest(CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
        }
	}
}
