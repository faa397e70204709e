/*
 * Wraps a single run Guid in Value, which the constructor assigns unchanged.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetItemRunIdResponse : CaptureEngineResponse<Guid>
    {
        public GetItemRunIdResponse() { }
        public GetItemRunIdResponse(Guid value)
        {
            Value = value;
        }
    }
}
