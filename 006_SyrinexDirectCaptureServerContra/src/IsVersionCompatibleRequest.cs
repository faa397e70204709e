/*
 * Sends the client's version string in ClientVersion together with the credentials. The string is
 * stored as given and is not parsed.
 */
using System;
namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
	public class IsVersionCompatibleRequest : CaptureEngineRequest
	{
        public string ClientVersion { get; set; }

        public IsVersionCompatibleRequest() { }

        public IsVersionCompatibleRequest(string version, CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
            ClientVersion = version;
        }
	}
}
