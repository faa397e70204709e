/*
 * Returns the available run ids as a Guid array, stored in Value exactly as given to the
 * constructor.
 */
using System;
namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetAvailableRunIdsResponse : CaptureEngineResponse<Guid[]>
    {
        public GetAvailableRunIdsResponse() { }
        public GetAvailableRunIdsResponse(Guid[] value)
        {
            Value = value;
        }
    }
}
