/*
 * Carries nothing beyond the credentials passed to the base request, so it adds no filter of its
 * own.
 */
using System;
namespace Syrinex.Direct.CaptureServer.Contract
{
	[Serializable]
	[CEContractXmlType]
	public class GetAvailableForCancelRunIdsRequest : CaptureEngineRequest
	{
        public GetAvailableForCancelRunIdsRequest() { }
        public GetAvailableForCancelRunIdsRequest(CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
        }
	}
}
