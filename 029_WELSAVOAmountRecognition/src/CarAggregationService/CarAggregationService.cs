/*
 * Hosts a WCF endpoint that takes an amount-recognition request, passes it to one shared
 * recognition-engine session and returns the engine's results, or null when the engine can't be
 * reached or the call fails. The Session getter creates the session lazily, keeps it in
 * HttpRuntime.Cache under a fixed key, and a cache-removal callback closes it when it is evicted.
 * The UseEltalinAnywhere setting picks which of two session and request types is built, and the
 * factory methods, InitializeSession and the callback's cast must all agree with it.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.Web;
using System.Web.Caching;
using Syrinex.Direct;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;

namespace WELSAVO.AmountRecognition.CarAggregationService
{
    [ServiceContract]
    public interface ICarAggregationService
    {
        [OperationContract]
        CarLarResults GetCarResults(EltalinRequestBase request);
    }
    public class CarAggregationService : ServiceHost, ICarAggregationService
    {
        /// <summary>
        /// These settings are static, so every instance shares them, and each constructor call
        /// rewrites them from app settings.
        /// </summary>
        static string _carServer = "localhost";
        static int _port = 6000;
        static string _ixvivikVersion = "2.1";
        /// <summary>
        /// Serializes session creation and closing so that only one thread opens an engine session
        /// at a time.
        /// </summary>
        static object _sync = new object();
        /// <summary>
        /// Set by CloseConneciton; once true, the Session getter stops building sessions and
        /// GetCarResults refuses requests.
        /// </summary>
        static bool _closing = false;
        static bool _useEltalinAnywhere = false;

        public CarAggregationService() : base(typeof(CarAggregationService))
        {
            // Each helper call gets the current static value next to its key; the
            // UseEltalinAnywhere text is then parsed by Convert.ToBoolean, which throws on
            // anything but true or false in any letter case.
            _carServer = FrameworkHelpers.GetString(ConfigurationManager.AppSettings, "CarServer", _carServer);
            _port = FrameworkHelpers.TryParse(ConfigurationManager.AppSettings, "Port", _port);
            _ixvivikVersion = FrameworkHelpers.GetString(ConfigurationManager.AppSettings, "IxvivikVersion", _ixvivikVersion);
            _useEltalinAnywhere = Convert.ToBoolean(FrameworkHelpers.GetString(ConfigurationManager.AppSettings, "UseEltalinAnywhere", _useEltalinAnywhere.ToString()));
        }

        public EltalinSessionBase Session
        {
            get
            {
                var session = HttpRuntime.Cache["IxvivikSession"] as EltalinSessionBase;

                if (session == null)
                {
                    // Double-checked: the cache is read again under the lock because another
                    // thread may have stored a session while this one waited.
                    lock (_sync)
                    {
                        // While closing, no new session is built and the getter returns null, but
                        // a session still in the cache is returned by the first read above.
                        if (!_closing)
                        {
                            session = HttpRuntime.Cache["IxvivikSession"] as EltalinSessionBase;

                            if (session == null)
                            {
                                session = CreateTargetSession();

                                try
                                {
                                    var sw = new System.Diagnostics.Stopwatch();

                                    sw.Reset();
                                    sw.Start();

                                    InitializeSession(session);

                                    sw.Stop();

                                    Diagnostics.Trace(sw.ElapsedMilliseconds.ToString() + " ms to open Ixvivik session.");

                                    // Sliding expiration of 20 minutes: a session not read for 20
                                    // minutes is evicted, the callback closes it, and the next
                                    // read opens a fresh one.
                                    HttpRuntime.Cache.Add("IxvivikSession", session, null, Cache.NoAbsoluteExpiration, new TimeSpan(0, 20, 0), CacheItemPriority.Default,
                                        delegate (string key, object value, CacheItemRemovedReason reason) 
                                        { 
                                            // Callback executed when Cache object removed

                                            try
                                            {
                                                var eltalinConnection = value as EltalinSessionBase;

                                                if (eltalinConnection != null)
                                                {
                                                    eltalinConnection.Close();

                                                    // Only the IxvivikSession type is disposed; an
                                                    // EltalinAnywhere session is just closed.
                                                    if (!_useEltalinAnywhere)
                                                    {
                                                        ((IxvivikSession)eltalinConnection).Dispose();
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Diagnostics.Trace(string.Format("Exception while closing EltalinSessionBase: {0}", ex.ToString()));
                                            }
                                        }
                                    );
                                }
                                catch (Exception ex)
                                {
                                    Diagnostics.Trace(string.Format("Exception while opening a new connection to EltalinSessionBase: {0}", ex.ToString()));
                                    // A failed open is not cached, so the next read of Session
                                    // tries to connect again.
                                    session = null;
                                }
                            }
                        }
                    }                    
                }

                return session;
            }
        }

        public CarLarResults GetCarResults(EltalinRequestBase request)
        {
            // A DocName of "0" falls back to ItemId for logging, e.g. DocName "0" with ItemId "17"
            // logs request 17.
            var requestDocName = request.DocName == "0" ? request.ItemId : request.DocName;
            Diagnostics.Trace("========================================================================");
            Diagnostics.Trace(string.Format("Request {0} received for MICR {1}.", requestDocName, request.Micr));

            // Reading Session here may open the engine connection; null means that open failed or
            // the service is closing.
            if (_closing || Session == null)
            {
                Diagnostics.Trace(string.Format("Application closing or unable to connect to amount recognition software. DocName {0} request ignored.", requestDocName));

                return null;
            }

            try
            {
                var eRequest = CreateTargetRequest(request);

                // The request is sent first, and then results are fetched for the same request
                // object; an exception from either step is traced and the caller gets null.
                Session.SendRequestForProcessing(eRequest);

                var eResults = Session.GetResults(eRequest);

                Diagnostics.Trace(string.Format("Request {0} Amount: {1}, Score: {2}", eResults.Id, ((CarLarField)eResults.Amount).Value, eResults.Score));

                return eResults;
            }
            catch (Exception ex)
            {
                Diagnostics.Trace(string.Format("Exception in GetCarResults: {0}", ex.ToString()));

                return null;
            }
        }

        public void CloseConneciton()
        {
            // Set before closing so that concurrent callers stop creating sessions; the closed
            // session stays in the cache until it is evicted, and then the callback closes it
            // again.
            _closing = true;

            if (Session != null)
            {
                lock (_sync)
                {
                    Session.Close();
                }
            }
        }
        /// <summary>
        /// Request, session and initialization must all follow the same UseEltalinAnywhere setting,
        /// because the casts elsewhere depend on it.
        /// </summary>
        private EltalinRequestBase CreateTargetRequest(EltalinRequestBase baseRequest)
        {
            if (_useEltalinAnywhere)
            {
                return new EltalinAnywhere.EltalinAnywhereRequest(baseRequest);
            }
            else
            {
                return new IxvivikRequest(baseRequest);
            }
        }
        /// <summary>
        /// Must yield the concrete type that InitializeSession and the removal callback cast to
        /// under the same setting.
        /// </summary>
        private EltalinSessionBase CreateTargetSession()
        {
            if (_useEltalinAnywhere)
            {
                return new EltalinAnywhere.EltalinAnywhereSession();
            }
            else
            {
                return new IxvivikSession();
            }
        }
        private void InitializeSession(EltalinSessionBase session)
        {            
            // The EltalinAnywhere session is initialized without settings; the Ixvivik session is
            // opened with the configured server, port and version.
            if (_useEltalinAnywhere)
            {
                ((EltalinAnywhere.EltalinAnywhereSession)session).Initialize();
            }
            else
            {
                ((IxvivikSession)session).Open(new AmountRecognitionConfiguration
                {
                    ServerName = _carServer,
                    Port = _port,
                    IxvivikVersion = _ixvivikVersion
                });
            }
        }
    }
}
