/*
 * Returns the transmittable runs as one XmlElement in Value. The constructor assigns it without
 * any check.
 */
using System;
using System.Xml;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.CaptureServer;
using Syrinex.Direct.Common;
namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetTransmittableCaptureRunsResponse : CaptureEngineResponse<XmlElement>
    {
        public GetTransmittableCaptureRunsResponse() { }
        public GetTransmittableCaptureRunsResponse(XmlElement value)
        {
            Value = value;
        }
    }
}
