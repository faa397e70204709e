/*
 * Answers whether a capture item is a duplicate by enqueueing a check request and blocking until
 * its response arrives or the configured timeout passes. The response becomes a result carrying
 * the duplicate flag, the earlier item's id and the requesting item's id.
 */
using Syrinex.VectorDuplicateDetection;
using System;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Services.DuplicateDetection
{
    public class VectorDuplicateAdapter : IEnterpriseDuplicateService
    {
        public IRequestQueue<DuplicateRequest, DuplicateResponse, string> DuplicateSession { get; set; }
        public VectorDuplicateServerConfiguration Configuration { get; set; }

        public VectorDuplicateAdapter(IRequestQueue<DuplicateRequest, DuplicateResponse, string> queue, VectorDuplicateServerConfiguration config)
        {
            DuplicateSession = queue;
            this.Configuration = config;
        }

        public EnterpriseDuplicateResults IsDuplicate(CaptureItemBase item)
        {
            if (DuplicateSession != null)
            {
                DuplicateRequest req = item.ToIsDuplicateRequest();

                // Blocks the calling thread; if no response arrives within RequestTimeout, this
                // throws TimeoutException.
                var resp = DuplicateSession.Enqueue(req).WaitForResponse(this.Configuration.RequestTimeout);
                if (resp != null)
                {
                    // PreviousItemId is Guid.Empty when the matched item's id cannot be parsed.
                    return new EnterpriseDuplicateResults()
                    {
                        IsDuplicate = resp.IsDuplicate,
                        PreviousItemId = resp.DuplicateItem.TryGetItemId(),
                        RequestId = item.Id
                    };
                }
                else
                    throw new ApplicationException("Cannot Find Duplicate Result for item: " + item.Id);
            }
            else
            {
                // With no queue configured, the check is skipped and null is returned, not a
                // negative result.
                return null;
            }
        }


    }

    /// <summary>
    /// Carries the detector status that caused a send to be rejected; the message includes the
    /// status name.
    /// </summary>
    public class VectorDuplicateCommunicationException : ApplicationException
    {
        public VectorStatusCodes Code { get; set; }
        public VectorDuplicateCommunicationException(VectorStatusCodes code) : base(string.Format("Connection Lost to the session: Unexpected Error Code {0}", code.ToString()))
        {
            Code = code;
        }
    }
}
