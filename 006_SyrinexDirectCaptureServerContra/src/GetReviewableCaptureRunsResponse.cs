/*
 * Returns the matching runs as an XmlNode array in Value, unlike the Info variant, which returns
 * CaptureRunInfo objects.
 */
using System;
using System.Xml;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetReviewableCaptureRunsResponse : CaptureEngineResponse<XmlNode[]>
    {
        public GetReviewableCaptureRunsResponse() { }
        public GetReviewableCaptureRunsResponse(XmlNode[] value)
        {
            Value = value;
        }
    }
}
