/*
 * Returns a capture run as one XmlElement in Value. The parameterless constructor does not set
 * Value, so it stays as the base type leaves it.
 */
using System;
using System.Xml;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetCaptureRunXmlFromStringResponse : CaptureEngineResponse<XmlElement>
    {
        public GetCaptureRunXmlFromStringResponse()
        {
        }

        public GetCaptureRunXmlFromStringResponse(XmlElement value)
        {
            Value = value;
        }
    }
}
