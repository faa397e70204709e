/*
 * Names the user whose institution is wanted in UserName, kept apart from the credentials. The
 * constructor takes the credentials first and the user name second.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
	[Serializable]
	[CEContractXmlType]
	public class GetUserInstitutionRequest : CaptureEngineRequest
	{
		public string UserName {get;set;}

        public GetUserInstitutionRequest()
        {
        }

        public GetUserInstitutionRequest(CaptureEngineUserCredentials credentials, string userName)
            : base(credentials)
        {
            UserName = userName;
        }
    }
}
