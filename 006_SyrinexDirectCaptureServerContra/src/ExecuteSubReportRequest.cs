/*
 * Asks for a named sub-report tied to one Guid Id within a date range and branch, and passes the
 * credentials to the base request.
 */
using System;
namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class ExecuteSubReportRequest : CaptureEngineRequest
    {
        public string BranchName { get; set; }
        public DateTime EndDate { get; set; }
        public Guid Id { get; set; }
        public string ReportName { get; set; }
        public DateTime StartDate { get; set; }
        public ExecuteSubReportRequest() { }
        /// <summary>
        /// Unlike ExecuteReportRequest it carries no institution name, and each argument is stored
        /// unchanged.
        /// </summary>
        public ExecuteSubReportRequest(string reportName, Guid id, DateTime startDate, DateTime endDate, string branchName, CaptureEngineUserCredentials credentials)
            : base(credentials)
        {
            ReportName = reportName;
            Id = id;
            StartDate = startDate;
            EndDate = endDate;
            BranchName = branchName;
        }
    }
}
