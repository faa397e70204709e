/*
 * Uses the same status, date and branch filter as GetReviewableCaptureRunsInfoRequest, but without
 * the image-info flag.
 */
using System;
namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
	[CEContractXmlType]
	public class GetReviewableCaptureRunsRequest : CaptureEngineRequest
	{
        /// <summary>
        /// RunStatus is a plain int, and no range is checked here.
        /// </summary>
        public int RunStatus { get; set; }
        public DateTime ProcessingDate { get; set; }
        public string Branch { get; set; }
        public GetReviewableCaptureRunsRequest() { }
        public GetReviewableCaptureRunsRequest(int status, DateTime processingDate, string branch, CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
            RunStatus = status;
            ProcessingDate = processingDate;
            Branch = branch;
        }
	}
}
