/*
 * Carries only credentials, which the one-line constructor passes to the base request.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class IsUpdateAvailableRequest : CaptureEngineRequest
    {
        public IsUpdateAvailableRequest() { }
        public IsUpdateAvailableRequest(CaptureEngineUserCredentials credentials) : base(credentials) { }
    }
}
