/*
 * Talks to a single detector directly, with no queue: each send returns the detector's status
 * code, and the result is fetched by a separate GetDuplicateResult call. VectorDupDetect must be
 * assigned before any call.
 */
using Syrinex.VectorDuplicateDetection;

namespace Syrinex.Direct.DepositGateway.Services.DuplicateDetection
{
    public class EnterpriseDuplicateManager
    {
        public IVectorDuplicateDetector VectorDupDetect { get; set; }

        public VectorStatusCodes SendIsDuplicateRequest(CaptureItemBase item)
        {
            DuplicateRequest vectorDupReq = item.ToIsDuplicateRequest();
            return VectorDupDetect.SendRequest(vectorDupReq);
        }

        public VectorStatusCodes SendInsertRequest(CaptureItemBase item)
        {
            DuplicateRequest vectorDupReq = item.ToDuplicateInsertRequest();
            return VectorDupDetect.SendRequest(vectorDupReq);
        }

        /// <summary>
        /// Returns whatever the detector holds next; it is not tied to a particular item sent
        /// earlier.
        /// </summary>
        public DuplicateResponse GetDuplicateResult()
        {
            return VectorDupDetect.GetResult();
        }

    }
}
