/*
 * Returns a report as a DataSet held in Value. The parameterless constructor does not set Value.
 */
using System;
using System.Data;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class ExecuteReportResponse : CaptureEngineResponse<DataSet>
    {
        public ExecuteReportResponse() { }
        public ExecuteReportResponse(DataSet report)
        {
            Value = report;
        }
    }
}
