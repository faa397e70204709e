/*
 * Has the same shape as GetMessagesCountRequest: one BranchName plus credentials, with the same
 * debugger display, but this request asks for the messages themselves.
 */
using System;
using System.Diagnostics;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    [DebuggerDisplay("BranchName = {BranchName}, RequestId = {RequestId}, Version = {Version}")]
    public class GetMessagesRequest : CaptureEngineRequest
    {
        public string BranchName { get; set; }
        public GetMessagesRequest() {}
        public GetMessagesRequest(string branchName, CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
            BranchName = branchName;
        }
    }
}
