/*
 * Turns a responder with separate send and read calls into per-request results. Enqueue records a
 * pending Request under its key and sends it. A loop started on the dispatcher reads responses,
 * finds the pending request with the matching key, and sets its response, which releases the
 * caller waiting on it. Pending requests live in a locked list, and an auto-reset event wakes the
 * loop when work arrives.
 */
using Syrinex.VectorDuplicateDetection;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Services.DuplicateDetection
{
    public class RequestQueue<TRequest, TResponse, TKey> : IDisposable, IRequestQueue<TRequest, TResponse, TKey>
    {

        /// <summary>
        /// Public so owners such as the pooled queue can reach and dispose the underlying
        /// responder.
        /// </summary>
        public IDelayedResponder<TRequest, TResponse> Responder;
        public bool IsRunning { get; private set; }

        /// <summary>
        /// These two selectors must yield equal keys for a request and its response, or the
        /// response cannot be matched.
        /// </summary>
        private Func<TRequest, TKey> GetRequestKey;
        private Func<TResponse, TKey> ResultKeySelector;
        
        public event EventHandler<Syrinex.Direct.EventArgs<Exception>> RequestThreadException;

        public RequestQueue(IDelayedResponder<TRequest, TResponse> responder
            , Func<TRequest, TKey> requestKeySelector
            , Func<TResponse, TKey> resultKeySelector
            , IThreadDispatcher dispatcher)
        {
            this.Responder = responder;

            this.GetRequestKey = requestKeySelector;
            this.ResultKeySelector = resultKeySelector;
            this.Dispatcher = dispatcher;
        }

        private IThreadDispatcher Dispatcher;

        private object SyncRoot = new object();
        
        /// <summary>
        /// Auto-reset: each Set wakes the waiting loop once and then clears.
        /// </summary>
        private AutoResetEvent RequestsEvent = new AutoResetEvent(false);

        /// <summary>
        /// Set once the read loop has exited.
        /// </summary>
        private ManualResetEvent StopEvent = new ManualResetEvent(false);

        private SynchronizedRequestList Requests = new SynchronizedRequestList();

        public int Count { get { return this.Requests.Count; } }

        /// <summary>
        /// IsRunning is set before the loop is dispatched so the loop's while-check passes on
        /// entry.
        /// </summary>
        public void Start()
        {
            this.IsRunning = true;
            Dispatcher.Invoke(this.TryGetRequests);
        }

        /// <summary>
        /// Pending requests are dropped, so callers still waiting on them get a TimeoutException
        /// once their timeout passes.
        /// </summary>
        public void Stop()
        {
            if (this.IsRunning)
            {
                this.IsRunning = false;
                Requests.Clear();
                RequestsEvent.Set();
            }
        }

        /// <summary>
        /// The loop waits on the event only when nothing is pending. While requests are
        /// outstanding, it calls the responder's Get again after each attempt.
        /// </summary>
        private void TryGetRequests()
        {
            while (this.IsRunning)
            {
                if (!IsRunning) break;

                if (Requests.Count == 0)
                {
                    Trace.WriteLine("RequestQueue.TryGetRequests: Waiting For Requests");
                    // Stop also signals this event, so a loop idle here wakes and exits.
                    RequestsEvent.WaitOne();
                }

                TryGetRequest();
            }

            StopEvent.Set();
        }

        /// <summary>
        /// A null response does nothing. Errors from Get or from matching are traced and raised
        /// through RequestThreadException, and the loop keeps running.
        /// </summary>
        private void TryGetRequest()
        {
            TResponse response = default(TResponse);

            try
            {
                if ((response = Responder.Get()) != null)
                {
                    var key = this.ResultKeySelector(response);
                    // Throws when no pending request has this key, for example after Stop cleared
                    // the list; the catch below reports it.
                    var request = Requests.Remove(key);
                    Trace.WriteLine(
                        string.Format(
                        "RequestQueue.TryGetRequest: Request {0} Received."
                        , key.ToString()));
                    request.SetResponse(response);

                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                if (this.RequestThreadException != null)
                {
                    RequestThreadException(this, new EventArgs<Exception>(ex));
                }
            }
        }

        

        public Request<TRequest, TResponse, TKey> Enqueue(TRequest request)
        {
            var key = this.GetRequestKey(request);
            // The request is added before the send, so an early response can be matched; a
            // send failure removes it again, leaving nothing pending.
            var resp = new Request<TRequest, TResponse, TKey>(request, key);
            this.Requests.Add(resp);
            try
            {
                Responder.Send(request);
            }
            catch
            {
                this.Requests.Remove(key);
                throw;
            }
            Trace.WriteLine(
                string.Format(
                "RequestQueue.Enqueue: Request {0} Sent."
                , key.ToString()));
            // Wakes the read loop if it is idle on the event.
            this.RequestsEvent.Set();
            return resp;
        }

        public void Dispose()
        {
            this.Stop();
        }

        /// <summary>
        /// A list guarded by its own lock, shared by callers of Enqueue and by the read loop.
        /// </summary>
        private class SynchronizedRequestList
        {
            private object SyncRoot = new object();
            private List<Request<TRequest, TResponse, TKey>> Requests
                = new List<Request<TRequest, TResponse, TKey>>();

            public void Add(Request<TRequest, TResponse, TKey> request)
            {
                lock (this.SyncRoot)
                {
                    Requests.Add(request);
                }
            }

            public Request<TRequest, TResponse, TKey> Remove(TKey key)
            {
                lock (this.SyncRoot)
                {
                    // First throws InvalidOperationException on no match; with duplicate keys only
                    // the earliest request is removed.
                    var req = Requests.First(r => r.Id.Equals(key));
                    Requests.Remove(req);
                    return req;
                }
            }


            public int Count { get { lock (this.SyncRoot) { return this.Requests.Count; } } }

            internal void Clear()
            {
                lock (SyncRoot)
                {
                    Requests.Clear();
                }
            }
        }
    }
}
