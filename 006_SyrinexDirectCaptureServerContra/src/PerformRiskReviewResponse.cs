/*
 * Returns the review outcome as RiskReviewDetails in Value. The constructor that takes it is
 * declared before the parameterless one.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class PerformRiskReviewResponse : CaptureEngineResponse<RiskReviewDetails>
    {
        public PerformRiskReviewResponse(RiskReviewDetails result)
        {
            Value = result;
        }
        public PerformRiskReviewResponse()
        {
        }
    }
}
