/*
 * Runs a Windows service that uploads captured deposit runs and branch messages from a local
 * capture server database to a remote gateway or branch proxy, and passes incoming messages to the
 * local engine. Start loads install settings and builds the cache, the server manager and a
 * gateway or branch-proxy adapter. It then opens a WCF host and a hidden-form message pump, and
 * enables the download and health-check timers. The download callback fetches configuration and,
 * once it exists, creates the upload and message timers, adjusts intervals and schedules hourly
 * cleanup. Upload ticks hold a reader lock on _uploadProcessLock while stop and run-retransmit
 * handlers take the writer lock, and each sent run, item or message is timestamped in the database
 * afterward.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Net;
using System.Security.Principal;
using System.Xml;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Common;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Diagnostics.CodeAnalysis;
using Syrinex.Direct;
using Syrinex.Direct.CaptureServer;
using Syrinex.Direct.CaptureServer.BranchProxy;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Common;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.DepositGateway.Services.Utility;
using Syrinex.Direct.DepositGateway.Services;
using Syrinex.Direct.DepositGateway.Services.Clients;
using Syrinex.Direct.Imaging;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Security;
using Syrinex.Direct.Security.Access;
using Syrinex.Direct.Utility;
using System.Windows.Forms;
using Message = Syrinex.Direct.Messaging.Message;
using ImageType = Syrinex.Direct.ImageType;

namespace CaptureServerUploadService
{
    /// <summary>
    /// Hosts the service lifecycle and every timer callback; the nested types carry timer events,
    /// configuration, web proxy adaptation and performance counters for the methods below.
    /// </summary>
    public class UploadService : ServiceBase
    {
        /// <summary>
        /// Carries the interval and running state of one timer each time it starts or stops, raised
        /// through OnTimerChanged to TimerChanged subscribers.
        /// </summary>
        public class TimerChangedEventArgs : EventArgs
        {
            public TimeSpan Interval { get; set; }
            public Timers Timer { get; set; }
            public bool IsRunning { get; set; }
        }

        /// <summary>
        /// Identifies which of the four process timers raised a TimerChanged event.
        /// </summary>
        public enum Timers
        {
            Download,
            Upload,
            HealthCheck,
            Message
        }

        /// <summary>
        /// Exposes the base cached provider's constructor so Start can build one over
        /// CaptureEngineCache's dictionary and the gateway config and deposit clients in
        /// public-gateway mode.
        /// </summary>
        public class ConfigCache : CachedConfigurationProvider
        {
            public ConfigCache(IDictionary cache, IDGConfig config, IDGDeposit deposit)
                : base(cache, config, deposit) { }
        }

        /// <summary>
        /// Wraps a ProcessTimer so each tick runs the given callback between trace markers, start
        /// and stop changes are forwarded to the owning service, and exceptions raised by the timer
        /// go to the service's exception policy.
        /// </summary>
        [DebuggerDisplay("IntervalSeconds = {IntervalSeconds}, Name = {Name}")]
        public class CEProcessTimer : ProcessTimer
        {
            public string Name { get; set; }
            public Timers Timer { get; set; }

            public CEProcessTimer(UploadService service, Action<object> work)
            {
                // Set before the handlers are wired, so it is in place before the service changes
                // Enabled or IntervalSeconds.
                ResumeOnIntervalChange = false;
                TimerChanged += ((s, e) =>
                {
                    // Computed from IntervalSeconds at the moment of the change; for example an
                    // IntervalSeconds of 300 is reported as 00:05:00.
                    var timespan = TimeSpan.FromSeconds(IntervalSeconds);
                    // EventData is true when the timer starts and false when it stops; the same
                    // flag becomes IsRunning in the forwarded event args.
                    if (e.EventData)
                        Trace("Starting {0} Timer, Interval = [ {1} ]".FormatString(Name, timespan));
                    else
                        Trace("Stopping {0} Timer".FormatString(Name));

                    service.OnTimerChanged(new TimerChangedEventArgs()
                    {
                        Interval = timespan,
                        IsRunning = e.EventData,
                        Timer = Timer
                    });
                });

                ProcessTimerTriggered += ((s, e) =>
                {
                    Trace(">>>>>>>>>>>>> {0} >>>>>>>>>>>>>".FormatString(Name));
                    // The callback receives null state; every callback passed in by UploadService
                    // ignores its state argument.
                    work(null);
                    Trace("<<<<<<<<<<<<< {0} <<<<<<<<<<<<<".FormatString(Name));
                });

                ExceptionOccurred += ((s, e) =>
                {
                    // Routes through HandleException with the default policy, which rethrows when
                    // the policy asks for it.
                    service.HandleException(e.EventData);
                });
            }
        }

        /// <summary>
        /// Lets the policy engine be replaced; a true return tells the service to rethrow the
        /// exception.
        /// </summary>
        public interface IExceptionHandler
        {
            bool HandleException(Exception ex, string policyName);
        }

        // MSEL = Microsoft Enterprise Library
        private class MSELExceptionHandler : IExceptionHandler
        {
            /// <summary>
            /// The result comes from the Enterprise Library policy named by the ExceptionPolicyName
            /// constant; true means rethrow.
            /// </summary>
            public bool HandleException(Exception ex, string policyName)
            {                
                return ExceptionPolicy.HandleException(ex, ExceptionPolicyName);
            }
        }

        /// <summary>
        /// Holds service-level timing, read once from app settings when the service object is
        /// constructed.
        /// </summary>
        public class ServiceConfiguration
        {
            public TimeSpan HealthCheckInterval { get; set; }
            public TimeSpan ServiceStartupDelay { get; set; }

            [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance",
                Justification = "Sure, whatever")]
            private class AppSettings
            {
                public static int HealthCheckInterval
                {
                    // Seconds between health checks, with 900 passed as the fallback, so by
                    // default a health check runs every 15 minutes.
                    get { return ConfigurationManager.AppSettings.TryParse("HealthCheckInterval", 900); }
                }

                public static int InitializationDelay
                {
                    // Seconds StartAsync waits before each startup attempt, with 20 passed as the
                    // fallback.
                    get { return ConfigurationManager.AppSettings.TryParse("InitializationDelay", 20); }
                }
            }

            /// <summary>
            /// Converts the second counts into TimeSpans; for example the defaults give 00:15:00
            /// and 00:00:20.
            /// </summary>
            public static ServiceConfiguration FromAppSettings()
            {
                var config = new ServiceConfiguration()
                {
                    HealthCheckInterval = TimeSpan.FromSeconds(AppSettings.HealthCheckInterval),
                    ServiceStartupDelay = TimeSpan.FromSeconds(AppSettings.InitializationDelay)
                };

                return config;
            }
        }

        /// <summary>
        /// Implements IBranchProxy explicitly, each member forwarding to the same-named base web
        /// service member, so the factory-created web service can be handed to both adapters
        /// through the interface.
        /// </summary>
        public class BranchProxyWS : BranchProxyWebService, IBranchProxy
        {
            #region IBranchProxy Members            

            SecurityTicket IBranchProxy.RetrieveTicket(string user, string password)
            {
                return base.RetrieveTicket(user, password);
            }

            System.Net.CookieContainer IBranchProxy.CookieContainer
            {
                get
                {
                    return base.CookieContainer;
                }
                set
                {
                    base.CookieContainer = value;
                }
            }

            ICredentials IBranchProxy.Credentials
            {
                get
                {
                    return base.Credentials;
                }
                set
                {
                    base.Credentials = value;
                }
            }

            void IBranchProxy.TransmitImagesInfo(UserCredentials credentials,
                ImageTransmissionInfo imageInfo,
                ImageWrapper[] images)
            {
                base.TransmitImagesInfo(credentials, imageInfo, images);
            }

            void IBranchProxy.TransmitImages(UserCredentials credentials, TransmitImageWrapper[] images)
            {
                base.TransmitImages(credentials, images);
            }

            void IBranchProxy.TransmitDeposit(UserCredentials credentials, XmlNode xml)
            {
                base.TransmitDeposit(credentials, xml);
            }

            void IBranchProxy.TransmitDepositWithDeviceId(UserCredentials credentials, XmlNode xml, string DeviceId)
            {
                base.TransmitDepositWithDeviceId(credentials, xml, DeviceId);
            }

            XmlNode[] IBranchProxy.GetMessages(UserCredentials credentials, string branchName)
            {
                return base.GetMessages(credentials, branchName);
            }

            byte[] IBranchProxy.GetFileBytes(UserCredentials credentials, Guid fileId)
            {
                return base.GetFileBytes(credentials, fileId);
            }

            int IBranchProxy.Timeout
            {
                get
                {
                    return base.Timeout;
                }
                set
                {
                    base.Timeout = value;
                }
            }

            void IBranchProxy.TransmitDeviceId(string ticket, string deviceId, string verification)
            {
                base.TransmitDeviceId(ticket, deviceId, verification);
            }

            Syrinex.Direct.Messaging.MessageSubmissionStatus IBranchProxy.TransmitBranchMessage(UserCredentials credentials, XmlNode transmission)
            {
                return base.TransmitBranchMessage(credentials, transmission);
            }

            string IBranchProxy.GetVersion()
            {
                return base.GetVersion();
            }

            #endregion
        }

        /// <summary>
        /// Wraps the three performance counters; when the counter category is not installed they
        /// stay null and every update method does nothing.
        /// </summary>
        private class PerformanceCounters
        {
            public PerformanceCounter NumberOfTransmissions { get; private set; }
            public PerformanceCounter ItemsPerRunCounter { get; private set; }
            public PerformanceCounter ItemsPerRunBase { get; private set; }

            public void Load()
            {
                // Checks that the category exists first, so a machine without it runs without
                // counters instead of failing while the counters are constructed.
                if (PerformanceCounterCategory.Exists(CounterCatagory))
                {
                    NumberOfTransmissions = new PerformanceCounter()
                    {
                        CategoryName = CounterCatagory,
                        CounterName = "Transmissions",
                        MachineName = ".",
                        ReadOnly = false
                    };

                    // Raw values start at zero on each Load; the counter gains a run's item count
                    // and the base gains one per run, so runs of 10 and 30 items leave 40 and 2.
                    ItemsPerRunCounter = new PerformanceCounter()
                    {
                        CategoryName = CounterCatagory,
                        CounterName = "Items/Run",
                        MachineName = ".",
                        ReadOnly = false,
                        RawValue = 0
                    };

                    ItemsPerRunBase = new PerformanceCounter()
                    {
                        CategoryName = CounterCatagory,
                        CounterName = "Items/Run base",
                        MachineName = ".",
                        ReadOnly = false,
                        RawValue = 0
                    };
                }
            }

            /// <summary>
            /// Resets the transmissions counter to zero; UploadRun calls it once a run has been
            /// processed, after IncrementNumberOfTransmissionPerfCounter has counted that run's
            /// successful item transmissions.
            /// </summary>
            public void SetNumberOfTransmissionPerfCounter()
            {
                if (NumberOfTransmissions != null)
                {
                    NumberOfTransmissions.RawValue = 0;
                }
            }

            public void IncrementNumberOfTransmissionPerfCounter()
            {
                if (NumberOfTransmissions != null)
                {
                    NumberOfTransmissions.Increment();
                }
            }

            /// <summary>
            /// Requires both counter and base so the two are always updated as a pair.
            /// </summary>
            public void UpdateItemsPerRunPerfCounter(CaptureRun run)
            {
                if (ItemsPerRunCounter != null && ItemsPerRunBase != null)
                {
                    ItemsPerRunCounter.IncrementBy(run.Items.Count);
                    ItemsPerRunBase.Increment();
                }
            }
        }

        Container components = null;
        /// <summary>
        /// The Upload and Message timers stay null until the download callback first obtains engine
        /// configuration; the Download and HealthCheck timers are built in the constructor.
        /// </summary>
        CEProcessTimer UploadTimer;
        CEProcessTimer MessageTimer;
        CEProcessTimer DownloadTimer;
        CEProcessTimer HealthCheckTimer;

        /// <summary>
        /// Counters are only live after Load finds the category; until then every update call does
        /// nothing.
        /// </summary>
        PerformanceCounters Counters = new PerformanceCounters();

        /// <summary>
        /// Set once by OnStop; UploadRun and UploadMessages check it between units so that no new
        /// transmission starts, while one already under way runs to completion.
        /// </summary>
        bool _stopped;
        /// <summary>
        /// Opened by Start and closed by OnStop; Start aborts and closes any existing host before
        /// creating a new one.
        /// </summary>
        public ServiceHost CEServiceHost;
        /// <summary>
        /// Read during field initialization, before the constructor body runs, so the health-check
        /// interval is available when HealthCheckTimer is built.
        /// </summary>
        protected ServiceConfiguration ServiceConfig = ServiceConfiguration.FromAppSettings();
        /// <summary>
        /// Public so another handler can be substituted; HandleException consults it to decide
        /// whether to rethrow.
        /// </summary>
        public IExceptionHandler ExceptionHandler = new MSELExceptionHandler();

        // Should come out of Capture engine config
        private const string ExceptionPolicyName = "LogAndContinue";
        private const string CounterCatagory = "CaptureServerUploadService";

        /// <summary>
        /// Supplies the random 60 to 119 second step used to grow the download retry interval.
        /// </summary>
        private Random _randomizer = new Random();
        /// <summary>
        /// Accumulated backoff for failed configuration downloads; reset to zero once configuration
        /// is available.
        /// </summary>
        private int _downloadErrorRetrySeconds;

        // This will be a part of CaptureEngeineConfiguration
        private DateTime _nextCacheClearTime = DateTime.MinValue;

        //The purpose of this lock is to synchronize threads that access CaptureEngineCache
        private ReaderWriterLock _uploadProcessLock = new ReaderWriterLock();

        #region Constructors

        /// <summary>
        /// Order matters: the logging and exception managers must be configured before any timer or
        /// HandleException call can log, and the two timers are only created here, not enabled
        /// until Start finishes.
        /// </summary>
        public UploadService()
        {
            InitializeComponent();

            // Microsoft Enterarprise Logger
            Logger.SetLogWriter(new LogWriterFactory().Create());

            // Microsoft Enterprise Exceptions
            ExceptionPolicy.SetExceptionManager(new ExceptionPolicyFactory().CreateManager());

            // Trace listeners
            System.Diagnostics.Trace.Listeners.Add(new ELLoggingTraceListener("Trace", "TraceListener"));

            // Starts at a fixed 10 seconds; the download callback later replaces this with the
            // configured download interval or the error backoff.
            DownloadTimer = new CEProcessTimer(this, DownloadTimerCallback)
            {
                Name = Timers.Download.ToString(),
                Timer = Timers.Download,
                IntervalSeconds =
                    (int)
                    TimeSpan.FromSeconds(10).TotalSeconds
            };

            // Truncates the configured interval to whole seconds; the 900-second default gives
            // 900.
            HealthCheckTimer = new CEProcessTimer(this, HealthCheckTimerCallback)
            {
                IntervalSeconds = (int)ServiceConfig.HealthCheckInterval.TotalSeconds,
                Name = Timers.HealthCheck.ToString(),
                Timer = Timers.HealthCheck
            };
        }
        #endregion

        #region Properties

        /// <summary>
        /// Null until Start builds it; the timer callbacks test it so they skip work until startup
        /// has completed.
        /// </summary>
        public CaptureServerManager ServerManager { get; set; }


        /// <summary>
        /// Chanel Partner .NET WebProxy
        /// </summary>
        public IDepositGateway ProxyAdapter { get; set; }

        /// <summary>
        /// Loaded from the install file in Start and used later for credentials, paths, the
        /// connection string and the engine identity.
        /// </summary>
        CaptureEngineInstallSettings InstallSettings { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Start in the background (and post to Microsoft Event Logs)
        /// </summary>
        public AutoResetEvent StartAsync()
        {
            // Signalled only after Start completes without throwing; OnStart discards it, so it
            // only helps other callers that want to wait.
            AutoResetEvent evt = new AutoResetEvent(false);

            ThreadPool.QueueUserWorkItem((o) =>
            {
                // Retries until Start succeeds, sleeping the startup delay before every attempt
                // including the first (20 seconds by default); if HandleException rethrows under
                // its policy, the exception leaves the loop.
                while (true)
                {
                    Thread.Sleep(ServiceConfig.ServiceStartupDelay);

                    try
                    {
                        Trace("Starting CaptureServerUploadService...");
                        Start();
                        evt.Set();
                    }
                    catch (Exception e)
                    {
                        Trace("Service startup failed: {0}".FormatString(e.Message));

                        HandleException(e);
                        continue;
                    }

                    break; // otherwise break out of while
                }

                Trace("Service startup completed");
            });

            return evt;
        }

        /// <summary>
        /// Start
        /// </summary>
        public void Start()
        {
            // Sets the audit source to the counter category name before anything else logs through
            // Auditor.
            Syrinex.Direct.Auditor.Source = CounterCatagory;

            // Throws when the install settings file is missing; otherwise deserializes it as XML
            // into CaptureEngineInstallSettings.
            InstallSettings = new FileInfo(CaptureEngineInstallSettings.DefaultPath).ThrowIfNotFound(
                @"Cannot find installation file at '{0}'".FormatString(CaptureEngineInstallSettings.DefaultPath)).XmlSerializeAs<CaptureEngineInstallSettings>();

            Trace("AppMode = " + InstallSettings.AppMode);
            Trace("Data = '{0}'".FormatString(InstallSettings.DataCachePath));
            Trace("Config = '{0}'".FormatString(InstallSettings.ConfigurationDirectory));
            // Must be assigned before the ConfigCache below, which reads
            // CaptureEngineCache.Instance.Cache.
            CaptureEngineCache.Instance = new CaptureEngineCache(InstallSettings);

            // Copy Credentials for BranchProxy
            CaptureEngineCache.CopyBranchProxyCredentialsTo(InstallSettings);

            ServerManager = new CaptureServerManager(InstallSettings);

            // setup default directory for retrieving file bytes
            ImageFileProviderBase.DefaultDirectory = InstallSettings.DataCachePath;

            // The timeout is read from a new CaptureEngineConfiguration instance at startup; the
            // download callback later sets ProxyAdapter.Timeout from the downloaded configuration.
            var wsConfig = new WebServiceClientConfiguration()
            {
                WebRequestTimeout = TimeSpan.FromMilliseconds(new CaptureEngineConfiguration().BranchProxyConnectionTimeout)
            };

            var wsFactory = new WebServiceFactory(wsConfig);

            // Created in both modes, since the public-gateway adapter and the branch-proxy adapter
            // each receive it.
            var branchProxy = wsFactory.GetInstance<BranchProxyWS>("UploadServiceConnectionPool_BranchProxy", InstallSettings.BranchProxyUrl);
            var credentials = InstallSettings.GetCredentials();

            // Public-gateway mode uses the config, deposit and messaging web services plus a
            // configuration cache; every other mode goes through the branch proxy together with
            // the server manager.
            if (InstallSettings.AppMode == BranchApplicationMode.PublicGateway)
            {
                var config = wsFactory.GetInstance<DGConfigWS>("UploadServiceConnectionPool_Config");
                var deposit = wsFactory.GetInstance<DGDepositWS>("UploadServiceConnectionPool_Deposit");
                var messaging = wsFactory.GetInstance<DGMessagingWS>("UploadServiceConnectionPool_Messaging");
                this.ProxyAdapter = new GatewayAdapter(credentials, deposit, config, messaging,
                    new ConfigCache(CaptureEngineCache.Instance.Cache, config, deposit),
                    branchProxy, InstallSettings);
            }
            else
            {
                this.ProxyAdapter = new BranchProxyAdapter(credentials, InstallSettings,
                    branchProxy, ServerManager);
            }

            // Adapter errors go to the same exception policy the timers use.
            this.ProxyAdapter.ExceptionOccurred += ((s, e) =>
            {
                this.UploadService_ExceptionOccurred(s, e);
            });

            // NOTE: Creating separate thread to run without a message pump
            // The thread just serves to listen to messages sent before Showing the GriDForm.
            // Without this thread, these messages are lost.

            Thread th1 = new Thread(RunMessagePump);

            // Started before the WCF host; a new Thread is a foreground thread, so it keeps
            // running until Application.Exit ends the message loop in OnStop.
            th1.Start();

            // Create the WCF Service Endpoint
            if (CEServiceHost != null)
            {
                // Abort then Close releases any host left by an earlier Start before a new one is
                // created.
                CEServiceHost.Abort();
                CEServiceHost.Close();
            }
            Trace("Starting CaptureEngineService...");
            // The first attempt uses the endpoints declared in app.config for
            // CaptureEngineService.
            CEServiceHost = new ServiceHost(typeof(CaptureEngineService));
            try
            {
                CEServiceHost.Open();
                Trace("CaptureEngineService Open.");
            }
            catch (Exception ex)
            {
                // Log exception to App event logs.
                System.Diagnostics.Trace.WriteLine(ex.ToString(), "Debug");

                Trace("Failed to open service from app.config. Falling back to InstallSettings");
                // The fallback requires an endpoint description in the install settings; without
                // one this throws, Start fails, and StartAsync retries it.
                Syrinex.Direct.ThrowHelper.ThrowIfNull(InstallSettings.CaptureEngineService, "InstallSettings.CaptureEngineService");

                // try to open using the previously installed properties
                this.CEServiceHost.Abort();
                this.CEServiceHost.Close();

                // A host whose Open failed cannot be reopened, so a new host is built and given
                // the explicit endpoint from install settings.
                CEServiceHost = new ServiceHost(typeof(CaptureEngineService));
                Trace("Opening service on {0}. Type: {1}".FormatString(InstallSettings.CaptureEngineService.Url, InstallSettings.CaptureEngineService.ConnectionType));
                CEServiceHost.AddServiceEndpoint(typeof(Syrinex.Direct.CaptureServer.Contract.IBranchCaptureService),
                    InstallSettings.CaptureEngineService.CreateBinding(), InstallSettings.CaptureEngineService.Url);
                CEServiceHost.Open();
                Trace("Listening on {0}".FormatString(InstallSettings.CaptureEngineService.Url));
            }

            // Enabled last so the callbacks find ServerManager and ProxyAdapter already assigned;
            // the download callback reads ProxyAdapter without a null check.
            DownloadTimer.Enabled = true;
            HealthCheckTimer.Enabled = true;
        }

        /// <summary>
        /// Yields all four timers in a fixed order; the Upload and Message entries are null until
        /// the first successful configuration download, so callers must skip nulls.
        /// </summary>
        public IEnumerable<CEProcessTimer> GetTimers()
        {
            yield return DownloadTimer;
            yield return HealthCheckTimer;
            yield return UploadTimer;
            yield return MessageTimer;
        }

        /// <summary>
        /// Entry point under the service control manager; writes a start banner with the local time
        /// and date to the trace listeners, then hands the single service instance to
        /// ServiceBase.Run.
        /// </summary>
        static void Main()
        {
            System.Diagnostics.Trace.WriteLine("------------------------ Application Started {0} {1} ------------------------".FormatString(
                DateTime.Now.ToLongTimeString(),
                DateTime.Now.ToShortDateString()), "Debug");

            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { new UploadService() };
            ServiceBase.Run(ServicesToRun);
        }
        #endregion

        #region Service Overrides

        private void InitializeComponent()
        {
            this.ServiceName = "CaptureServerUploadService";
        }

        /// <summary>
        /// Releases the components container only when disposing and it exists, then defers to
        /// ServiceBase.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns immediately and leaves startup to StartAsync on a pool thread, so the service
        /// control manager is not held through the startup delay and retries.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            StartAsync();
        }

        /// <summary>
        /// Shutdown order: raise the stop flag, wait for upload ticks to drain by taking the writer
        /// lock, dispose the timers and the WCF host, dispose the cache, then end the message pump.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                Trace("Uninitializing UploadService...");

                // send 'stop' signal to all timer processes
                _stopped = true;

                // Wait for timers and other processes to complete 
                // or timeout after 20 seconds.
                Trace("Waiting for Processes to stop...");
                // Waits up to 20000 ms for every reader to release; on timeout ReaderWriterLock
                // throws ApplicationException, which skips the inner block, Application.Exit
                // included, and lands in the outer catch.
                _uploadProcessLock.AcquireWriterLock(20000);

                try
                {
                    // this will cancel any pending timer actions
                    Trace("Stopping Timers...");
                    // UploadTimer and MessageTimer stay null until configuration is first
                    // downloaded, so GetTimers can yield null entries; those are skipped.
                    foreach (var timer in this.GetTimers())
                        if (timer != null)
                            timer.Dispose();

                    if (this.CEServiceHost != null)
                    {
                        Trace("Closing CaptureEngineService...");
                        this.CEServiceHost.Abort();
                        this.CEServiceHost.Close();
                        this.CEServiceHost = null;
                    }

                    // Disposed while the writer lock is still held, so no upload tick can use the
                    // cache during disposal.
                    CaptureEngineCache.Instance.Dispose();
                }
                finally
                {
                    _uploadProcessLock.ReleaseWriterLock();
                    // Ends the message loop started by RunMessagePump so that foreground thread
                    // can exit; it runs even when disposal throws.
                    Application.Exit();
                }

                Trace("Completed Stop of UploadService.");
            }
            catch (Exception ex)
            {
                // Reached on a lock timeout and also on any exception from disposing the timers,
                // the host or the cache, since they all share this handler.
                Trace("UploadService timed out while waiting on remaining processes to complete.");
                HandleException(ex, ExceptionPolicyName);
            }
        }

        #endregion

        #region Health   

        /// <summary>
        /// Handles adapter-raised errors; events without an exception are ignored.
        /// </summary>
        private void UploadService_ExceptionOccurred(object sender, ExceptionEventArgs e)
        {
            if (e.Exception != null)
                HandleException(e.Exception, ExceptionPolicyName);
        }

        /// <summary>
        /// Skips sending until Start has created the server manager; failures are traced and passed
        /// to the policy.
        /// </summary>
        private void HealthCheckTimerCallback(object state)
        {
            try
            {
                // if the manager has been created, send health check message
                if (ServerManager != null)
                    SendHealthCheck();
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());

                HandleException(ex, ExceptionPolicyName);
            }
        }

        private void UploadTimerCallback(object state)
        {
            // Shares the lock with other upload ticks but excludes OnStop and the run-retransmit
            // handlers; a 20-second timeout throws here, before the try block is entered.
            _uploadProcessLock.AcquireReaderLock(20000);

            try
            {
                if (ServerManager != null)
                    Upload();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                HandleException(ex, ExceptionPolicyName);
            }

            _uploadProcessLock.ReleaseReaderLock();
        }
        #endregion

        #region Downloader

        /// <summary>
        /// This is the local CE branch ClientAppName
        /// </summary>
        /// <param name="state"></param>
        private void DownloadTimerCallback(object state)
        {
            // The first stage downloads configuration once the server manager exists; a true
            // result from DownloadConfiguration is traced and audited as an update.
            try
            {
                if (ServerManager != null)
                    if (this.ProxyAdapter.DownloadConfiguration())
                    {
                        var message = "Configuration has beed updated.";
                        Trace(message);
                        Auditor.LogEvent(message, EventLogEntryType.Information);
                    }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());

                HandleException(ex, ExceptionPolicyName);
            }

            try
            {
                // The second stage runs whenever configuration is present, even if this tick's
                // download failed, and applies the configured timeout to the adapter.
                if (this.ProxyAdapter.EngineConfig != null)
                {
                    this.ProxyAdapter.Timeout = TimeSpan.FromMilliseconds(this.ProxyAdapter.EngineConfig.BranchProxyConnectionTimeout);

                    // need to spawn it once, but adjust the timing
                    if (this.UploadTimer == null)
                    {
                        Trace("BranchProxy.Timeout " + this.ProxyAdapter.Timeout);

                        UploadTimer = new CEProcessTimer(this, UploadTimerCallback) 
                        { 
                            Timer = Timers.Upload,
                            Name = "Upload",
                            IntervalSeconds =
                                (int)
                                TimeSpan.FromMilliseconds(
                                    this.ProxyAdapter.EngineConfig.TransmissionInterval).TotalSeconds
                        };

                        UploadTimer.Enabled = true;
                    }

                    // this is a scheduled event, run every hour
                    if (_nextCacheClearTime < DateTime.Now || _nextCacheClearTime == DateTime.MinValue)
                    {
                        _nextCacheClearTime = DateTime.Now.AddHours(1);
                        CleanUpChacheAndDb();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());

                HandleException(ex, ExceptionPolicyName);
            }

            // The third stage picks the next download interval: the configured one when
            // configuration exists, otherwise a growing randomized backoff.
            if (this.ProxyAdapter.EngineConfig != null)
            {
                _downloadErrorRetrySeconds = 0;

                // Milliseconds are truncated to whole seconds, so 300000 ms gives 300.
                this.DownloadTimer.IntervalSeconds = (int)TimeSpan.FromMilliseconds(this.ProxyAdapter.EngineConfig.DownloadInterval).TotalSeconds;

                // The message timer is created only once, with its interval taken from
                // MessageInterval in milliseconds.
                if (MessageTimer == null)
                {
                    var interval = TimeSpan.FromMilliseconds(ProxyAdapter.EngineConfig.MessageInterval);

                    MessageTimer = new CEProcessTimer(this, MessageTimerCallback) 
                    { 
                        Timer = Timers.Message,
                        Name = "Message",
                        IntervalSeconds = (int)interval.TotalSeconds
                    };

                    MessageTimer.Enabled = true;
                }
            }
            else
            {
                // If client app name is not authorized, creating tremendous traffic might look suspicous
                // This is a back off plan where we gradually increase time between downloads up to 10 minutes
                _downloadErrorRetrySeconds = Math.Min(_downloadErrorRetrySeconds + _randomizer.Next(60, 120), 600);
                // Random.Next(60, 120) adds 60 to 119 seconds per failure and Math.Min caps the
                // total at 600. Steps of 90, 75 and 110 give intervals of 90, 165 and 275 seconds,
                // and the interval stays at 600 until configuration arrives.
                DownloadTimer.IntervalSeconds = _downloadErrorRetrySeconds;
            }
        }

        /// <summary>
        /// Fetches messages from the adapter and passes each one that has content to a
        /// CEMessageEngine bound to the server manager; messages with null content are dropped.
        /// </summary>
        private void DownloadMessages()
        {
            var messenger = new CEMessageEngine(ServerManager);

            var messages = ProxyAdapter.GetMessages();

            foreach (var message in messages)
            {
                if (message.Content != null)
                {
                    messenger.TransmitMessage(message);
                }
            }
        }

        /// <summary>
        /// Three independent stages, each with its own try/catch so a failure in one still lets the
        /// next run: engine requests, then outgoing messages, then incoming messages.
        /// </summary>
        private void MessageTimerCallback(object state)
        {
            try
            {
                // handle pending retransmit requests
                HandlePendingEngineRequests();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                HandleException(ex, ExceptionPolicyName);
            }

            try
            {
                // send pending messages
                UploadGatewayMessages();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                HandleException(ex, ExceptionPolicyName);
            }

            try
            {
                this.DownloadMessages();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                HandleException(ex, ExceptionPolicyName);
            }
        }

        /// <summary>
        /// Handles pending engine requests in batches, re-querying after each batch until the
        /// pending list comes back null or empty.
        /// </summary>
        private void HandlePendingEngineRequests()
        {
            List<MessageTransmission> pending = ServerManager.GetTransmittableMessages(ProcessingStage.Pending, string.Empty);

            if (pending != null && pending.Count > 0)
            {
                do
                {
                    // Keys are the transmissions themselves; RecordsTransmissions later dispatches
                    // on their runtime type to write each timestamp.
                    var transmissionTimes = new Hashtable();
                    foreach (MessageTransmission transmission in pending)
                    {
                        if (transmission.Content is ImageRetransmitRequest)
                        {
                            HandleImageRetransmitRequest(transmission);
                            transmissionTimes[transmission] = DateTime.Now;
                        }
                        else if (transmission.Content is RunRetransmitRequest)
                        {
                            HandleRunRetransmitRequest(transmission);
                            transmissionTimes[transmission] = DateTime.Now;
                        }
                        else
                        {
                            // Unrecognized content is timestamped without being acted on, so it is
                            // recorded like a handled request.
                            transmissionTimes[transmission] = DateTime.Now;
                        }
                    }

                    RecordsTransmissions(transmissionTimes);

                    pending = ServerManager.GetTransmittableMessages(ProcessingStage.Pending, string.Empty);

                } while (pending != null && pending.Count > 0);
            }
        }


        /// <summary>
        /// Dispatches on RunType; a request with any other run type gets no handling and no reply,
        /// though the caller still records it.
        /// </summary>
        private void HandleRunRetransmitRequest(MessageTransmission transmission)
        {
            var request = transmission.Content as RunRetransmitRequest;
            switch (request.RunType)
            {
                case RequestedRunType.Locked:
                    HandleLockedRunRequest(request);
                    break;

                case RequestedRunType.DelayedDeposit:
                    HandleDelayedRunRequest(request);
                    break;

                case RequestedRunType.TransmittedDeposit:
                    HandleTransmittedRunRequest(request);
                    break;
            }
        }

        /// <summary>
        /// Accepts a re-upload only when no item still has an empty TransmissionGuid, meaning every
        /// item has been assigned a transmission; otherwise replies with a rejection.
        /// </summary>
        private void HandleTransmittedRunRequest(RunRetransmitRequest request)
        {
            // Acquiring rw lock, after which no new upload process can begin; if an upload process is 
            // in progress, wait until it ends.
            try
            {
                // A 20-second timeout throws ApplicationException, which is caught at the bottom;
                // in that case no reply is submitted for the request.
                _uploadProcessLock.AcquireWriterLock(20000);
                try
                {
                    // A missing run gets an immediate rejection; the early return still passes
                    // through the finally block that releases the lock.
                    XmlElement xml = ServerManager.GetCaptureRunXml(request.RunId, string.Empty);

                    if ( xml == null)
                    {
                        string reason = "Run not found.";
                        RunRetransmitRequestRejectMessage reject =
                            RunRetransmitRequestRejectMessage.NewMessage(request, reason, this.ServerManager.InstallSettings.BranchProxyIdentity);
                        this.ServerManager.SubmitMessage(new MessageTransmission(reject));
                        return;
                    }
                    CaptureRun capturerun = XmlFactory.FromXmlNode<CaptureRun>(xml);

                    // Items with GUIDs A and B qualify for a reset; items A and Guid.Empty do not,
                    // and the run is treated as still transmitting.
                    if (!capturerun.Items.ToGenericList().Any(i => i.TransmissionGuid == Guid.Empty))
                    {
                        ServerManager.DataLayer.ResetRunForUpload(request.RunId);
                        // Message
                        RunRetransmitRequestCompleteMessage complete =
                            RunRetransmitRequestCompleteMessage.NewMessage(request, this.ServerManager.InstallSettings.BranchProxyIdentity);
                        this.ServerManager.SubmitMessage(new MessageTransmission(complete));
                    }
                    else
                    {
                        string reason = "Run is in transmitting state.";
                        RunRetransmitRequestRejectMessage reject =
                            RunRetransmitRequestRejectMessage.NewMessage(request, reason, this.ServerManager.InstallSettings.BranchProxyIdentity);
                        this.ServerManager.SubmitMessage(new MessageTransmission(reject));

                    }
                }
                finally
                {
                    _uploadProcessLock.ReleaseWriterLock();
                }
            }
            catch (ApplicationException ex)
            {
                HandleException(ex, ExceptionPolicyName);
            }
        }

        /// <summary>
        /// Uses the opposite test to the transmitted case: the run must be among the
        /// submitted-or-transmitting runs and none of its items may carry a transmission GUID
        /// before it is marked for upload.
        /// </summary>
        private void HandleDelayedRunRequest(RunRetransmitRequest request)
        {
            // Acquiring rw lock, after which no new upload process can begin; if an upload process is 
            // in progress, wait until it ends.
            try
            {
                _uploadProcessLock.AcquireWriterLock(20000);
                try
                {
                    // Reset run time...
                    List<CaptureRun> searchableRuns = new List<CaptureRun>(ServerManager.GetSubmittedAndTransmittingCaptureRuns());
                    // Matches by Id against the full list of submitted and transmitting runs; a
                    // run missing from that list is rejected as already transmitted or not found.
                    CaptureRun runInQuestion = searchableRuns.Find(
                        delegate(CaptureRun match) { return match.Id.Equals(request.RunId); });


                    if (runInQuestion != null)
                    {
                        if (!runInQuestion.Items.ToGenericList().Any(i => i.TransmissionGuid != Guid.Empty))
                        {
                            ServerManager.DataLayer.MarkRunForUpload(request.RunId);
                            // Message
                            RunRetransmitRequestCompleteMessage complete =
                                RunRetransmitRequestCompleteMessage.NewMessage(request, this.ServerManager.InstallSettings.BranchProxyIdentity);
                            this.ServerManager.SubmitMessage(new MessageTransmission(complete));
                        }
                        else
                        {
                            string reason = "Run is in transmitting state.";
                            RunRetransmitRequestRejectMessage reject =
                                RunRetransmitRequestRejectMessage.NewMessage(request, reason, this.ServerManager.InstallSettings.BranchProxyIdentity);
                            this.ServerManager.SubmitMessage(new MessageTransmission(reject));

                        }
                    }
                    else
                    {
                        string reason = "Run either already transmitted or not found.";
                        RunRetransmitRequestRejectMessage reject =
                            RunRetransmitRequestRejectMessage.NewMessage(request, reason, this.ServerManager.InstallSettings.BranchProxyIdentity);
                        this.ServerManager.SubmitMessage(new MessageTransmission(reject));
                    }
                }
                finally
                {
                    _uploadProcessLock.ReleaseWriterLock();
                }
            }
            catch (ApplicationException ex)
            {
                HandleException(ex, ExceptionPolicyName);
            }
        }

        /// <summary>
        /// Acts only on a run whose IsLocked is true, calling LockCaptureRun with false and
        /// replying complete on Success; any other outcome yields a rejection that carries the
        /// response code.
        /// </summary>
        private void HandleLockedRunRequest(RunRetransmitRequest request)
        {
            // Acquiring rw lock, after which no new upload process can begin; if an upload process is 
            // in progress, wait until it ends.
            try
            {
                _uploadProcessLock.AcquireWriterLock(20000);
                try
                {
                    XmlElement xml = ServerManager.GetCaptureRunXml(request.RunId, string.Empty);

                    if ( xml == null)
                    {
                        string reason = "Run not found.";
                        RunRetransmitRequestRejectMessage reject =
                            RunRetransmitRequestRejectMessage.NewMessage(request, reason, this.ServerManager.InstallSettings.BranchProxyIdentity);
                        this.ServerManager.SubmitMessage(new MessageTransmission(reject));
                        return;
                    }
                    CaptureRun capturerun = XmlFactory.FromXmlNode<CaptureRun>(xml);
                    Message message = null;
                    // Starts at the cast value -1 so the reject reason still has a code to print
                    // when the run is not locked and LockCaptureRun is never called.
                    Syrinex.Direct.CaptureServer.Contract.LockCaptureRunResponseCodes responseCodes = (Syrinex.Direct.CaptureServer.Contract.LockCaptureRunResponseCodes)(-1);

                    if (capturerun != null && capturerun.IsLocked == true)
                    {
                        responseCodes = this.ServerManager.LockCaptureRun(request.RunId, false, string.Empty);

                        if (responseCodes == Syrinex.Direct.CaptureServer.Contract.LockCaptureRunResponseCodes.Success)
                        {
                            // Message
                            message = RunRetransmitRequestCompleteMessage.NewMessage(request, this.ServerManager.InstallSettings.BranchProxyIdentity);
                        }
                        else
                        {
                            string reason = string.Format("Unexpected return code : {0}", responseCodes);
                            message =  RunRetransmitRequestRejectMessage.NewMessage(request, reason, this.ServerManager.InstallSettings.BranchProxyIdentity);
                        }
                    }
                    else
                    {
                        string reason = string.Format("Unexpected return code : {0}", responseCodes);
                        message = RunRetransmitRequestRejectMessage.NewMessage(request, reason, this.ServerManager.InstallSettings.BranchProxyIdentity);
                    }
                    this.ServerManager.SubmitMessage(new MessageTransmission(message));
                }
                finally
                {
                    _uploadProcessLock.ReleaseWriterLock();
                }
            }
            catch (ApplicationException ex)
            {
                HandleException(ex, ExceptionPolicyName);
            }
        }

        /// <summary>
        /// Builds an encrypted item from the request fields and the local image files, then replies
        /// with the images or with a rejection naming the requested image types that were not
        /// found.
        /// </summary>
        private void HandleImageRetransmitRequest(MessageTransmission transmission)
        {
            ImageRetransmitRequest request = transmission.Content as ImageRetransmitRequest;
            try
            {
                IImageProvider rawImageProvider = new LocalFileImageProvider(request.RunId, request.ProcessingDate);
                EncryptedItem item = new EncryptedItem(request.ItemId, rawImageProvider);
                item.RawMicr = request.RawMicr;
                // double.Parse throws on a non-numeric sequence number; the catch below then sends
                // a rejection carrying the exception message.
                item.CaptureSequence = double.Parse(request.CaptureSequenceNumber);
                item.ExportSequence = request.ExportSequenceNumber;
                item.Fields["UserName"] = request.CaptureUserName;
                ImageRetransmitRequestCompleteMessage couriermessage = ImageRetransmitRequestCompleteMessage.NewMessage(request, item, this.ServerManager.InstallSettings.BranchProxyIdentity);
                // Fewer than four images is treated as incomplete; the loop below lists each
                // requested type that has no matching image.
                if (couriermessage.RescanMessage.Images.Length < 4)
                {
                    StringBuilder sb = new StringBuilder("The system was unable to locate the images for the types : ");
                    // When no images were found the inner search is skipped and every requested
                    // type is listed; with requested types A and B and only A found, the list
                    // contains B.
                    foreach (ImageType t in request.Imagetypes)
                    {
                        bool found = false;
                        if (couriermessage.RescanMessage.Images.Length != 0)
                        {
                            foreach (Syrinex.Direct.Common.ImageWrapper w in couriermessage.RescanMessage.Images)
                            {
                                if (w.ImageType.Equals(t))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                                continue;
                        }
                        sb.Append(t.ToString());
                        sb.Append(", ");
                    }
                    // Removes the final character of the built text.
                    sb.Length -= 1;
                    ImageRetransmitRequestRejectMessage reject = ImageRetransmitRequestRejectMessage.NewMessage(request, sb.ToString(), this.ServerManager.InstallSettings.BranchProxyIdentity);
                    this.ServerManager.SubmitMessage(new MessageTransmission(reject));
                }
                else
                    this.ServerManager.SubmitMessage(new MessageTransmission(couriermessage));

            }
            catch (Exception ex)
            {
                // Runs the policy first; if it rethrows, the rejection below is not sent.
                HandleException(ex, ExceptionPolicyName);

                ImageRetransmitRequestRejectMessage reject = ImageRetransmitRequestRejectMessage.NewMessage(request, ex.Message, this.ServerManager.InstallSettings.BranchProxyIdentity);
                this.ServerManager.SubmitMessage(new MessageTransmission(reject));
            }
        }

        /// <summary>
        /// Sends messages staged for the central depository in batches, recording each batch's
        /// timestamps and re-querying until nothing is returned.
        /// </summary>
        private void UploadGatewayMessages()
        {
            // messages -> gateway
            List<MessageTransmission> pendingToGateway = this.ServerManager.GetTransmittableMessages(ProcessingStage.PendingTransmittalToCentralDepository, string.Empty);

            if (pendingToGateway != null && pendingToGateway.Count > 0)
            {
                do
                {
                    var transmissionTimes = new Hashtable();
                    // UploadMessages only timestamps messages whose send call returned, so failed
                    // sends are not recorded in this batch.
                    this.UploadMessages(pendingToGateway, transmissionTimes);
                    RecordsTransmissions(transmissionTimes);

                    pendingToGateway = this.ServerManager.GetTransmittableMessages(ProcessingStage.PendingTransmittalToCentralDepository, string.Empty);

                } while (pendingToGateway != null && pendingToGateway.Count > 0);
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Clean up all runs
        /// </summary>
        private void CleanUpChacheAndDb()
        {
            // Retention in days comes from the downloaded configuration; this runs only from the
            // download callback after EngineConfig was seen.
            var days = this.ProxyAdapter.EngineConfig.CacheDurationDays;

            Trace("Cleanup Data an Images {0} days.".FormatString(days));

            ServerManager.SqlCommandTimeout = ProxyAdapter.EngineConfig.SqlCommandTimeout;
            // Database rows and cached files are cleaned with the same day count; the SQL timeout
            // is set first so the delete uses the configured value.
            ServerManager.DeleteDailyData(days);
            DataCacheUtility.CleanCache(days, InstallSettings.DataCachePath);
        }
        #endregion

        #region Proxy/Transport
        private void HandleException(Exception ex)
        {
            HandleException(ex, ExceptionPolicyName);
        }

        /// <summary>
        /// Returns normally when the policy says continue; a true result rethrows the same
        /// exception object to the caller.
        /// </summary>
        private void HandleException(Exception ex, string policyName)
        {
            // checks config for 'throw, or 'continue' options
            if (ExceptionHandler.HandleException(ex, policyName))
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds health-check messages from the deposit summary, stamps each deposit status with
        /// engine identity, assembly version and check id, and sends each message through the
        /// adapter.
        /// </summary>
        private void SendHealthCheck()
        {
            ServerManager.SqlCommandTimeout = ProxyAdapter.EngineConfig.SqlCommandTimeout;
            var deposits = ServerManager.GetDepositSummary();

            IEnumerable<KeyValuePair<HealthCheckMessage, IEnumerable<CaptureDepositStatus>>> messages;
            // Any mode other than the enum default sends one health check per SourceName, while
            // the default mode sends one check with all deposits. With no deposits the grouped
            // form sends nothing, but the single form still sends an empty check.
            if (this.InstallSettings.AppMode != default(BranchApplicationMode))
            {
                // one health check per branch
                messages = (
                    from d in deposits
                    group d by d.SourceName
                        into g
                        select new KeyValuePair<HealthCheckMessage, IEnumerable<CaptureDepositStatus>>(
                            new HealthCheckMessage() { BranchName = g.Key }, g)
                );
            }
            else
            {
                messages = new List<KeyValuePair<HealthCheckMessage, IEnumerable<CaptureDepositStatus>>>()
                {
                    new KeyValuePair<HealthCheckMessage, IEnumerable<CaptureDepositStatus>>(new HealthCheckMessage(), deposits)
                };
            }

            foreach (var msg in messages)
            {
                var healthCheck = msg.Key;
                healthCheck.Origin = DirectClientApplication.CaptureServer;

                // The Select changes the status objects in place; ToList forces it to run once so
                // the later filters see the stamped values.
                var statuses = msg.Value.Select(status =>
                {
                    status.CaptureEngineName = this.InstallSettings.BranchProxyIdentity;
                    status.AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    status.HealthCheckDate = healthCheck.Created.ToUniversalTime();
                    status.HealthCheckId = healthCheck.Id;
                    return status;
                }).ToList();

                // In-process deposits are reported by id only; submitted and delayed deposits also
                // carry their item counts, and the transmitted list is always empty.
                healthCheck.RunsInProcess = statuses
                    .Where(s => s.DepositStatus == DepositStatusType.InProcess)
                    .Select(s => s.DepositId)
                    .ToArray();

                healthCheck.RunsAwaitingUpload = statuses
                    .Where(s => s.DepositStatus == DepositStatusType.Submitted || s.DepositStatus == DepositStatusType.Delayed)
                    .Select(s => new RunRecord() { RunItemCount = s.DepositItemCount, Id = s.DepositId })
                    .ToArray();

                healthCheck.RunsTransmitted = new TransmittedRunRecord[0];
                healthCheck.DepositStatusDetails = statuses.ToXml();

                // Content may be a compressed wrapper instead of the health check itself,
                // depending on EnableMessageCompression.
                var transmission = new MessageTransmission()
                {
                    Content = CompressHealthCheckIfEnabled(healthCheck),
                    CaptureServerName = this.InstallSettings.BranchProxyIdentity
                };

                Trace("Sending Health Check for {0} deposits...".FormatString(statuses.Count));
                this.ProxyAdapter.TransmitBranchMessage(transmission);
                Trace("Health Check sent.");
            }
        }

        /// <summary>
        /// Splits the run into transmission units and sends each unit's images, then its items;
        /// returns true only if every unit fully succeeded and no stop interrupted it, so a run
        /// that yields no units returns true.
        /// </summary>
        bool UploadRun(CaptureRun run, CaptureEngineConfiguration config)
        {
            Trace("Attempting to upload run: " + run.Id);

            bool uploaded = true;

            Counters.UpdateItemsPerRunPerfCounter(run);

            bool useDeviceIdSession =
                (!string.IsNullOrEmpty(run.DeviceId) && this.ProxyAdapter.UseDeviceIdSession);

            var transmissionFactory = new TransmissionFactory(run, run.GetImageTransmissionFlags(config), ProxyAdapter.DefaultBranchName, useDeviceIdSession);

            // Units are grouped by DeviceId so each device's transmissions are sent together.
            foreach (var transmissionGrouping in transmissionFactory.GetTransmissions(config.ItemsPerTransmission).GroupBy(g => g.DeviceId))
            {
                foreach (var unit in transmissionGrouping)
                {                    
                    // Checked before every unit; once it fails, the break leaves only the current
                    // device group, and each later group breaks on its first unit, so no further
                    // units are sent.
                    if (IsRunning())
                    {
                        Trace("Starting transmission {0}".FormatString(unit.Transmission.TransmissionId));

                        // has images? try it
                        if (unit.Images.Length > 0)
                            uploaded &= TryUploadImages(unit);
                        
                        uploaded &= TryUploadItems(unit);

                        Trace("Finished transmission {0}, uploaded = {1}".FormatString(unit.Transmission.TransmissionId, uploaded));
                    }
                    // run cancelled, not uploaded
                    else

                    {
                        uploaded = false;
                        break;
                    }
                }
            }

            Counters.SetNumberOfTransmissionPerfCounter();

            return uploaded;
        }

        /// <summary>
        /// Uses the info-based transfer when the run has a branch name and the older TransmitImages
        /// call otherwise; returns false only when the policy handles an exception without
        /// rethrowing.
        /// </summary>
        bool TryUploadImages(DepositTransmissionUnit unit)
        {
            try
            {
                // new API, a bit kludgy, but whatever
                if (!string.IsNullOrEmpty(unit.Run.BranchName))
                {
                    var imageTransferInfo = new ImageTransmissionInfo()
                    {
                        DepositId = unit.Run.Id,
                        ProcessingDate = unit.Run.ProcessingDate,
                        SourceName = unit.Run.BranchName,
                        UserName = this.ProxyAdapter.Credentials.Identifier
                    };

                    var imageInfos =
                        unit.Images.SelectMany(i => i.Images).ToArray();

                    Trace("{0} images:".FormatString(imageInfos.Length));
                    // Writes each image's trace string on its own line before sending.
                    imageInfos.Select(i => i.ToTraceString()).ToList().ForEach(Trace);

                    this.ProxyAdapter.TransmitImagesInfo(imageTransferInfo, imageInfos);
                    Trace("Sent Transmission Image Info '{0}'".FormatString(unit.Transmission.TransmissionId));
                }
                // backwards compatible
                else
                {
                    this.ProxyAdapter.TransmitImages(unit.Images);
                }

                return true;
            }
            catch (Exception ex)
            {
                this.HandleException(ex, ExceptionPolicyName);
            }

            return false;
        }

        /// <summary>
        /// Sends the unit's items, then records per-item upload times and increments the
        /// transmissions counter; recording happens only after the send call returns.
        /// </summary>
        bool TryUploadItems(DepositTransmissionUnit unit)
        {
            try
            {
                Trace("Sending {0} items: ".FormatString(unit.Transmission.Items.Count));
                unit.Transmission.Items.ForEach(i => Trace("\t" + i.Id));

                ProxyAdapter.TransmitDepositWithDeviceId(unit.Transmission, unit.DeviceId);

                // mark time now, after successful run transmission 
                this.RecordTransmission(unit.Transmission, DateTime.Now);

                Counters.IncrementNumberOfTransmissionPerfCounter();

                Trace("Sent Transmission '{0}'".FormatString(unit.Transmission.TransmissionId));
                return true;
            }
            catch (Exception ex)
            {
                this.HandleException(ex, ExceptionPolicyName);
            } 

            return false;
        }

        /// <summary>
        /// Uses the configuration most recently downloaded by the adapter.
        /// </summary>
        bool UploadRun(CaptureRun run)
        {
            return this.UploadRun(run, ProxyAdapter.EngineConfig);
        }

        /// <summary>
        /// False once OnStop sets the stop flag, or while the writer lock is reported as held.
        /// </summary>
        bool IsRunning()
        {
            return !_stopped && !_uploadProcessLock.IsWriterLockHeld;
        }

        /// <summary>
        /// Each run gets its own try/catch; a run-level timestamp is written only when UploadRun
        /// reports full success, and a null sequence is ignored.
        /// </summary>
        private void UploadRuns(IEnumerable<CaptureRun> runs)
        {
            if (runs != null)
            {
                foreach (CaptureRun run in runs)
                {
                    try
                    {
                        Trace("Uploading run: " + run.Id);

                        if ( this.UploadRun(run) )
                            this.RecordTransmission(run, DateTime.Now);
                    }
                    catch (Exception ex)
                    {
                        this.HandleException(ex, ExceptionPolicyName);
                    }
                }
            }
        }

        /// <summary>
        /// Stops between messages once the stop flag is set. Each message the adapter answers is
        /// timestamped even when its status is not Success, and in that case a warning is audited.
        /// </summary>
        private void UploadMessages(List<MessageTransmission> messages, Hashtable transmissionTimes)
        {
            if (messages != null)
            {
                foreach (MessageTransmission message in messages)
                {
                    if (this._stopped)
                    {
                        break;
                    }
                    try
                    {
                        Trace("Sending message " + (message.Content == null ? "null" : message.Content.Id.ToString()));

                        MessageSubmissionStatus submission =
                            this.ProxyAdapter.TransmitBranchMessage(message);

                        transmissionTimes[message] = DateTime.Now;

                        if (submission != MessageSubmissionStatus.Success)
                            Auditor.LogEvent(@"Invalid Message Id '{0}'.  The message was previously completed by another user or deleted on the server.".FormatString(message.Content.Id), System.Diagnostics.EventLogEntryType.Warning);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex.ToString());

                        HandleException(ex, ExceptionPolicyName);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the original message unless EnableMessageCompression parses as true; a missing
        /// or unparsable value counts as false, and a compression failure also falls back to the
        /// original.
        /// </summary>
        private Message CompressHealthCheckIfEnabled(Message message)
        {
            Message result = message;
            bool useMessageCompression = false;

            //App config entry "EnableMessageCompression" should be set to True if you want to compress the health check messages being sent by the Branch
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["EnableMessageCompression"]))
            {
                if (!bool.TryParse(ConfigurationManager.AppSettings["EnableMessageCompression"], out useMessageCompression))
                    useMessageCompression = false;
            }

            if (useMessageCompression && message != null)
            {
                try
                {
                    result = GetCompressedMessage(message.ToXml().OuterXml);
                }
                // there was a problem with compression, so send the health check message decompressed
                catch (Exception exc)
                {
                    //Exception Policy = HandleAndContinue
                    ExceptionPolicy.HandleException(exc, ExceptionPolicyName);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the text as ASCII, gzips it and stores the Base64 result as the text of a
        /// CompressedContent element wrapped in a new Message.
        /// </summary>
        Message GetCompressedMessage(string dataToCompress)
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, "CompressedContent", string.Empty);

            using (MemoryStream inputStream = new MemoryStream())
            {
                // Disposing the writer flushes it into inputStream, and ToArray still works on the
                // closed MemoryStream; characters outside ASCII are written as '?' by this
                // encoding.
                using (StreamWriter writer = new StreamWriter(inputStream, System.Text.Encoding.ASCII))
                {
                    writer.Write(dataToCompress);
                }

                using (MemoryStream zipStream = new MemoryStream())
                {
                    // leaveOpen is true so zipStream survives the GZipStream's disposal, which
                    // flushes the gzip trailer before zipStream.ToArray reads the bytes.
                    using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(
                        zipStream, System.IO.Compression.CompressionMode.Compress, true))
                    {
                        byte[] buffer = inputStream.ToArray();
                        gzip.Write(buffer, 0, buffer.Length);
                    }
                    //Node content is in Base64String 
                    node.InnerText = Convert.ToBase64String(zipStream.ToArray());
                }
            }

            return new Message() { Content = node };
         }
         

        /// <summary>
        /// Writes all collected timestamps over one shared connection, and an empty table opens no
        /// connection. Runs and the three transmission types each map to their own data-layer call;
        /// any other key must be an IGuidContainer.
        /// </summary>
        public void RecordsTransmissions(Hashtable transmissionTimes)
        {
            if (transmissionTimes.Count > 0)
            {
                using (DbConnection connection = CaptureServerDataLayer.CreateConnection(this.InstallSettings.DatabaseConnectionString))
                {
                    connection.Open();
                    foreach (object o in transmissionTimes.Keys)
                    {
                        DateTime time = (DateTime)transmissionTimes[o];

                        // Run transmissions and deposit transmissions make one data-layer call per
                        // item, keyed by transmission id, so a 20-item deposit transmission makes
                        // 20 RecordItemUpload calls.
                        if (o is CaptureRun)
                        {
                            ServerManager.DataLayer.RecordRunUpload(
                                ((CaptureRun)o).Id,
                                time, DirectClientApplication.CaptureServer, string.Empty, connection, null);
                        }
                        else if (o is CaptureRunTransmission)
                        {
                            var batchedRun = (CaptureRunTransmission)o;

                            foreach (CaptureItemBase item in batchedRun.Items)
                            {
                                ServerManager.DataLayer.RecordItemUpload(
                                    item.Id, batchedRun.Id,
                                    time, connection);
                            }
                        }
                        else if (o is DepositTransmission)
                        {
                            var batchedFlowRun = (DepositTransmission)o;
                            foreach (CaptureItemBase item in batchedFlowRun.Items)
                            {
                                ServerManager.DataLayer.RecordItemUpload(
                                    item.Id, batchedFlowRun.TransmissionId,
                                    time, connection);
                            }
                        }
                        else if (o is MessageTransmission)
                        {
                            // Message transmissions are recorded by their content's id, not by the
                            // transmission object.
                            ServerManager.DataLayer.RecordMessageUpload(
                                ((MessageTransmission)o).Content.Id, time, connection, null);
                        }
                        else
                        {
                            ServerManager.DataLayer.RecordMessageUpload(
                                ((IGuidContainer)o).Id, time, connection, null);
                        }
                    }
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Single-object form used after each successful item transmission and run upload; it opens
        /// its own connection per call and sends any other type through the IGuidContainer branch.
        /// </summary>
        public void RecordTransmission(object o, DateTime time)
        {
            using (DbConnection connection = CaptureServerDataLayer.CreateConnection(this.InstallSettings.DatabaseConnectionString))
            {
                connection.Open();
                if (o is CaptureRun)
                {
                    ServerManager.DataLayer.RecordRunUpload(
                        ((CaptureRun)o).Id,
                        time, DirectClientApplication.CaptureServer, string.Empty, connection, null);
                }
                else if (o is CaptureRunTransmission)
                {
                    var batchedRun = (CaptureRunTransmission)o;

                    foreach (CaptureItemBase item in batchedRun.Items)
                    {
                        ServerManager.DataLayer.RecordItemUpload(
                            item.Id, batchedRun.Id,
                            time, connection);
                    }
                }
                else if (o is DepositTransmission)
                {
                    var batchedFlowRun = (DepositTransmission)o;

                    foreach (CaptureItemBase item in batchedFlowRun.Items)
                    {
                        ServerManager.DataLayer.RecordItemUpload(
                            item.Id, batchedFlowRun.TransmissionId,
                            time, connection);
                    }
                }
                else
                {
                    ServerManager.DataLayer.RecordMessageUpload(
                        ((IGuidContainer)o).Id, time, connection, null);
                }

                connection.Close();
            }
        }

        /// <summary>
        /// Uploads the transmittable capture runs
        /// </summary>
        public void Upload()
        {
            // Sets the SQL timeout from configuration, then selects transmittable runs older than
            // a cutoff time; public-gateway mode repeats this per branch with each branch's own
            // configuration.
            ServerManager.SqlCommandTimeout = ProxyAdapter.EngineConfig.SqlCommandTimeout;
            if (this.InstallSettings.AppMode == BranchApplicationMode.PublicGateway)
            {
                var branchesForTransmission = ServerManager.DataLayer.GetBranchForTransmittableRunIds(string.Empty);

                foreach (var branch in branchesForTransmission)
                {
                    string message = null;
                    BranchConfiguration bankConfiguration;
                    // get configuration for the branch 
                    try
                    {
                        // A branch whose configuration cannot be fetched is traced and skipped,
                        // and the remaining branches still upload.
                        bankConfiguration = this.ProxyAdapter.GetBranchConfigurationByName(branch.Name);
                    }
                    catch (Exception ex)
                    {
                        message = @"Exception: {0}; ".FormatString(ex.ToString())
                            + @"Error retrieving configuration for Branch: {0}".FormatString(branch.Name);
                        Trace(message);
                        continue;
                    }

                    DateTime selectDateTime = new DateTime();

                    TimeSpan autoReleaseSpan = bankConfiguration.BranchProfile.CaptureEngineConfiguration.AutoReleaseTimeTicks;

                    // Past the auto-release time of day with a positive delay, the cutoff is one
                    // minute ago; otherwise it is now minus TransmissionDelay minutes. With a
                    // delay of 30 and auto-release at 17:00, the cutoff at 18:00 is 17:59 and at
                    // 10:00 it is 09:30; a delay of 0 gives a cutoff of now.
                    if (DateTime.Now.TimeOfDay > autoReleaseSpan && bankConfiguration.BranchProfile.CaptureEngineConfiguration.TransmissionDelay > 0)
                        selectDateTime = DateTime.Now.AddMinutes(-1);
                    else
                        selectDateTime = DateTime.Now.AddMinutes(-bankConfiguration.BranchProfile.CaptureEngineConfiguration.TransmissionDelay);

                    message = @"Checking for run uploads; Branch is: {0}".FormatString(branch.Name);
                    Trace(message);

                    UploadRuns(ServerManager.GetTransmittableBranchCaptureRuns(selectDateTime, branch.Name, string.Empty));
                }
            }
            else
            {
                DateTime selectDateTime = new DateTime();

                TimeSpan autoReleaseSpan = ProxyAdapter.EngineConfig.AutoReleaseTimeTicks;

                // Same cutoff rule as the gateway branch, but using the engine configuration
                // instead of a per-branch one.
                if (DateTime.Now.TimeOfDay > autoReleaseSpan && ProxyAdapter.EngineConfig.TransmissionDelay > 0)
                    selectDateTime = DateTime.Now.AddMinutes(-1);
                else
                    selectDateTime = DateTime.Now.AddMinutes(-ProxyAdapter.EngineConfig.TransmissionDelay);

                Trace("Checking for run uploads...");
                UploadRuns(ServerManager.GetTransmittableCaptureRuns(selectDateTime, string.Empty));
            }
        }

        /// <summary>
        /// Prefixes each message with the service name and writes it to both the console and the
        /// trace listeners, which include the Enterprise Library listener added in the constructor.
        /// </summary>
        public static void Trace(string message)
        {
            string output = @"UploadService:: {0}".FormatString(message);
            Console.WriteLine(output);
            System.Diagnostics.Trace.WriteLine(output);
        }

        #endregion Proxy/Transport

        #region Timers

        /// <summary>
        /// Raised for every start or stop of any CEProcessTimer owned by this service.
        /// </summary>
        public event EventHandler<TimerChangedEventArgs> TimerChanged;
        /// <summary>
        /// Private, but reachable from the nested CEProcessTimer handlers; with no subscribers it
        /// does nothing.
        /// </summary>
        private void OnTimerChanged(TimerChangedEventArgs args)
        {
            if (TimerChanged != null)
                TimerChanged(this, args);
        }

        #endregion

        #region Message Window Thread
        /// <summary>
        /// Blocks this thread in a Windows Forms message loop on a hidden form until OnStop calls
        /// Application.Exit; virtual so a subclass can supply a different pump.
        /// </summary>
        protected virtual void RunMessagePump()
        {
            Application.Run(new CaptureServerUploadService.HiddenForm());
        }
        #endregion Message Window Thread
    }
}
