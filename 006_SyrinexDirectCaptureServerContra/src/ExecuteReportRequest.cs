/*
 * Asks for a named report over a StartDate to EndDate range, narrowed by branch and institution
 * names. The caller's credentials are handed to the base request.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class ExecuteReportRequest : CaptureEngineRequest
    {
        public DateTime StartDate { get; set; }
        public string ReportName { get; set; }
        public DateTime EndDate { get; set; }
        public string BranchName { get; set; }
        public string InstitutionName { get; set; }
        public ExecuteReportRequest() { }
        /// <summary>
        /// Each argument is copied into its property as given, with no check that startDate
        /// precedes endDate or that the names are non-null.
        /// </summary>
        public ExecuteReportRequest(string reportName, DateTime startDate, DateTime endDate, string branchName, string institutionName, CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
            ReportName = reportName;
            StartDate = startDate;
            EndDate = endDate;
            BranchName = branchName;
            InstitutionName = institutionName;
        }
    }
}
