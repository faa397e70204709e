/*
 * Returns the runs as typed CaptureRunInfo objects rather than XML, stored in Value by the
 * constructor.
 */
using System;
namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetReviewableCaptureRunsInfoResponse : CaptureEngineResponse<CaptureRunInfo[]>
    {
        public GetReviewableCaptureRunsInfoResponse() { }
        public GetReviewableCaptureRunsInfoResponse(CaptureRunInfo[] value)
        {
            Value = value;
        }
    }
}
