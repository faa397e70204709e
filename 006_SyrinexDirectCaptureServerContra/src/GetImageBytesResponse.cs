/*
 * Returns the requested image as a raw byte array in Value, with no format information attached.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetImageBytesResponse : CaptureEngineResponse<byte[]>
    {
        public GetImageBytesResponse() { }
        public GetImageBytesResponse(byte[] value)
        {
            Value = value;
        }
    }
}
