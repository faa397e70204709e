/*
 * Wraps a single Guid result in Value. Because Guid is a value type, the result cannot be null.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetGroupRunIdResponse : CaptureEngineResponse<Guid>
    {
        public GetGroupRunIdResponse() { }
        public GetGroupRunIdResponse(Guid value)
        {
            Value = value;
        }
    }
}
