/*
 * Carries only credentials. System.Serializable is written out in full because this file has no
 * using directives.
 */
namespace Syrinex.Direct.CaptureServer.Contract
{
	[System.Serializable]
	[CEContractXmlType]
	public class GetTransmittableCaptureRunsRequest : CaptureEngineRequest
	{
        public GetTransmittableCaptureRunsRequest() { }
        public GetTransmittableCaptureRunsRequest(CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
        }
	}
}
