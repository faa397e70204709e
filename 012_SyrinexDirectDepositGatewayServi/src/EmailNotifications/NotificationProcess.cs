/*
 * Pairs one configured notification provider with a polling timer. Initialize creates the provider
 * from its configured type, initializes it and builds a ProcessTimer at the polling interval;
 * Enabled then switches that timer. On each tick the timer pauses and NotificationProcessStarted
 * lets subscribers cancel the run. The provider runs unless cancelled,
 * NotificationProcessCompleted always follows, and the timer resumes only if the process is still
 * enabled.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Syrinex.Direct.DepositGateway.Services.Utility;
using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;


namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    public class NotificationProcess
    {
        private bool _enabled;

        public NotificationProcess(ProviderData providerData)
        {
            NotificationProviderData = providerData;
        }

        public ProviderData NotificationProviderData { get; set; }
        public NotificationProviderBase Provider { get; set; }
        public ProcessTimer ProcessTimer { get; set; }

        public event CancellableNotificationProcessEvent NotificationProcessStarted;
        public event NotificationProcessEvent NotificationProcessCompleted;

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                // ProcessTimer exists only after Initialize returns true; setting Enabled before
                // that throws NullReferenceException.
                ProcessTimer.Enabled = value;
            }
        }

        public bool Initialize()
        {
            try
            {
                //create provider instances and set the delegates
                Provider = Activator.CreateInstance(NotificationProviderData.Type) as NotificationProviderBase;
                // The as cast gives null for a type not derived from NotificationProviderBase, so
                // this line throws and Initialize returns false.
                Provider.Configuration = NotificationProviderData;
                Provider.Initialize();

                //create process timer
                ProcessTimer = new ProcessTimer(NotificationProviderData.PollingInterval);
                ProcessTimer.ProcessTimerTriggered += ProcessTimer_ProcessTimerTriggered;

                return true;
            }
            catch (System.Exception ex)
            {
                ExceptionPolicy.HandleException(ex, "Service");
                // False makes NotificationController trace the failure and stop registering
                // further providers.
                return false;
            }
        }

        void ProcessTimer_ProcessTimerTriggered(object sender, ProcessTimer.ProcessTimerEventArgs args)
        {
            // pause the timer
            ProcessTimer.Pause();

            // notify
            CancellableNotificationProcessEventArgs notificationArgs = new CancellableNotificationProcessEventArgs(Provider);

            if (NotificationProcessStarted != null)
            {
                // Handlers set Cancelled on these shared args to skip processing, for example when
                // the controller's lock wait times out.
                NotificationProcessStarted(this, notificationArgs);
            }

            if (!notificationArgs.Cancelled)
            {
                // run the processor
                ProcessNotifications();
            }

            if (NotificationProcessCompleted != null)
            {
                // Raised whether or not the run was cancelled, so the controller's completed
                // handler pairs with every started call.
                NotificationProcessCompleted(this, notificationArgs);
            }

            // A process disabled during the run stays paused instead of restarting.
            if (_enabled)
            {
                // resume periodic process timer
                ProcessTimer.Resume();
            }
        }

        /// <summary>
        /// Exceptions are caught here, so the tick handler goes on to the completed event and the
        /// resume step, provided the exception policy does not rethrow.
        /// </summary>
        protected virtual void ProcessNotifications()
        {
            try
            {
                Provider.ProcessNotifications();
            }
            catch (System.Exception ex)
            {
                Diagnostics.Trace(TraceSourceType.Notifications, string.Format("Could not process notifications for notification provider {0}", NotificationProviderData.MessageType),
                    System.Diagnostics.TraceEventType.Error);

                ExceptionPolicy.HandleException(ex, "Service");
            }
        }
    }
}
