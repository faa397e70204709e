/*
 * Builds one NotificationProcess for each enabled provider in the loaded configuration, keyed by
 * message type, and switches their timers on and off together. A ReaderWriterLock coordinates
 * them. Each run takes a reader lock in the started handler and gives it up in the completed
 * handler, while Initialize and StopNotifications take the writer lock, so stopping waits up to 20
 * seconds for runs in progress. Initialize must come before StartNotifications, and the _started
 * flag makes any run triggered after a stop cancel itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;
using Syrinex.Direct.DepositGateway.Services.Utility;


namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    public class NotificationController
    {
        /// <summary>
        /// Read by the started handler on timer threads; while false, every run that begins is
        /// cancelled.
        /// </summary>
        private bool _started = false;
        /// <summary>
        /// Keyed by MessageType, so two enabled providers with the same message type make
        /// Dictionary.Add throw, which the catch in Initialize only traces.
        /// </summary>
        private Dictionary<string, NotificationProcess> _notificationProcesses = new Dictionary<string, NotificationProcess>();
        /// <summary>
        /// Process runs hold reader locks, so the writer lock is granted only when no run is in
        /// progress.
        /// </summary>
        private ReaderWriterLock _notificationProcessLock = new ReaderWriterLock();
        
        public NotificationController()
        {
        }

        public void Initialize()
        {
            try
            {
                // A timeout throws ApplicationException before the inner try is entered, so the
                // finally is skipped and the outer catch handles it.
                _notificationProcessLock.AcquireWriterLock(20000);
                try
                {
                    NotificationConfiguration configuration = NotificationConfiguration.LoadConfiguration();

                    foreach (ProviderData providerData in configuration.Providers)
                    {
                        // create provider instances and register them
                        if (providerData.Enabled == true)
                        {
                            NotificationProcess process = new NotificationProcess(providerData);
                            // On failure the loop ends: processes already registered stay, later
                            // providers are skipped, and the finally still releases the lock.
                            if (process.Initialize())
                            {
                                process.NotificationProcessStarted +=  notificationProcess_NotificationProcessStarted;
                                process.NotificationProcessCompleted += notificationProcess_NotificationProcessCompleted;
                                _notificationProcesses.Add(process.NotificationProviderData.MessageType, process);
                            }
                            else
                            {
                                Diagnostics.Trace(TraceSourceType.Notifications, string.Format("Could not create instance of configured notification provider {0}", process.NotificationProviderData.MessageType),
                                    TraceEventType.Error);
                                return;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Diagnostics.Trace(TraceSourceType.Notifications, string.Format("Could not load the notification configuration: {0}", ex.Message), TraceEventType.Error);
                }
                finally
                {
                    _notificationProcessLock.ReleaseWriterLock();
                }
            }
            catch (ApplicationException aex)
            {
                Diagnostics.Trace(TraceSourceType.Notifications, string.Format("Error during initialization of Notification Controller:  {0}", aex.Message));

                ExceptionPolicy.HandleException(aex, "Service");
            }
        }

        public void StartNotifications()
        {
            // The flag is set before any timer is enabled, so the first tick is not cancelled.
            _started = true;
            foreach (NotificationProcess process in _notificationProcesses.Values)
            {
                process.Enabled = true;
            }
        }

        public void StopNotifications()
        {
            // Cleared first so that runs starting from now on cancel; the writer lock below then
            // waits for runs that already hold reader locks.
            _started = false;
            try
            {
                Diagnostics.Trace(TraceSourceType.Notifications, "Uninitializing Notification Controller...");
                _notificationProcessLock.AcquireWriterLock(20000);
                try
                {
                    foreach (NotificationProcess process in _notificationProcesses.Values)
                    {
                        process.Enabled = false;
                    }
                }
                finally
                {
                    _notificationProcessLock.ReleaseWriterLock();
                }
                Diagnostics.Trace(TraceSourceType.Notifications, "Completed uninitialization of Notification Controller.");
                Diagnostics.Trace(TraceSourceType.Notifications, string.Empty);
            }
            catch (System.Exception ex)
            {
                // Any exception lands here, not only a lock timeout.
                Diagnostics.Trace(TraceSourceType.Notifications, "Notification Controller timed out while waiting on remaining notification processes to complete.");

                try
                {
                    ExceptionPolicy.HandleException(ex, "Service");
                }
                catch (System.Exception handleEx)
                {
                    Diagnostics.Trace(TraceSourceType.Notifications, string.Format("Could not handle exception: {0}", handleEx.Message));
                }
            }
        }

        void notificationProcess_NotificationProcessCompleted(object sender, NotificationProcessEventArgs args)
        {
            try
            {
                // NotificationProcess raises this even for cancelled runs. If the started handler
                // timed out, no reader lock is held, so this release throws and the error is only
                // traced. Releasing works only on the thread that took the lock; both events fire
                // in sequence from the same timer callback.
                _notificationProcessLock.ReleaseReaderLock();
            }
            catch (System.Exception ex)
            {
                Diagnostics.Trace(TraceSourceType.Notifications, string.Format("Timeout occured while completing notification process for provider {0} : {1}", args.providerBase.Name,
                    ex.Message));
            }

            Diagnostics.Trace(TraceSourceType.Notifications, string.Format("Completed notification process for provider {0}", args.providerBase.Name));
        }

        void notificationProcess_NotificationProcessStarted(object sender, CancellableNotificationProcessEventArgs args)
        {
            try
            {
                // A timeout throws ApplicationException; the wait can last up to 30 seconds while
                // a writer holds the lock.
                _notificationProcessLock.AcquireReaderLock(30000);
            }
            catch (System.Exception ex)
            {
                Diagnostics.Trace(TraceSourceType.Notifications, string.Format("Timeout occured while starting notification process for provider {0} : {1}", args.providerBase.Name,
                    ex.Message));
                args.Cancelled = true;
                return;
            }

            //// prevent notifications processing if the service is being stopped
            if (!_started)
            {
                // The reader lock taken above is still held here and is released by the completed
                // handler.
                args.Cancelled = true;
                return;
            }

            Diagnostics.Trace(TraceSourceType.Notifications, string.Format("Started notification process for provider {0}", args.providerBase.Name));
        }
    }
}
