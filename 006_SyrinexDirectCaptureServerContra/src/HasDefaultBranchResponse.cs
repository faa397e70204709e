/*
 * Returns the answer as a bool in Value. The parameterless constructor does not set it.
 */
using System;
namespace Syrinex.Direct.CaptureServer.Contract
{
	[Serializable]
	[CEContractXmlType]
	public class HasDefaultBranchResponse : CaptureEngineResponse<bool>
	{
        public HasDefaultBranchResponse(bool hasDefaultBranch)
        {
            Value = hasDefaultBranch;
        }
        public HasDefaultBranchResponse()
        {}
	}
}
