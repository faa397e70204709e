/*
 * Returns a bool result in Value. System.Serializable is written in full because the file has no
 * using directive.
 */
namespace Syrinex.Direct.CaptureServer.Contract
{
    [System.Serializable]
    [CEContractXmlType]
	public class SetBranchForUserResponse : CaptureEngineResponse<bool>
	{
        public SetBranchForUserResponse(bool result)
        {
            Value = result;
        }
        public SetBranchForUserResponse() { }
	}
}
