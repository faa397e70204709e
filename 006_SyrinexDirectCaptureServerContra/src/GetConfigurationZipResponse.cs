/*
 * Returns the configuration archive as raw bytes in Value; the bytes are neither unpacked nor
 * checked here.
 */
using System;
namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetConfigurationZipResponse : CaptureEngineResponse<byte[]>
    {
        public GetConfigurationZipResponse() { }
        public GetConfigurationZipResponse(byte[] value)
        {
            Value = value;
        }
    }
}
