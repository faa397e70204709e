/*
 * Asks to make SelectedBranch the branch of the user named in UserName. The credentials come first
 * and are kept apart from that user name.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
	[Serializable]
	[CEContractXmlType]
	public class SetBranchForUserRequest : CaptureEngineRequest
	{
        public string UserName { get; set; }
		public string SelectedBranch { get; set; }

        public SetBranchForUserRequest()
        {
        }

        public SetBranchForUserRequest(CaptureEngineUserCredentials credentials, string userName, string selectedBranch)
            : base(credentials)
        {
            UserName = userName;
            SelectedBranch = selectedBranch;
        }
    }
}
