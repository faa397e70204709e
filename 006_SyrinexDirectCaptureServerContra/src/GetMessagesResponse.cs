/*
 * Returns results as an array of XmlNode in Value, so the XML is not turned into typed objects.
 */
using System;
using System.Xml;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetMessagesResponse : CaptureEngineResponse<XmlNode[]>
    {
        public GetMessagesResponse() { }
        public GetMessagesResponse(XmlNode[] value)
        {
            Value = value;
        }
    }
}
