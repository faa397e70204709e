/*
 * Returns the compatibility answer as a bool in Value.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
	[Serializable]
    [CEContractXmlType]
    public class IsVersionCompatibleResponse : CaptureEngineResponse<bool>
    {
        public IsVersionCompatibleResponse() {}
        public IsVersionCompatibleResponse(bool value)
        {
            Value = value;
        }
	}
}
