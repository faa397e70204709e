/*
 * Has the same shape as GetUserInstitutionRequest: credentials first, then the UserName to check,
 * which is held separately from the credentials.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
	[Serializable]
	[CEContractXmlType]
	public class HasDefaultBranchRequest : CaptureEngineRequest
	{
		public string UserName {get;set;}

        public HasDefaultBranchRequest()
        {
        }

        public HasDefaultBranchRequest(CaptureEngineUserCredentials credentials, string userName)
            : base(credentials)
        {
            UserName = userName;
        }
	}
}
