/*
 * Names one run by its Guid RunId and records which client application sent the request, with the
 * credentials going to the base request.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
	[Serializable]
	[CEContractXmlType]
	public class ExtractRunRequest : CaptureEngineRequest
	{
        public Guid RunId { get; set; }
        public DirectClientApplication ClientOrigin { get; set; }

        public ExtractRunRequest()
        {
        }

        /// <summary>
        /// The clientId argument is stored as ClientOrigin.
        /// </summary>
        public ExtractRunRequest(Guid id, DirectClientApplication clientId, CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
            RunId = id;
            ClientOrigin = clientId;
        }
	}
}
