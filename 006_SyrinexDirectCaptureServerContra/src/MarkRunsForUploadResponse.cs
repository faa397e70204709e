/*
 * Uses the non-generic response base, so it carries no result value.
 */
using System;

namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class MarkRunsForUploadResponse : CaptureEngineResponse
    {
        public MarkRunsForUploadResponse() { }
    }
}
