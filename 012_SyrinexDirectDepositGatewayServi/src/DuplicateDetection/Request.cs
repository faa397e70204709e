/*
 * Pairs one queued request with its later response across threads. The response loop calls
 * SetResponse, which stores the value, marks it set and signals a manual-reset event; the waiting
 * caller blocks on that event up to a timeout.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Syrinex.Direct.DepositGateway.Services.DuplicateDetection
{
    [DebuggerDisplay("Id = {Id}")]
    public class Request<TRequest, TResponse, TKey>: IRequest<TRequest, TResponse, TKey>
    {
        public TRequest Value { get; set; }

        public TKey Id { get; set; }

        public TResponse Response { get; private set; }

        private bool IsSet = false;

        private ManualResetEvent ResetEvent { get; set; }

        public Request(TRequest value, TKey id)
        {
            this.Value = value;
            this.Id = id;
            this.ResetEvent = new ManualResetEvent(false);
        }

        /// <summary>
        /// Because the event stays signalled once set, waiting again after a response returns at
        /// once.
        /// </summary>
        public TResponse WaitForResponse(TimeSpan timeout)
        {
            ResetEvent.WaitOne(timeout);

            // The set flag, not the WaitOne result, decides the outcome. Example: a 5-second
            // timeout with no response throws a TimeoutException naming 5000 ms and the request
            // id.
            if (!IsSet)
                throw new TimeoutException(
                    string.Format("Allotted time of {0}(ms) Elapsed while waiting for request '{1}'"
                    , timeout.TotalMilliseconds, this.Id.ToString()));

            return Response;
        }

        public void SetResponse(TResponse response)
        {
            Response = response;
            this.IsSet = true;
            this.ResetEvent.Set();
        }
    }
}
