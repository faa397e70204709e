/*
 * Returns the sub-report as a DataSet in Value, in the same shape as ExecuteReportResponse.
 */
using System;
using System.Data;
namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class ExecuteSubReportResponse : CaptureEngineResponse<DataSet>
    {
        public ExecuteSubReportResponse() { }
        public ExecuteSubReportResponse(DataSet value)
        {
            Value = value;
        }
    }
}
