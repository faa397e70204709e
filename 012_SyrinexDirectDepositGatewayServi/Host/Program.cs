/*
 * Runs two Windows services in one process: ServiceBase.Run registers both and blocks while the
 * service control manager starts and stops them. On start, each service writes a trace entry, then
 * builds and starts its worker; on stop, it stops that worker.
 */
using System.ServiceProcess;
using Syrinex.Direct.DepositGateway.Services.EmailNotifications;
using Syrinex.Direct.DepositGateway.Services.MemoPost;
using Syrinex.Direct.DepositGateway.Services.Utility;

namespace Syrinex.Direct.DepositGateway.Services.Host
{
    /// <summary>
    /// The Deposit Gateway's Windows services: the email notifications and memo posting.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new EmailNotificationService(), new MemoPostService() });
        }
    }

    public class EmailNotificationService : ServiceBase
    {
        private NotificationController _controller;

        public EmailNotificationService()
        {
            ServiceName = "DirectEmailNotificationService";
        }

        protected override void OnStart(string[] args)
        {
            // The first entry sets up the log's listeners before the providers' timers write from their threads.
            Diagnostics.Trace(TraceSourceType.Notifications, "Starting the email notification service.");
            // A new controller is made on each start and must be initialized before notifications
            // start.
            _controller = new NotificationController();
            _controller.Initialize();
            _controller.StartNotifications();
        }

        protected override void OnStop()
        {
            // Relies on OnStart having created the controller; the field is null before that.
            _controller.StopNotifications();
        }
    }

    public class MemoPostService : ServiceBase
    {
        private MempPostServiceCore _core;

        public MemoPostService()
        {
            ServiceName = "DirectMemoPostService";
            // Sets the event log source under which the service base writes its entries.
            EventLog.Source = "Direct MemoPost Service";
        }

        protected override void OnStart(string[] args)
        {
            Diagnostics.Trace(TraceSourceType.MemoPost, "Starting the memo post service.");
            // Built anew on each start; OnStop relies on it being set here.
            _core = new MempPostServiceCore();
            _core.Start();
        }

        protected override void OnStop()
        {
            _core.Stop();
        }
    }
}
