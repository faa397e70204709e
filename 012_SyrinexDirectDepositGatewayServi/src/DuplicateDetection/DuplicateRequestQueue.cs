/*
 * Keys each request by the item id string in its alternative field and reads the same field from
 * each response's submitted item, so a response is matched to the pending request for the same
 * item.
 */
using Syrinex.VectorDuplicateDetection;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Services.DuplicateDetection
{
    public class DuplicateRequestQueue : RequestQueue<DuplicateRequest, DuplicateResponse, string>
    {
        public DuplicateRequestQueue(IDelayedResponder<DuplicateRequest, DuplicateResponse> requestor, IThreadDispatcher dispatcher)
            : base(requestor,
                  r => r.OptionalFields.UnMatchedAlternativeField,
                  s => s.SubmittedItem.UnmatchedAlternativeField,
                  dispatcher)
        { }
    }

}
