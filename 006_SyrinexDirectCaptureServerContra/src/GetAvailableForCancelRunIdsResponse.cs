/*
 * Returns the run ids as a Guid array in Value; the constructor assigns whatever array it is
 * given.
 */
using System;
namespace Syrinex.Direct.CaptureServer.Contract
{
    [Serializable]
    [CEContractXmlType]
    public class GetAvailableForCancelRunIdsResponse : CaptureEngineResponse<Guid[]>
    {
        public GetAvailableForCancelRunIdsResponse() { }
        public GetAvailableForCancelRunIdsResponse(Guid[] value)
        {
            Value = value;
        }
    }
}
