/*
 * Asks for a message count for the one branch named in BranchName, with the credentials passed to
 * the base request. The DebuggerDisplay attribute shows BranchName alongside RequestId and Version
 * when the request is inspected in a debugger.
 */
using System;
using System.Diagnostics;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    [DebuggerDisplay("BranchName = {BranchName}, RequestId = {RequestId}, Version = {Version}")]
    public class GetMessagesCountRequest : CaptureEngineRequest
    {
        public string BranchName { get; set; }
        public GetMessagesCountRequest() {}
        public GetMessagesCountRequest(string branchName, CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
            BranchName = branchName;
        }
    }
}
