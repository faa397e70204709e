/*
 * Contract for a disposable duplicate-detection client that is configured through Configuration
 * and prepared with Initialize; sending returns a status code per request, while responses are
 * fetched by separate GetResult or GetResults calls.
 */
using System;
using System.Collections.Generic;

namespace Syrinex.VectorDuplicateDetection
{
    public interface IVectorDuplicateDetector : IDisposable
    {
        VectorDuplicateServerConfiguration Configuration { get; set; }

        DuplicateResponse GetResult();

        IEnumerable<DuplicateResponse> GetResults(int itemsRequested);

        void Initialize();

        VectorStatusCodes SendRequest(DuplicateRequest request);

        IEnumerable<VectorStatusCodes> SendRequests(IEnumerable<DuplicateRequest> requests);
    }
}
