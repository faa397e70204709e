#define TRACE

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Imaging;


namespace Syrinex.Direct.Utility
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IxvivikSession : EltalinSessionBase, IDisposable, INotifyPropertyChanged
    {
        #region Constructors

        public IxvivikSession()
            : this(new IxvivikLib())
        {
        }

        public IxvivikSession(IOrbocapi orbocapi)
        {
            // The proxy wraps the given library so that each call is traced and counted in
            // ConsecutiveExceptions, which the worker thread reads to decide when to drop the
            // session.
            Orbocapi = new OrbocapiProxy() { OrbocapiWrapper = orbocapi };

            // By default set to signal sessions reconnection after 60 seconds
            ReconnectionInterval = TimeSpan.FromSeconds(60);
        }

        #endregion

        #region Destructors

        /// <summary>
        /// Finalizer only executed when encapuslated by application domain wrapper.
        /// Otherwise Dispose is used when used directly in another assembly.
        /// </summary>
        ~IxvivikSession()
        {
            Dispose(false);
        }

        #endregion

        #region Subclasses

        private class OrbocapiProxy : IOrbocapi
        {
            public IOrbocapi OrbocapiWrapper;

            public string GetErrorString(int error)
            {
                // The capacity and the size passed to the engine are the same 128.
                int errorBufLen = 128;
                var errormsg = new StringBuilder();
                errormsg.Capacity = errorBufLen;
                // having some problems with case sensitivity, so call directly
                orbocar_perror(error, errormsg, errorBufLen);
                return errormsg.ToString();
            }

            /// <summary>
            /// Every engine call goes through here. A nonzero return code becomes an exception, and
            /// a success clears the failure list. A failure is appended and rethrown, so the list
            /// holds only the failures since the last success, and the worker stops the session
            /// once it holds more than ten.
            /// </summary>
            private int GetResponse(Func<int> work, string functionName)
            {
                try
                {
                    Trace.WriteLine(string.Format("IxvivikSession.Orbocapi.{0}", functionName));

                    var ret = work();

                    Trace.WriteLine(string.Format("IxvivikSession.Orbocapi.{0} returned {1}", functionName, ret));

                    if (ret != 0)
                    {
                        throw new IxvivikReturnCodeException(functionName, ret, GetErrorString(ret)).Debug();
                    }

                    lock (this)
                    {
                        ConsecutiveExceptions.Clear();
                    }

                    return ret;
                }
                catch (Exception e)
                {
                    lock (this)
                    {
                        ConsecutiveExceptions.Add(e);
                    }

                    throw;
                }
            }

            public int orbocar_open(ref IntPtr fd, string engine, string port, string user, string passwd, string version)
            {
                // Lambdas cannot capture ref parameters, so each ref argument is copied into a
                // local, passed by ref inside the lambda, and copied back after the call.
                var reffd = fd;
                var ret = GetResponse(() => { return OrbocapiWrapper.orbocar_open(ref reffd, engine, port, user, passwd, version); }, "orbocar_open");
                fd = reffd;
                return ret;
            }

            public virtual int orbocar_close(IntPtr fd)
            {
                return GetResponse(() => { return OrbocapiWrapper.orbocar_close(fd); }, "orbocar_close");
            }

            public int orbocar_set_recodoc(IntPtr fd, ref IxvivikRecodoc recodoc, int mode)
            {
                var docCopy = recodoc;
                var ret = GetResponse(() => { return OrbocapiWrapper.orbocar_set_recodoc(fd, ref docCopy, mode); }, "orbocar_set_recodoc");
                recodoc = docCopy;
                return ret;
            }

            public virtual int orbocar_icr_send_with_micr(IntPtr fd, string docname, byte[] img, uint imglen, string micr, string scanName, string refr)
            {
                return GetResponse(() => { return OrbocapiWrapper.orbocar_icr_send_with_micr(fd, docname, img, imglen, micr, scanName, refr); }, "orbocar_icr_send_with_micr");
            }

            public int orbocar_icr_recv(IntPtr fd, ref IxvivikIcrResults icrRes, int mode)
            {
                var reficr = icrRes;
                var ret = GetResponse(() => { return OrbocapiWrapper.orbocar_icr_recv(fd, ref reficr, mode); }, "orbocar_icr_recv");
                icrRes = reficr;
                return ret;
            }

            public void orbocar_perror(int errorcode, StringBuilder error, int size)
            {
                OrbocapiWrapper.orbocar_perror(errorcode, error, size);
            }

            public int orbocar_get_watermark(IntPtr fd, ref int watermark)
            {
                var refwatermark = watermark;
                var ret = GetResponse(() => { return OrbocapiWrapper.orbocar_get_watermark(fd, ref refwatermark); }, "orbocar_get_watermark");
                watermark = refwatermark;
                return ret;
            }

            public int orbocar_get_dpm(IntPtr fd, ref int dpm, ref int rcmnd_hwm, ref int rcmnd_lwm)
            {
                var refdpm = dpm;
                var refrcmnd_hwm = rcmnd_hwm;
                var refrcmnd_lwr = rcmnd_lwm;
                var ret = GetResponse(() => { return OrbocapiWrapper.orbocar_get_dpm(fd, ref refdpm, ref refrcmnd_hwm, ref refrcmnd_lwr); }, "IxvivikLib.orbocar_get_dpm");
                dpm = refdpm;
                rcmnd_hwm = refrcmnd_hwm;
                rcmnd_lwm = refrcmnd_lwr;
                return ret;
            }

            public List<Exception> ConsecutiveExceptions = new List<Exception>();

            public int orbocar_icr_multi_recv(IntPtr fd, ref IxvivikIcrResults icrRes, string[] name_buf, int bufsize, ref int num_fields, int mode)
            {
                var reficrRes = icrRes;
                var refnum_fields = num_fields;
                var ret = GetResponse(() => { return OrbocapiWrapper.orbocar_icr_multi_recv(fd, ref reficrRes, name_buf, bufsize, ref refnum_fields, mode); }, "IxvivikLib.orbocar_icr_multi_recv");
                icrRes = reficrRes;
                num_fields = refnum_fields;
                return ret;
            }

            public int orbocar_set_run_mode(IntPtr fd, int mode)
            {
                var ret = GetResponse(() => { return OrbocapiWrapper.orbocar_set_run_mode(fd, mode); }, "IxvivikLib.orbocar_set_run_mode");
                return ret;
            }

            public int orbocar_get_run_mode(IntPtr fd, ref int mode)
            {
                var refmode = mode;
                var ret = GetResponse(() => { return OrbocapiWrapper.orbocar_get_run_mode(fd, ref refmode); }, "IxvivikLib.orbocar_get_run_mode");
                mode = refmode;
                return ret;
            }

            public int orbocar_adv_multi_recv(IntPtr fd, IxvivikAdvres[] icrRes, IxvivikField[] name_buf, int bufsize, ref int num_fields, int mode, int pack)
            {
                var refnum_fields = num_fields;
                var ret = GetResponse(() => { return OrbocapiWrapper.orbocar_adv_multi_recv(fd, icrRes, name_buf, bufsize, ref refnum_fields, mode, pack); }, "IxvivikLib.orbocar_adv_multi_recv");
                num_fields = refnum_fields;
                return ret;
            }
        }

        #endregion

        #region private data

        private bool _Connected = false;

        private OrbocapiProxy Orbocapi;

        private IntPtr _sessionPtr = IntPtr.Zero;
        
        /// <summary>
        /// This map holds requests sent to the engine whose results have not yet been read, keyed
        /// by DocName. GetResults takes a timed-out request out of it too, so the map is changed
        /// only under a lock on itself.
        /// </summary>
        private Dictionary<string, IxvivikRequest> _sentMap = new Dictionary<string, IxvivikRequest>();

        private IxvivikRequestQueue _requestQueue = new IxvivikRequestQueue();
        
        private bool _disposed = false;

        /// <summary>
        /// Default value 0. Automatically set when session is opened
        /// </summary>
        private int _highWatermark = 0;

        /// <summary>
        /// Default value 0. Automatically set when session is opened
        /// </summary>
        private int _lowWatermark = 0;

        private AutoResetEvent _requestEvent = new AutoResetEvent(false);

        private Thread _thread;

        // running and stopping are specific to the thread, not to the session itself.

        private bool _running = false;

        /// <summary>
        /// This pattern matches a digit followed by at least one more character.
        /// </summary>
        private static Regex _isNumber = new Regex(@"^\d+.+$");

        protected IxvivikRequestCache _requestCache = new IxvivikRequestCache();

        /// <summary>
        /// MaxValue means no reconnect is due.
        /// </summary>
        protected DateTime ReconnectTime = DateTime.MaxValue;

        #endregion

        #region Properties

        public int HighWatermark
        {
            get
            {
                // Zero means the marks have not been fetched yet. Reading them then queries the
                // engine and throws if there is no session.
                if (_highWatermark == 0)
                {
                    UpdateWaterMarks();
                }

                return _highWatermark;
            }
        }

        public int LowWaterMark
        {
            get
            {
                if (_lowWatermark == 0)
                {
                    UpdateWaterMarks();
                }

                return _lowWatermark;
            }
        }

        public bool UseRequestCache
        {
            get { return _requestCache.UseCache; }
            set { _requestCache.UseCache = value; }
        }
        
        /// <summary>
        /// This controls the maximum time the session will take to reconnect to the orbocar server should the connection drop.
        /// In some cases the added time to wait for an ixvivik reconnect can cause system threads to pile up and cause 
        /// OutOfMemoryExceptions.  This timeout should be set long enough to not cause rappid reconnect and disconnect, but 
        /// short enough to prevent the server from dying.
        /// </summary>
        public TimeSpan ReconnectionInterval { get; set; }

        /// <summary>
        /// PropertyChanged is raised on every set, even when the value is unchanged.
        /// </summary>
        public bool Connected
        {
            get { return _Connected; }
            private set
            {
                _Connected = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Connected"));
                }
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        
        #region Public Methods

        /// <summary>
        /// The port must be numeric, or int.Parse throws.
        /// </summary>
        public virtual void Open(string engine, string port, string user, string passwd, string version)
        {
            Open(
                new AmountRecognitionConfiguration
                {
                    ServerName = engine, 
                    Port = int.Parse(port), 
                    UserName = user, 
                    Password = passwd, 
                    IxvivikVersion = version,
                });
        }

        public virtual void Open(AmountRecognitionConfiguration config)
        {
            Trace.WriteLine("IxvivikSession.Open");

            // _start serialises Open and Close. The worker also calls Open(Config) when
            // reconnecting.
            lock (_start)
            {
                if (_sessionPtr == IntPtr.Zero)
                {
                    try
                    {
                        Orbocapi.orbocar_open(ref _sessionPtr, config.ServerName, config.Port.ToString(), config.UserName, config.Password, config.IxvivikVersion);
                    }
                    catch (Exception)
                    {
                        // The handle is reset so that later checks treat the session as closed.
                        _sessionPtr = IntPtr.Zero;
                        throw;
                    }

                    Connected = true;
                    Config = config;

                    var old_mode = GetRunMode();
                    SetRunMode(16);
                    UpdateWaterMarks();
                }

                // The worker is started only once and receives the caller's Windows identity for
                // the principal set in ProcessRequests.
                if (_thread == null)
                {
                    _running = true;

                    _thread = new Thread(new ParameterizedThreadStart(ProcessRequests));
                    _thread.Start(WindowsIdentity.GetCurrent());
                }
            }
        }

        public override void Close()
        {
            Trace.WriteLine("IxvivikSession.Close");

            lock (_start)
            {
                // Clearing _running and setting the event wakes a worker blocked in WaitOne.
                // Taking _done then blocks until the worker has left its loop, because the worker
                // holds _done for the whole loop.
                if (_thread != null)
                {
                    _running = false;
                    _requestEvent.Set();

                    // Wait for thread to complete or close the session. Waiting on _start releases
                    // it so that a worker reconnecting through Open can finish.
                    while (!Monitor.TryEnter(_done))
                    {
                        Monitor.Wait(_start);
                    }

                    try
                    {
                        _thread = null;
                    }
                    finally
                    {
                        Monitor.Exit(_done);
                    }
                }

                // Close failures are logged and the handle is cleared anyway, so a later Open
                // starts a fresh session.
                if (_sessionPtr != IntPtr.Zero)
                {
                    // We want to try to close, but don't give up if it's failing
                    try
                    {
                        Orbocapi.orbocar_close(_sessionPtr);
                    }
                    catch (Exception e)
                    {
                        Auditor.LogError(e);
                    }

                    _sessionPtr = IntPtr.Zero;
                }
            }
        }

        public void SetRecodoc(ref IxvivikRecodoc recodoc, int mode)
        {
            ThrowIfNoSession();

            Orbocapi.orbocar_set_recodoc(_sessionPtr, ref recodoc, mode);    
        }

        public int GetWatermark()
        {
            ThrowIfNoSession();

            // Any nonzero return code throws, so the -1 is returned only if the engine succeeds
            // without writing it.
            int watermark = -1;
            Orbocapi.orbocar_get_watermark(_sessionPtr, ref watermark);

            Trace.WriteLine(string.Format("IxvivikSession.GetWaterMark() = {0}", watermark));

            return watermark;
        }

        /// <summary>
        /// The request comes from the cache, and every field the send uses is overwritten here.
        /// </summary>
        public virtual IxvivikRequest IcrSendWithMicr(string docname, byte[] img, uint imglen, string micr, string scanName, string refr)
        {
            // Lets allow the callers to not have to know about this structure, just pass along what
            // they have and this object can worry about packaging it up or creating a new one
            var request = _requestCache.GetRequest();
            request.DocName = docname;
            request.Image = img;
            request.ImageLength = imglen;
            request.Micr = micr;
            request.ScanName = scanName;
            request.Refr = refr;
            request.SetTimeOut = _timeout;

            IcrSendWithMicr(request);

            return request;
        }

        public override void SendRequestForProcessing(EltalinRequestBase request)
        {
            IcrSendWithMicr((IxvivikRequest)request);
        }

        public virtual void IcrSendWithMicr(IxvivikRequest request)
        {
            // We should try to reconnect when
            // 1. We're disconnected
            // 2. We're past our reconnect window - T 
            request.Reconnect = !Connected && DateTime.Now > ReconnectTime;

            // A missing handle is allowed only for a request that will reopen the session.
            // ReconnectTime stays at MaxValue until Stop or a failed reconnect sets it, so before
            // that a missing handle always throws.
            if (_sessionPtr == IntPtr.Zero && !request.Reconnect)
            {
                throw new NullReferenceException("Session Handle is null.");
            }

            if (!_running)
            {
                throw new IxvivikSessionException("Cannot Queue request, session not started.");
            }

            QueueRequest(request);
        }

        public override CarLarResults GetResults(EltalinRequestBase itemRequest)
        {
            var request = (IxvivikRequest) itemRequest;

            Trace.WriteLine(string.Format("IxvivikSession.GetResults"));
            IxvivikResponse response;
            var name = request.DocName;

            // On timeout the request is taken out of the sent map and completed with an error,
            // unless its result was taken out first and has completed it; a queued request is left
            // for the worker to remove. It is not returned to the cache here. On success it is
            // returned to the cache after its response has been read.
            var completed = request.WaitToComplete();

            if (!completed)
            {
                lock (_sentMap)
                {
                    if (!request.ReadyEvent.WaitOne(0))
                    {
                        _sentMap.Remove(request.DocName);
                        CarRequestCompleted(request, new TimeoutException("Could not get CAR result. Request timed out: " + request.DocName).Trace());
                    }
                }
                AddToClearQueue(request.DocName);
                response = request.Response;
            }
            else
            {
                Trace.WriteLine("IxvivikSession.GetResults Ready Event triggered: " + request.DocName);

                response = request.Response;

                // Let the cache manage the memory be reusing this object
                _requestCache.FreeRequest(request);
            }

            if (response.Error != null)
            {
                // The name was captured before the request could be freed.
                throw new IxvivikSessionException(string.Format("Could not get CAR result for DocName '{0}'.", name), response.Error).Trace();
            }

            return response.Results;
        }

        public static CarLarResults GetResults(IxvivikIcrResults results)
        {
            string[] parts = results.regExp.Split(new[] { '|', '{', '}' });

            if (parts.Length == 0)
            {
                return null;
            }

            var cars = new List<string>();

            foreach (var part in parts)
            {
                // Only parts of at least two characters that start with a digit are kept. For
                // example, "{LAR:1234}|1234" splits into "", "LAR:1234", "", "1234", and only
                // "1234" is kept.
                if (part != "" && _isNumber.IsMatch(part))
                {
                    cars.Add(part);
                }
                
                Trace.WriteLine("CAR: " + part);
            }

            double score = 0.0;
            // An unparseable score leaves 0.0.
            double.TryParse(results.score, out score);

            return new CarLarResults(cars.ToArray(), score, "Ixvivik");
        }

        public static CarLarResults GetResults(IxvivikAdvres[] results)
        {
            // The caller must pass at least one entry. IcrMultiRecieve returns null instead of
            // calling with none.
            var result = new CarLarResults
            {
                EngineName = "Ixvivik",
                DocType = string.Empty,
                Id = results[0].docName,
            };

            foreach (var advres in results)
            {
                CarLarField field = null;

                // If only one result, then it is assumed to be "CAR"
                if (string.Compare(advres.reserved, "car", true) == 0 || (results.Length == 1))
                {
                    field = new CarLarAmount();
                    result.Amount = (CarLarAmount)field;
                }
                else
                {
                    field = new CarLarField();
                    result.Fields.Add(field);
                }

                field.Name = advres.reserved;
                // The cast truncates the fraction, so a score of 87.9 becomes 87.
                field.Score = (int)(advres.score);

                // Expects value to be 'cars' or '{LAR:lars}'
                var parts = advres.regExp.Split(new[] { '|', '{', '}' });

                if (parts.Length > 0)
                {
                    // Only the first split part is used. For example, "1234|1250" gives "1234",
                    // while "{LAR:...}" gives an empty value.
                    field.Value = parts[0];
                }

                // DocType comes from the first entry. CarLarFlags comes from the last entry with
                // positive flags.
                if (result.DocType == string.Empty)
                {
                    result.DocType = advres.doctype.ToString();
                }

                if (advres.flags > 0)
                {
                    result.CarLarFlags = advres.flags;
                }
            }

            return result;
        }

        #endregion

        #region Internal Methods

        public string GetErrorString(int error)
        {
            return Orbocapi.GetErrorString(error);
        }

        #endregion

        #region Private Methods

        private void ThrowIfNoSession()
        {
            if (_sessionPtr == IntPtr.Zero)
            {
                throw new NullReferenceException("Could not get CAR result, Session Handle is null.");
            }
        }
        
        /// <summary>
        /// Update the configured high and low waterlevels from the orbocar server.
        /// </summary>
        private void UpdateWaterMarks()
        {
            ThrowIfNoSession();

            int dpm = 0;
            Orbocapi.orbocar_get_dpm(_sessionPtr, ref dpm, ref _highWatermark, ref _lowWatermark);

            Trace.WriteLine(string.Format("IxvivikSession Watermarks [{0}, {1}]", _lowWatermark, _highWatermark));
        }

        private void QueueRequest(IxvivikRequest request)
        {
            CarRequestStarted(request);

            _requestQueue.Enqueue(request);

            _requestEvent.Set();
        }

        private CarLarResults IcrMultiRecieve(int mode)
        {
            ThrowIfNoSession();

            // The engine is told the buffers hold 32 entries, so both array lengths must match the
            // 32 passed below.
            var name_buf = new IxvivikField[32];

            var icrRes = new IxvivikAdvres[32];

            int num_responses = 0;
            Orbocapi.orbocar_adv_multi_recv(_sessionPtr, icrRes, name_buf, 32, ref num_responses, mode, 0);
            
            if (num_responses == 0)
            {
                return null;
            }

            var fields = new IxvivikAdvres[num_responses];

            for (int i = 0; i < num_responses; i++)
            {
                fields[i] = icrRes[i];
                // The field name is copied into reserved so GetResults can tell the amount from
                // other fields.
                fields[i].reserved = name_buf[i].reserved;
            }

            return GetResults(fields);
        }

        private void SetRunMode(int mode)
        {
            ThrowIfNoSession();

            Orbocapi.orbocar_set_run_mode(_sessionPtr, mode);
        }

        private int GetRunMode()
        {
            int mode = 0;
            ThrowIfNoSession();

            Orbocapi.orbocar_get_run_mode(_sessionPtr, ref mode);
            return mode;
        }

        private void SendRequestToCar(IxvivikRequest request)
        {
            // The length comes from the image array itself, not from ImageLength.
            Orbocapi.orbocar_icr_send_with_micr(_sessionPtr, request.DocName, request.Image, Convert.ToUInt32(request.Image.Length), request.Micr, "SYRINEX", null);
        }

        private CarLarResults ReceiveResultsFromCar()
        {
            var results = IcrMultiRecieve(0);
            return results;
        }

        private void CancelPendingRequests()
        {
            Trace.WriteLine("IxvivikSession.CancelPendingRequests");

            // Every queued and sent request is completed with an error so that no caller waits out
            // its timeout. Results that arrive later for these names find no entry and are
            // dropped.
            while (_requestQueue.Count > 0)
            {
                var request = _requestQueue.Dequeue();
                CarRequestCompleted(request, new IxvivikSessionException("Could not get CAR result. Pending request has been cancelled.").Debug());
            }    
        
            lock (_sentMap)
            {
                foreach (var request in _sentMap.Values)
                {
                    CarRequestCompleted(request, new IxvivikSessionException("Could not get CAR result. Sent request has been cancelled.").Debug());
                }

                // _sendMap may not be totally empty at this point in time. We may not have received all of the results.
                _sentMap.Clear();
            }
        }

        private void CarRequestStarted(IxvivikRequest request)
        {
            // The request count goes up once per start and down once per completion, so each
            // request must be completed exactly once to keep the count balanced.
            request.Timer.Start();

            UpdateRequestCount(Interlocked.Increment(ref _requestCount));
        }

        private void CarRequestCompleted(IxvivikRequest request, Exception ex)
        {
            request.Timer.Stop();
            request.Response.Error = ex;

            request.ReadyEvent.Set();

            UpdateRequestCount(Interlocked.Decrement(ref _requestCount));
        }

        protected void CarRequestCompleted(IxvivikRequest request, CarLarResults results)
        {
            request.Timer.Stop();
            request.Response.Results = results;

            // The timer is read in milliseconds after it stops. This value is passed on as the
            // response time.
            var ticksToComplete = request.Timer.ElapsedMilliseconds;

            request.ReadyEvent.Set();

            UpdateRequestCount(Interlocked.Decrement(ref _requestCount));
            UpdateResponseTime(ticksToComplete);
        }

        private Exception Try(Action work)
        {
            try
            {
                work();
                return null;
            }
            catch (Exception ex)
            {
                var exception = new IxvivikThreadException("An error occured while processing car requests.", ex);
                Auditor.LogError(exception);
                return exception;
            }
        }

        /// <summary>
        /// The handle is cleared first so that later sends see no session. Only requests queued
        /// after ReconnectTime passes are flagged to reopen it.
        /// </summary>
        private void Stop()
        {
            Trace.WriteLine("IxvivikSession.Stop");

            var ptr = _sessionPtr;

            _sessionPtr = IntPtr.Zero;

            var ex = new IxvivikSessionException("Exceeded failed connection limit - Car disabled.");

            Auditor.LogError(ex);

            // Make a reasonable attempt to close down the old session
            try
            {
                Orbocapi.orbocar_close(ptr);
            }
            catch (Exception closeException)
            {
                Auditor.LogError(closeException);
            }

            try
            {
                // Lets create a new session next time we try to send a session
                // we'll try again after the reconnect offset from here.
                ReconnectTime = DateTime.Now.Add(ReconnectionInterval);

                Trace.WriteLine(string.Format("Reconnection Time = {0}", ReconnectTime));

                Connected = false;
                CancelPendingRequests();

            }
            catch (Exception ex2)
            {
                Trace.WriteLine(ex2.ToString());
            }
        }

        protected void ProcessRequests()
        {
            ProcessRequests(null);
        }

        protected void ProcessRequests(object identity)
        {
            // The principle policy must be transfered to the new thread so that it will inherit the security context
            // in order for the ixvivik dll to verify the permissions and security level to load and utilize the 
            // orbocar_x64.dll.
            if (identity != null && identity is WindowsIdentity)
            {
                Thread.CurrentPrincipal = new WindowsPrincipal(identity as WindowsIdentity);
            }

            // Get the lock until we're done ourselves
            lock (_done)
            {
                // We'll signal that we're running until we're told otherwise
                while (_running)
                {
                    int watermark;

                    // A null event or a disposed session ends the loop even while _running is
                    // still true.
                    if (_requestEvent == null)
                    {
                        break;
                    }

                    if (_disposed)
                    {
                        break;
                    }

                    //If there are no pedning requests then there hasn't been
                    //anything added to the queue so we can sleep until we're signaled
                    if (_requestQueue.Count < 1 && _sentMap.Count == 0)
                    {
                        // The auto-reset event releases one wait per Set, and several Sets before
                        // a wait count as one.
                        _requestEvent.WaitOne();
                    }

                    // While we're signaled continue to process requests
                    if (_requestQueue.Count >= 1 || _sentMap.Count > 0)
                    {
                        // There may be times when we back a bunch of requests against a session
                        // but in this case we should be reconnecting before the process gets that far.
                        // In the future, this may need to send everything back with some error to cause
                        // the session to reinvoke the request.
                        if (Orbocapi.ConsecutiveExceptions.Count > 10) 
                        {
                            // Stop runs once more than ten engine calls have failed in a row. The
                            // list is cleared afterwards so the count starts again from zero.
                            Stop();

                            // clear this out so that we can use it to count how many consecutive exceptions we have.
                            Orbocapi.ConsecutiveExceptions.Clear();
                        }

                        // Always check the watermarks before we send and receive.  Cache it for this pass so that
                        // we can send and receive data when available.
                        watermark = 0;
                        // If reading the watermarks fails while still connected, the pass is
                        // skipped and retried. While disconnected, sending goes ahead with
                        // watermark 0 so that flagged requests can reopen the session.
                        try
                        {
                            UpdateWaterMarks();
                            watermark = GetWatermark();
                        }
                        catch (Exception)
                        {
                            if (Connected)
                            {
                                continue;
                            }
                        }

                        // Try logs and wraps each failure, so all three phases run in order even
                        // when an earlier one throws. The ?? keeps the latest error, and any error
                        // triggers the pause below.
                        Exception exception = Try(() => SubmitPendingRequests(watermark));
                        exception = Try(PerformRequestMaintenance) ?? exception;
                        exception = Try(ReceivePendingResults) ?? exception;

                        // Throttle a bit if we are producing results
                        if (exception != null)
                        {
                            Thread.Sleep(100);
                        }
                    }
                }

                // Cancelling runs before _done is released, so it finishes before Close returns.
                _running = false;

                // Clear any outstanding requests so that we don't leave another thread waiting on a result.
                CancelPendingRequests();
            }

            // Wake a Close that released _start while waiting for this thread.
            lock (_start)
            {
                Monitor.PulseAll(_start);
            }
        }

        private void SubmitPendingRequests(int watermark)
        {
            Trace.WriteLine("IxvivikSession.TrySubmitPendingRequests() >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");

            // If we are between watermark's send all requests to ixvivik
            while (_running && (_requestQueue.Count > 0 && watermark++ < HighWatermark))
            {
                // The post-increment test sends at most HighWatermark minus the engine watermark.
                // For example, with watermark 5 and HighWatermark 8 the test admits 5, 6 and 7, so
                // three requests go out.
                var request = _requestQueue.Dequeue();

                // A reconnect is tried only for a request flagged at queue time whose handle has
                // been cleared by Stop. If the reconnect fails, the cancel below does not reach
                // this request because it is already dequeued. It still goes to the send, and a
                // failure there completes it with the error.
                if (request.Reconnect && _sessionPtr == IntPtr.Zero)
                {
                    try
                    {
                        // If we haven't closed the session, then we probably had a legit reason...
                        Trace.WriteLine("IxvivikSession Trying to reconnect...");

                        // Original Config object is saved as part of the session, so we should be
                        // able to use it to set us back up.
                        Open(Config);              
                
                        // Update our watermark cached in this thread
                        watermark = GetWatermark();

                        // Setting this back makes it possible to draw the session out for a long time...
                        ReconnectTime = DateTime.MaxValue;
                    }
                    catch (Exception ex)
                    {
                        Auditor.LogError(ex);

                        // Go ahead and cancel the ones in our queue and sent map.  If we fail
                        // they would've failed when we walk through the list.  Faster to cancel en masse here
                        CancelPendingRequests();

                        // Update the reconnect time so that we don't try again too soon
                        ReconnectTime = DateTime.Now.Add(ReconnectionInterval);
                    }
                }

                try
                {
                    // The send comes before the map insert, so a failed send never leaves an entry
                    // behind. The map is keyed by DocName, and a second request with the same name
                    // replaces the first one's entry.
                    SendRequestToCar(request);

                    // This needs to be synchronized in case the user has mulitiple threads
                    // sending their stuff on a single session.
                    lock (_sentMap)
                    {
                        _sentMap[request.DocName] = request;
                    }

                    Trace.WriteLine(string.Format("IxvivikSession:: Item {0} sent. Watermark = {1}", request.DocName, watermark));
                }
                catch (Exception ex)
                {
                    Auditor.LogError(ex);
                    Trace.WriteLine(string.Format("Exception during ixvivik send: {0}", ex));
                    CarRequestCompleted(request, ex);
                }
            }
        }

        private void ReceivePendingResults()
        {
            // The loop keeps reading while the engine watermark is above the low mark, or until
            // the sent map is empty when nothing is queued. For example, with watermark 6, low
            // mark 4 and a non-empty queue, the test passes for 6 and 5, so two results are read.
            int watermark = GetWatermark();

            Trace.WriteLine(string.Format("IxvivikSession.ReceivePendingResults(watermark:{0}) <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<", watermark));

            while (_running && (_sentMap.Count > 0) && (watermark-- > LowWaterMark || _requestQueue.Count == 0))
            {
                // Collect the results from the reader
                CarLarResults results = null;
                try
                {
                    results = ReceiveResultsFromCar();

                    Trace.WriteLine(string.Format("IxvivikSession.ReceivePendingResults Item {0} received. Watermark = {1}", results.Id, watermark));
                }
                catch (Exception ex)
                {
                    // Hmm I don't know what happens if we don't read the result for some reason, or if
                    // we attempt to read when the watermark says no results are waiting
                    Trace.WriteLine(string.Format("IxvivikSession.ReceivePendingResults Exception during ixvivik receive:  {0}", ex.ToString()));

                    Thread.Sleep(100);
                }

                // Tell the user agent that the results are finished
                IxvivikRequest request;
                // Results are matched to requests by the docName of their first field. Results
                // with no matching entry, including those for requests already cancelled or timed
                // out, are dropped.
                lock (_sentMap)
                {
                    if (results != null && _sentMap.TryGetValue(results.Id, out request) && request != null)
                    {
                        _sentMap.Remove(results.Id);
                        CarRequestCompleted(request, results);
                    }
                }
            }
        }

        private void PerformRequestMaintenance()
        {
            // Lets clear out any requests that were canceled for some reason
            lock (_clearQueue)
            lock (_sentMap)
            {
                // A cancelled request may still be queued or already sent, so it is removed from
                // whichever holds it and then returned to the cache.
                while (_clearQueue.Count > 0)
                {
                    var id = _clearQueue.Dequeue();
                    Trace.WriteLine("Remove item from clear queue: " + id);

                    var request = _requestQueue.Remove(id);
                    if (request != null)
                    {
                        _requestCache.FreeRequest(request);
                    }
                    else if (_sentMap.TryGetValue(id, out request) && request != null)
                    {
                        _sentMap.Remove(id);
                        _requestCache.FreeRequest(request);
                    }
                }
            }
        }

        #endregion

        #region IDisposable members

        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Close runs from both Dispose and the finalizer. The event is closed and nulled only
            // on explicit disposal, and the null also ends the worker loop.
            if (!this._disposed)
            {
                Close();
            }

            if (disposing)
            {
                if (_requestEvent != null)
                {
                    _requestEvent.Close();
                }

                _requestEvent = null;
            }

            _disposed = true;
        }

        #endregion
    }
}
