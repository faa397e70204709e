/*
 * Requests the configuration archive. Apart from the credentials handed to the base request, it
 * carries no parameters.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetConfigurationZipRequest : CaptureEngineRequest
    {
        public GetConfigurationZipRequest() { }
        public GetConfigurationZipRequest(CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
        }
    }
}
