/*
 * Returns the count as a plain int in Value, which the constructor sets directly.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetMessagesCountResponse : CaptureEngineResponse<int>
    {
        public GetMessagesCountResponse() { }
        public GetMessagesCountResponse(int value)
        {
            Value = value;
        }
    }
}
