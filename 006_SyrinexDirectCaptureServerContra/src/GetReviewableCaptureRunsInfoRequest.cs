/*
 * Filters reviewable capture runs by an integer RunStatus, a ProcessingDate and a Branch name,
 * while IncludeImageInfo asks for image details as well.
 */
using System;
namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
	[CEContractXmlType]
	public class GetReviewableCaptureRunsInfoRequest : CaptureEngineRequest
	{
        public int RunStatus { get; set; }
        public DateTime ProcessingDate { get; set; }
        public string Branch { get; set; }
        public bool IncludeImageInfo { get; set; }
        public GetReviewableCaptureRunsInfoRequest() { }
        /// <summary>
        /// Watch the argument order: credentials come before includeImageInfo, whereas most
        /// requests here take credentials last.
        /// </summary>
        public GetReviewableCaptureRunsInfoRequest(int status, DateTime processingDate, string branch, CaptureEngineUserCredentials credentials, bool includeImageInfo)
            : base(credentials)
        {
            RunStatus = status;
            ProcessingDate = processingDate;
            Branch = branch;
            IncludeImageInfo = includeImageInfo;
        }
	}
}
