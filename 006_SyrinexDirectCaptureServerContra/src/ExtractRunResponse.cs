/*
 * Returns an extracted run as a single XmlElement, which the constructor places in Value.
 */
using System;
using System.Xml;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
	public class ExtractRunResponse : CaptureEngineResponse<XmlElement>
	{
        public ExtractRunResponse() { }
        public ExtractRunResponse(XmlElement xml)
        {
            Value = xml;
        }
	}
}
