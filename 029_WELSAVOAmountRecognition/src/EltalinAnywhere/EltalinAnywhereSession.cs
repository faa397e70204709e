/*
 * Sends check requests to a remote validation service over WCF and hands the recognized amounts
 * back to callers that wait for them. SendRequestForProcessing builds the request, starts its
 * timer and enqueues it. The queue's handler, SubmitRequest, records it in _sentMap by item id and
 * starts an asynchronous call. The completion handler finds the request again, stores its results
 * or error and sets its ready event, which GetResults waits on for up to the session timeout.
 * Initialize must run before any request is sent, and Close cancels whatever is still pending.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using Syrinex.Direct;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;
using WELSAVO.AmountRecognition.EltalinService;
using Exception = System.Exception;

namespace WELSAVO.AmountRecognition.EltalinAnywhere
{
    /// <summary>
    /// One session object is shared by all requests, so _sentMap, the connection flag and the
    /// request counter are shared state guarded by locks.
    /// </summary>
    [Serializable]
    public class EltalinAnywhereSession : EltalinSessionBase
    {
        /// <summary>
        /// Guards _connected and _lastConnectTime while IsConnected checks and refreshes them.
        /// </summary>
        private readonly object _sync = new object();
        private readonly object _create = new object();
        /// <summary>
        /// Requests that were submitted and not yet completed, keyed by item id; a second request
        /// with the same id replaces the first entry.
        /// </summary>
        Dictionary<string, EltalinAnywhereRequest> _sentMap = new Dictionary<string, EltalinAnywhereRequest>();
        /// <summary>
        /// Null until Initialize runs; SendRequestForProcessing and Close both use it.
        /// </summary>
        private SingleThreadedQueue<EltalinAnywhereRequest> _requestQueue;
        private bool _connected;
        /// <summary>
        /// Set after each connect attempt and each successful submission; IsConnected compares it
        /// with the 30-minute refresh limit.
        /// </summary>
        private DateTime? _lastConnectTime;
        private EltalinServiceClient _client;

        public EltalinAnywhereSession()
        {
        }

        public EltalinAnywhereSession(AmountRecognitionConfiguration config)
        {
            Config = config;
        }

        /// <summary>
        /// Created on first use from the "EltalinAnywhereEndpoint" app setting and reused afterwards.
        /// A missing or empty setting throws on every access until it is set.
        /// </summary>
        public EltalinServiceClient Client
        {
            get
            {
                // The completion handler is attached only when the client is created, so it is
                // registered once per client.
                if (_client == null)
                {
                    var endPointAddress = ConfigurationManager.AppSettings.GetString("EltalinAnywhereEndpoint", string.Empty);
                    if (string.IsNullOrEmpty(endPointAddress))
                    {
                        var errorMessage = @"EltalinAnywhere service endpoint address not provided";
                        Diagnostics.Trace(errorMessage);
                        throw new Exception(errorMessage);
                    }

                    // The binding is looked up by name in the application configuration, while the
                    // address comes from the app setting.
                    _client = new EltalinServiceClient("WSHttpBinding_IEltalinService", new EndpointAddress(endPointAddress));
                    _client.ValidateCheckCompleted += _client_ValidateCheckCompleted;
                }

                return _client;
            }
        }

        /// <summary>
        /// Reading this property may reconnect, which blocks the caller: ten failed health checks
        /// each sleep 5 seconds, so at least 50 seconds pass before it returns false.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                lock (_sync)
                {
                    // 30 min timeout for periodic close and open of connection, that is refresh of connection.
                    if (!_connected || !_lastConnectTime.HasValue || DateTime.Now.Subtract(_lastConnectTime.Value).TotalMinutes >= 30)
                    {
                        // The timestamp is set even when connecting fails; because _connected is
                        // then false, the next read still tries again.
                        _connected = ConnectToEltalinAnywhereService();
                        _lastConnectTime = DateTime.Now;
                    }
                }

                return _connected;
            }
        }

        /// <summary>
        /// Repeated calls keep the existing queue.
        /// </summary>
        public void Initialize()
        {
            lock (_start)
            {
                if (_requestQueue == null)
                {
                    // SubmitRequest is the handler the queue calls for each enqueued request.
                    _requestQueue = new SingleThreadedQueue<EltalinAnywhereRequest>(SubmitRequest);
                }
            }
        }

        public override void SendRequestForProcessing(EltalinRequestBase request)
        {
            var eltalinAnywhereRequest = (EltalinAnywhereRequest)request;
            // The payload is built before the timer starts, so the measured time covers only the
            // wait for the service.
            eltalinAnywhereRequest.CreateRequest();

            CarRequestStarted(eltalinAnywhereRequest);

            // Returns at once; the caller then uses GetResults to wait for the outcome.
            _requestQueue.Enqueue(eltalinAnywhereRequest);
        }

        public override CarLarResults GetResults(EltalinRequestBase itemRequest)
        {
            var eltalinAnywhereRequest = (EltalinAnywhereRequest)itemRequest;

            Diagnostics.Trace("EltalinAnywhereRequest.GetResults");
            EltalinAnywhereResponse response;
            // WaitToComplete returns false when the ready event is not set within _timeout.
            if (!eltalinAnywhereRequest.WaitToComplete(_timeout))
            {
                // Completing with a TimeoutException stores it as the response error, so the check
                // below throws. The item id is queued so that the next CleanUp removes the entry
                // from _sentMap and closes its event.
                CarRequestCompleted(eltalinAnywhereRequest, new TimeoutException("Could not get CAR result. Request timed out: " + eltalinAnywhereRequest.ItemId).Trace());
                AddToClearQueue(eltalinAnywhereRequest.ItemId);
                response = eltalinAnywhereRequest.Response;
            }
            else
            {
                Diagnostics.Trace("EltalinAnywhereRequest.GetResults Ready Event triggered: " + eltalinAnywhereRequest.ItemId);
                response = eltalinAnywhereRequest.Response;
                // The event is closed here only on success; after a timeout, CleanUp closes it.
                eltalinAnywhereRequest.ReadyEvent.Close();
            }

            // Every failure reaches the caller as an exception wrapping the stored error, whether
            // it was a timeout, a cancellation or a service fault.
            if (response.Error != null)
            {
                throw new Exception(string.Format("Could not get CAR result for DocName '{0}'."
                    , eltalinAnywhereRequest.ItemId), response.Error).Trace();
            }

            return response.Results;
        }

        /// <summary>
        ///     Closes this instance of the session.
        /// </summary>
        public override void Close()
        {
            Diagnostics.Trace("EltalinAnywhereSession.Close");
            // CleanUp(true) completes every pending request with a cancellation error before the
            // queue is disposed.
            CleanUp(true);
            _requestQueue.Dispose();
        }

        private bool ConnectToEltalinAnywhereService()
        {
            var numberOfRetries = 10;
            var connected = false;
            // Credentials are applied on every connect attempt, so changes returned by
            // Helper.GetCredentials take effect at the next reconnect.
            Client.ClientCredentials.UserName.UserName = Helper.GetCredentials().Name;
            Client.ClientCredentials.UserName.Password = Helper.GetCredentials().Password;
            // The service certificate must validate through a certificate chain.
            Client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.ChainTrust;
            HealthResponse healthResponse = new HealthResponse();
            try
            {
                // The loop stops at the first health response that reports the engine as
                // connected; otherwise it makes up to 10 attempts, 5 seconds apart.
                for (int i = 1; i <= numberOfRetries; i++)
                {
                    healthResponse = Client.GetHealthInfo();
                    if (!healthResponse.EngineConnected)
                    {
                        Diagnostics.Trace(string.Format("Attempt {0} : Engine not Connected, waiting 5 seconds", i));
                        Thread.Sleep(5000);
                    }
                    else
                    {
                        connected = true;
                        Diagnostics.Trace(string.Format("GetHealthInfo Result: {0}", healthResponse.ToXml().InnerXml));
                        break;
                    }
                }
            }
            catch (FaultException<BadIntegrationFault> ex)
            {
                Diagnostics.Trace(string.Format(@"Something went wrong from an integration point of view while fetching health details. 
                                                        The application will not run correctly until the problem is fixed. Details: {0}", ex.ToString()));
            }
            catch (Exception ex)
            {
                Diagnostics.Trace(string.Format(@"Could not connect to Orboanywhere service or unable to fetch Healthcheck details. Error : {0}", ex.ToString()));
            }

            return connected;
        }

        private void SubmitRequest(EltalinAnywhereRequest requestItem)
        {
            // Holding _done here and in the completion handler keeps _sentMap changes from the two
            // threads apart.
            lock (_done)
            {
                Exception exceptionFound = null;

                try
                {
                    // Registered before the async call so the completion handler can find it
                    // when the reply arrives, and before the connection check so CancelRequest
                    // also completes this request when there is no connection.
                    _sentMap[requestItem.ItemId] = requestItem;
                    // This may block for the reconnect described on IsConnected.
                    if (IsConnected)
                    {
                        // The request is passed as user state, so the completion handler can cast
                        // it back and look up its item id.
                        Client.ValidateCheckAsync(requestItem.Request, _timeout, requestItem);
                        // CleanUp(false) only drops timed-out requests and leaves the others in
                        // flight.
                        CleanUp(false);
                        // Each successful submission moves the timestamp forward, so the 30-minute
                        // refresh happens only after 30 minutes without a submission.
                        _lastConnectTime = DateTime.Now;
                    }
                    else
                    {
                        // No connection with eltalin now then don't let GetResults wait for time out
                        CancelRequest();
                    }
                }
                catch (FaultException<BadIntegrationFault> ex)
                {
                    Diagnostics.Trace(string.Format(@"Something went wrong from an integration point of view while validating check. 
                                                        The application will not run correctly until the problem is fixed. Details: {0}", ex.ToString()));
                    exceptionFound = ex;
                }
                catch (FaultException<ServerDisconnectedFault> ex)
                {
                    Diagnostics.Trace(string.Format("Engine server is disconnected. Details: {0}", ex.ToString()));
                    exceptionFound = ex;
                }
                catch (System.ServiceModel.Security.MessageSecurityException ex)
                {
                    Diagnostics.Trace(string.Format(@"Can be wrong username or password or web service disconnection. 
                                                    Requires restarting the web service or correcting the connection parameters. Details: {0}", ex.ToString()));
                    exceptionFound = ex;
                }
                catch (Exception ex)
                {
                    Diagnostics.Trace(string.Format("Exception in SubmitRequest: {0}", ex.ToString()));
                    exceptionFound = ex;
                }

                // On failure the request is completed with the error and dropped from the map, and
                // _connected is reset so the next submission reconnects.
                if (exceptionFound != null)
                {
                    requestItem.Response.Error = exceptionFound;
                    _sentMap.Remove(requestItem.ItemId);
                    CarRequestCompleted(requestItem, exceptionFound);
                    _connected = false;
                }
            }
        }

        /// <summary>
        /// Runs when the asynchronous call finishes, which may be on a thread other than the
        /// queue's.
        /// </summary>
        private void _client_ValidateCheckCompleted(object sender, ValidateCheckCompletedEventArgs e)
        {
            var asyncRequest = (EltalinAnywhereRequest)e.UserState;
            if (!e.Cancelled && e.Error == null)
            {
                Diagnostics.Trace(string.Format("ValidationResponse for ItemId {0} is: {1}", asyncRequest.ItemId, e.Result.ToXml().InnerXml));
                // The results go to whichever request the map holds under this item id. If there
                // is none, because it timed out and was cleaned up or was cancelled, the reply is
                // dropped.
                asyncRequest.Response = EltalinAnywhereAdapter.GenerateFromValidationResponse(e.Result);

                EltalinAnywhereRequest actualRequest = null;
                lock (_done)
                {
                    if (_sentMap.TryGetValue(asyncRequest.ItemId, out actualRequest) && actualRequest != null)
                    {
                        _sentMap.Remove(actualRequest.ItemId);
                        CarRequestCompleted(actualRequest, asyncRequest.Response.Results);
                    }
                }
            }
            else
            {
                lock (_done)
                {
                    EltalinAnywhereRequest actualRequest = null;
                    if (_sentMap.TryGetValue(asyncRequest.ItemId, out actualRequest) && actualRequest != null)
                    {
                        _sentMap.Remove(actualRequest.ItemId);
                        actualRequest.Response.Error = e.Error;
                        CarRequestCompleted(actualRequest, e.Error);
                    }
                }
                // Logged after the lock is released, including replies whose request was no longer
                // in the map.
                Diagnostics.Trace(string.Format("Error in ValidationResponse for ItemId {0} is: {1}", asyncRequest.ItemId, e.Error.ToString()));
            }
        }

        /// <summary>
        /// Takes no lock of its own; its only caller, SubmitRequest, already holds _done.
        /// </summary>
        private void CancelRequest()
        {
            Diagnostics.Trace("EltalinAnywhereSession.CancelRequest");
            foreach (var eltalinAnywhereRequest in _sentMap.Values)
            {
                CarRequestCompleted(eltalinAnywhereRequest, new Exception("Could not get CAR result. Sent request has been cancelled.").Debug());
            }
            _sentMap.Clear();
        }

        /// <summary>
        /// First drops and closes the requests whose GetResults timed out; when asked, it then
        /// cancels everything still pending.
        /// </summary>
        private void CleanUp(bool cancelPendingRequests)
        {
            Diagnostics.Trace("EltalinAnywhereSession.CleanUp");
            lock (_clearQueue)
            {
                while (_clearQueue.Count > 0)
                {
                    string itemId = _clearQueue.Dequeue();
                    EltalinAnywhereRequest eltalinAnywhereRequest = null;
                    // An id whose request has already completed and left the map is skipped.
                    if (_sentMap.TryGetValue(itemId, out eltalinAnywhereRequest) && eltalinAnywhereRequest != null)
                    {
                        _sentMap.Remove(itemId);
                        eltalinAnywhereRequest.ReadyEvent.Close();
                    }
                }
            }

            if (cancelPendingRequests)
            {
                lock (_start)
                {
                    foreach (var eltalinAnywhereRequest in _sentMap.Values)
                    {
                        CarRequestCompleted(eltalinAnywhereRequest, new Exception("Could not get CAR result. Sent request has been cancelled.").Debug());
                    }
                    _sentMap.Clear();
                }
            }
        }

        /// <summary>
        /// UpdateRequestCount receives the counter value after the increment, so it reports the
        /// number of requests in flight.
        /// </summary>
        private void CarRequestStarted(EltalinAnywhereRequest request)
        {
            request.Timer.Start();
            UpdateRequestCount(Interlocked.Increment(ref _requestCount));
        }

        /// <summary>
        /// The error is stored before the event is set, so a waiting GetResults sees it.
        /// </summary>
        private void CarRequestCompleted(EltalinAnywhereRequest request, Exception ex)
        {
            request.Timer.Stop();
            request.Response.Error = ex;
            request.ReadyEvent.Set();

            Diagnostics.Trace(string.Format("Request completed with errors for ItemId : {0} is {1} ms.", request.ItemId, request.Timer.ElapsedMilliseconds));
            UpdateRequestCount(Interlocked.Decrement(ref _requestCount));
        }

        protected void CarRequestCompleted(EltalinAnywhereRequest request, CarLarResults results)
        {
            request.Timer.Stop();
            request.Response.Results = results;

            // The elapsed time is captured before the event is set and then reported to
            // UpdateResponseTime.
            var r = request.Timer.ElapsedMilliseconds;
            request.ReadyEvent.Set();

            Diagnostics.Trace(string.Format("Request completed successfully for ItemId : {0} is {1} ms.", request.ItemId, request.Timer.ElapsedMilliseconds));
            UpdateRequestCount(Interlocked.Decrement(ref _requestCount));
            UpdateResponseTime(r);
        }
    }
}
