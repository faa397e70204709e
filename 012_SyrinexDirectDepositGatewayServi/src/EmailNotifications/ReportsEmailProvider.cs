/*
 * Queues deposit report emails on a timer. Each tick reads the report recipients for the window
 * since the previous run, adds each user's deposit figures from MerchantCapture, and inserts one
 * email notification per item under this provider's MessageType. The inherited
 * GetEmailNotifications then fetches these rows by the same MessageType and sends them.
 */
using System;
using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;
using Syrinex.Direct.DepositGateway.Services.Utility;
using Syrinex.Direct.DepositGateway.Configuration;
using System.Diagnostics;
using System.Threading;

namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    public class ReportsEmailProvider : NotificationProviderBase
    {
        private int _intervalInMinutes = 10;
        private System.Threading.Timer _timer;
        private DateTime _lastRunTime;
        public ReportsEmailProvider()
            : base()
        {
        }

        public override void InitializeProvider(object providerConfigSection)
        {
            ReportsEmailConfiguration config = providerConfigSection as ReportsEmailConfiguration;
            if (config == null)
            {
                config = new ReportsEmailConfiguration();
            }
            // The timer is created once, so later calls only reschedule it. The first window
            // starts at initialization time.
            if (_timer == null)
            {
                _lastRunTime = DateTime.Now;
                _timer = new Timer(InsertNewEmails);
            }
            this._intervalInMinutes = config.RefreshRate;
            // The first tick comes after 60000 ms and then repeats every RefreshRate minutes; for
            // example, 10 gives a period of 600000 ms.
            _timer.Change(60000, config.RefreshRate * 60 * 1000);
        }

        private void InsertNewEmails(object state)
        {
            try
            {
                // Uses the span from the end of the previous completed run up to now, so each tick
                // covers the time since the previous tick.
                var windowEnd = DateTime.Now;
                var emailData = NotificationsDataController.GetDepositGatewayReportEmailDetails(_lastRunTime, windowEnd);
                if (emailData != null )
                {
                    NotificationsDataController.UpdateWithMerchantCaptureDepositInfo(emailData);
                    foreach (var item in emailData)
                    {
                        DGConfigAdminDataController.AddEmailNotification(
                            Configuration.MessageType, //string messageType,
                            item.EmailTo, //string emailTo,
                            item.MessageSubject, //string subject,
                            "", //string emailCc,
                            item.EmailFrom, //string emailFrom,
                            "", //string emailReplyTo,
                            "", //string emailBcc,
                            "", //string correlationId,
                            item.ToMessageBodyXml(), //string bodyXml,
                            item.MessageBodyTemplate, //string bodyTemplate,
                            item.SmtpServer);//string smtpServer
                    }
                }
                // Reached only when nothing threw. GetDepositGatewayReportEmailDetails returns
                // null on its own errors, so the window still advances in that case.
                _lastRunTime = windowEnd;
            }
            catch(Exception ex)
            {
                Diagnostics.Trace(TraceSourceType.Notifications, string.Format("Error generating emails to send.\r\n {0}", ex.Message), TraceEventType.Error);
            }
        }
    }
}
