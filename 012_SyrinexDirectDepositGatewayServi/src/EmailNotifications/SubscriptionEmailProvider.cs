/*
 * Periodically turns report subscriptions into queued email notifications, then attaches the
 * downloaded report files when those emails are built and removes them after delivery.
 * InitializeProvider starts a timer that calls InsertNewEmails. That method asks the data
 * controller for subscriptions, downloads each subscribed report as a PDF into a per-subscription,
 * per-day folder and splits the files into groups under about 3 MB. It then queues one
 * notification per group, with a details XML string listing the priority and file paths. For
 * notifications of the SubscriptionEmail type, CreateMailMessage parses that string to set
 * priority and attach the files, and OnSuccessfulDelivery deletes the files and prunes empty
 * folders. The element names written by GetMessageDetails and read by GetMessageDetailElements
 * must stay in step.
 */
namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    #region Namespaces

    using Syrinex.Direct.DepositGateway.Configuration;
    using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;
    using Syrinex.Direct.DepositGateway.Services.Utility;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Mail;
    using System.Text;
    using System.Threading;
    using System.Xml;

    #endregion Namespaces

    /// <summary>
    /// Following class is responsible for keeping subscription email in the EmailNotifications table
    /// so that Notification Provider will then send this email to the recipients.
    /// </summary>
    public class SubscriptionEmailProvider : NotificationProviderBase
    {
        #region Private Variables

        //time interval in minutes
        private int _intervalInMinutes = 10;

        //timer variable
        private System.Threading.Timer _timer;

        //URL of report
        private string _reportImageURL = string.Empty;

        //path where reports to be download.
        private string _reportDownloadDirectory = string.Empty;

        //web client to download reports
        private WebClient _webClient;
        #endregion Private Variables

        #region Constant(s)

        //max size of the attachments together
        private const long ATTACHMENTS_MAXSIZE = 3145728L; //3 MB

        /// <summary>
        /// Message type compared case-insensitively in CreateMailMessage and OnSuccessfulDelivery.
        /// Only notifications of this type get priority, attachments or file cleanup.
        /// </summary>
        private const string SubscriptionEmail = "SubscriptionEmail";

        /// <summary>
        /// Parameter names that BuildDynamicParameters recognises, ignoring case. Their stored
        /// values are replaced at run time rather than sent as is.
        /// </summary>
        private const string StartDate = "StartDate";
        private const string EndDate = "EndDate";
        private const string ImageUrl = "ImageUrl";
        #endregion Constant(s)

        #region Methods

        /// <summary>
        /// Get the Report Server URL from web config.
        /// </summary>
        /// <returns></returns>
        private string GetReportURL()
        {
            // Both app settings must be present and non-empty. If either is missing, the method
            // returns empty and InsertNewEmails stops before querying subscriptions.
            string reportServerPath = ConfigurationManager.AppSettings["ReportServerPath"];
            string reportsRootDirectory = ConfigurationManager.AppSettings["ReportsRootDirectory"];

            if (string.IsNullOrEmpty(reportServerPath) || string.IsNullOrEmpty(reportsRootDirectory))
            {
                return string.Empty;
            }

            // With server path P and root directory R, this yields P + "Pages/ReportViewer.aspx?"
            // + R. No separator is inserted between P and "Pages", and the caller appends the
            // report name directly after R.
            return string.Format("{0}Pages/ReportViewer.aspx?{1}", reportServerPath, reportsRootDirectory);
        }

        /// <summary>
        /// Read lazily from the ReportsImageUrl app setting. While the setting is missing or empty,
        /// the cache stays empty and each get reads configuration again.
        /// </summary>
        public string ReportImageUrl
        {
            get
            {
                if(string.IsNullOrEmpty(_reportImageURL))
                {
                    _reportImageURL =  ConfigurationManager.AppSettings["ReportsImageUrl"];
                }
                return _reportImageURL;
            }
        }

        /// <summary>
        /// Same lazy caching as ReportImageUrl. This root is used both to build the download
        /// folders and as the starting point for empty-folder cleanup.
        /// </summary>
        public string ReportDownloadDirectory
        {
            get
            {
                if (string.IsNullOrEmpty(_reportDownloadDirectory))
                {
                    _reportDownloadDirectory = ConfigurationManager.AppSettings["ReportDownloadDirectory"];
                }
                return _reportDownloadDirectory;
            }
        }

        /// <summary>
        /// One WebClient is created on first use and reused for every report download made by this
        /// provider instance.
        /// </summary>
        public WebClient SSRSWebClient
        {
            get
            {
                if (_webClient == null)
                {
                    _webClient = new WebClient();
                }
                return _webClient;
            }
        }
        /// <summary>
        /// Initialize Provider with configuration.
        /// </summary>
        /// <param name="providerConfigSection"></param>
        public override void InitializeProvider(object providerConfigSection)
        {
            // Cast the configuration object to the provider's data type.
            SubscriptionEmailConfiguration config = providerConfigSection as SubscriptionEmailConfiguration;

            // A null or wrongly typed section falls back to a new section, so RefreshRate yields
            // its declared default of 10 minutes.
            if (config == null)
            {
                config = new SubscriptionEmailConfiguration();
            }

            // The timer is created only once. A later call to InitializeProvider keeps the same
            // timer and only reschedules it below.
            if (_timer == null)
            {
                _timer = new System.Threading.Timer(new TimerCallback(InsertNewEmails));
            }

            // Stored for InsertNewEmails, which passes it along with the current time when
            // requesting subscriptions.
            _intervalInMinutes = config.RefreshRate;

            // The first tick comes after 60 seconds, then one every RefreshRate minutes. For the
            // default of 10, the period is 10 * 60 * 1000 = 600000 ms.
            _timer.Change(60 * 1000, (config.RefreshRate * 60 * 1000));
        }

        /// <summary>
        /// Create Email Message
        /// </summary>
        /// <param name="notification"></param>
        /// <returns></returns>
        protected override MailMessage CreateMailMessage(EmailNotification notification)
        {
            // The base class builds the message first. Only subscription emails get the extra
            // priority and attachment handling below.
            MailMessage msg = base.CreateMailMessage(notification);

            try
            {
                if (notification.MessageType.Equals(SubscriptionEmail, StringComparison.OrdinalIgnoreCase))
                {
                    MailPriority msgPriority = MailPriority.Normal;
                    // Reads back the Priority and Attachment elements that GetMessageDetails wrote
                    // when the notification was queued.
                    List<string> attachmentPaths = GetMessageDetailElements(notification.MessageDetails, out msgPriority);

                    msg.Priority = msgPriority;

                    foreach (var attachedFile in attachmentPaths)
                    {
                        // Each path is opened from disk as a mail attachment, so the downloaded
                        // file must still exist when the message is built. The files are removed
                        // only in OnSuccessfulDelivery.
                        msg.Attachments.Add(new System.Net.Mail.Attachment(attachedFile));
                    }
                }
            }
            catch (Exception error)
            {
                // Errors are traced and the message is still returned, possibly with normal
                // priority or only part of its attachments.
                Diagnostics.Trace(TraceSourceType.Notifications,
                    string.Format("Error setting priority and adding attachments.\r\n {0}", error.ToString()),
                    System.Diagnostics.TraceEventType.Error);
            }

            return msg;
        }

        /// <summary>
        /// Perform cleanup after successful delivery of email
        /// </summary>
        /// <param name="notification"></param>
        protected override void OnSuccessfulDelivery(EmailNotification notification)
        {
            try
            {
                if (notification.MessageType.Equals(SubscriptionEmail, StringComparison.OrdinalIgnoreCase))
                {
                    MailPriority msgPriority = MailPriority.Normal;
                    // The same details string is parsed again to learn which files belonged to
                    // this email; only the paths matter here.
                    List<string> attachmentPaths = GetMessageDetailElements(notification.MessageDetails, out msgPriority);

                    foreach (var attachedFile in attachmentPaths)
                    {
                        File.Delete(attachedFile);
                    }
                    // After the files are deleted, prunes folders left empty under the download
                    // root, such as the per-day and per-subscription folders.
                    CleanUpDirectories(ReportDownloadDirectory);
                }
            }
            catch (Exception error)
            {
                // Cleanup errors are traced and not rethrown.
                Diagnostics.Trace(TraceSourceType.Notifications,
                                    string.Format("Error setting cleanup post successful delivery.\r\n {0}", error.ToString()),
                                    System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Read subscription and add email notification for Notification Provider
        /// </summary>
        /// <param name="state"></param>
        private void InsertNewEmails(object state)
        {
            // Runs on every timer tick. Without a report URL, nothing is downloaded or queued
            // during this tick.
            string reportServerURL = GetReportURL();
            if (string.IsNullOrEmpty(reportServerURL))
            {
                Diagnostics.Trace(TraceSourceType.Notifications,
                    "Report server URL not provided.", System.Diagnostics.TraceEventType.Error);
                return; //nothing to process
            }

            try
            {
                // One timestamp serves both the subscription query and every computed date
                // parameter in this tick, so all reports of a tick share the same reference
                // moment.
                DateTime currentTime = DateTime.Now;
                List<Subscription> subscriptions = DGConfigAdminDataController.GetSubscriptionsForNotification(currentTime, _intervalInMinutes);
                // A null or empty result means there is nothing to send in this tick.
                if (subscriptions != null && subscriptions.Count > 0)
                {
                    foreach (var subscription in subscriptions)
                    {
                        //download reports for this subscription.
                        //If size of all reports together exceeds 3 MB, split list to email/attachment group
                        List<Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration.Attachment> attachments = new List<Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration.Attachment>();
                        attachments.Clear();
                        // SubscribedReports holds one row per report parameter. Taking distinct
                        // ReportName values gives one download per report, with all of its
                        // parameter rows collected below.
                        foreach (string report in subscription.SubscribedReports.Select(x => x.ReportName).Distinct())
                        {
                            List<SubscribedReports> paramList = subscription.SubscribedReports.Where(x => x.ReportName == report).ToList();
                            // For example, report "Summary" with a single Daily StartDate row
                            // produces reportServerURL + "Summary&StartDate=<one day
                            // earlier>&rs:Format=PDF".
                            string downloadURL = reportServerURL + report + BuildDynamicParameters(paramList, currentTime);
                            // The first parameter row's ReportDisplayName becomes the PDF file
                            // name. The type is written in full because System.Net.Mail, also
                            // imported, declares its own Attachment.
                            Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration.Attachment attachment = DownloadReport(downloadURL, subscription.SubscriptionId, paramList[0].ReportDisplayName);
                            // A failed download returns null and is left out, so the email goes
                            // out with the remaining reports.
                            if (attachment != null)
                            {
                                attachments.Add(attachment);
                            }
                        }

                        // If every download failed, no notification is queued for this
                        // subscription.
                        if (attachments.Count > 0)
                        {
                            // Assigns a GroupId to each attachment so that each group's combined
                            // size stays under ATTACHMENTS_MAXSIZE where the file sizes allow.
                            UpdateAttachmentsGroupId(attachments);
                            var execNotificationGrp = attachments.GroupBy(x => x.GroupId).ToList();
                            // Each group becomes its own queued notification. Groups share
                            // recipients, subject and body, but each carries only its own file
                            // paths in the details XML.
                            foreach (var attGrp in execNotificationGrp)
                            {
                                //Each group will go through email provider and will be included in the email as attachment
                                DGConfigAdminDataController.AddEmailNotification(this.Configuration.MessageType,
                                                                                         subscription.EmailTo,
                                                                                         subscription.EmailSubject,
                                                                                         string.Empty, //MessageBody is generated by actual provider deliver process
                                                                                         this.Configuration.EmailFromAddress,
                                                                                         GetMessageDetails(subscription, attGrp.ToList()),
                                                                                         subscription.EmailCC,
                                                                                         subscription.EmailBCC,
                                                                                         GetMessageBodyXML(),
                                                                                         GetMessageBodyTemplate(),
                                                                                         ConfigurationManager.AppSettings["SmtpServer"]);
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // An exception aborts the rest of this tick, including any remaining
                // subscriptions. The next tick starts over from a fresh query.
                Diagnostics.Trace(TraceSourceType.Notifications,
                    string.Format("Error generating emails to send.\r\n {0}", error.ToString()),
                    System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Build parameter string to be appened to Report URL
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="executionDateTime"></param>
        /// <returns></returns>
        private string BuildDynamicParameters(List<SubscribedReports> parameters, DateTime executionDateTime)
        {
            StringBuilder sb = new StringBuilder();

            foreach (SubscribedReports param in parameters)
            {
                // StartDate and ProcessingDate both get a date computed from the row's range
                // value. EndDate gets the execution time, ImageUrl gets the configured image URL,
                // and any other name keeps its stored value.
                if (param.ParameterName.Equals(StartDate, StringComparison.OrdinalIgnoreCase) || param.ParameterName.Equals("ProcessingDate", StringComparison.OrdinalIgnoreCase))
                {
                    sb.AppendFormat("&{0}={1}", param.ParameterName, GetStartDateValue(param.ParameterValue, executionDateTime));
                }
                else if (param.ParameterName.Equals(EndDate, StringComparison.OrdinalIgnoreCase))
                {
                    // The DateTime is written with its default ToString formatting for the current
                    // culture.
                    sb.AppendFormat("&{0}={1}", param.ParameterName, executionDateTime);
                }
                else if(param.ParameterName.Equals(ImageUrl, StringComparison.OrdinalIgnoreCase))
                {
                    sb.AppendFormat("&{0}={1}", param.ParameterName, ReportImageUrl);
                }
                else
                {
                    sb.AppendFormat("&{0}={1}", param.ParameterName, param.ParameterValue);
                }
            }

            // Always appended last. This SSRS URL access option asks the report server to render
            // the report as PDF.
            sb.Append("&rs:Format=PDF");

            return sb.ToString();
        }

        /// <summary>
        /// Calculate start date based on the parameter value
        /// </summary>
        /// <param name="paramVal"></param>
        /// <param name="executionDateTime"></param>
        /// <returns></returns>
        private DateTime GetStartDateValue(string paramVal, DateTime executionDateTime)
        {
            // Seven days back is the default, used when the value does not parse as a DateRange or
            // parses to a member not listed below.
            DateTime startDate = executionDateTime.AddDays(-7);

            DateRange dtRange;
            // The parse ignores case, so "daily" and "DAILY" both select Daily. For example,
            // "BiWeekly" gives executionDateTime minus 14 days.
            if (Enum.TryParse<DateRange>(paramVal, true, out dtRange))
            {
                switch (dtRange)
                {
                    case DateRange.Daily:
                        startDate = executionDateTime.AddDays(-1);
                        break;
                    case DateRange.Weekly:
                        startDate = executionDateTime.AddDays(-7);
                        break;
                    case DateRange.BiWeekly:
                        startDate = executionDateTime.AddDays(-14);
                        break;
                    case DateRange.Monthly:
                        // AddMonths keeps the time of day and clamps the day to the length of the
                        // target month.
                        startDate = executionDateTime.AddMonths(-1);
                        break;
                }
            }

            return startDate;
        }

        /// <summary>
        /// Download Report from SSRS
        /// </summary>
        /// <param name="downloadURL"></param>
        /// <param name="subscriptionId"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration.Attachment DownloadReport(string downloadURL, Guid subscriptionId, string fileName)
        {
            Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration.Attachment reportAttachment = null;

            try
            {
                // Builds the folder layout root\subscriptionId\yyyyMMdd\ with a trailing
                // backslash, so all reports downloaded for one subscription on the same day share
                // a folder.
                string dirPath = string.Format(@"{0}\{1}\{2}\", new object[] { ReportDownloadDirectory, subscriptionId, DateTime.Now.ToString("yyyyMMdd"), fileName });

                // CreateDirectory also creates missing parent folders and does nothing if the
                // folder already exists.
                Directory.CreateDirectory(dirPath);

                string filePath = string.Format("{0}{1}.pdf", dirPath, fileName);

                // Downloads use the Windows credentials of the running process.
                SSRSWebClient.UseDefaultCredentials = true;

                SSRSWebClient.DownloadFile(downloadURL, filePath);

                // The size is read from the downloaded file on disk; UpdateAttachmentsGroupId
                // groups on it.
                reportAttachment = new Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration.Attachment()
                {
                    Path = filePath,
                    Size = new FileInfo(filePath).Length
                };
            }
            catch (Exception error)
            {
                // Any failure, including folder creation, is traced with the subscription id and
                // URL, and null is returned.
                Diagnostics.Trace(TraceSourceType.Notifications,
                    string.Format("Download of Report failed from following URL for Subscription Id: {0}.\r\n Path: {1}\r\n Exception: {2}", subscriptionId, downloadURL, error.ToString()),
                    System.Diagnostics.TraceEventType.Error);
            }

            return reportAttachment;
        }

        /// <summary>
        /// Post Download creation of reports, attachments size needs to be verified so that attachments can be broken
        /// into another email.
        /// </summary>
        /// <param name="attachments"></param>
        private void UpdateAttachmentsGroupId(List<Configuration.Attachment> attachments)
        {
            // Sorted smallest first, so small reports fill the earliest groups and any file over
            // the limit comes last.
            attachments.Sort((a, b) => a.Size.CompareTo(b.Size));

            int groupId = 1;
            long totalSize = 0;
            foreach (var item in attachments)
            {
                // Example with sizes 1 MB, 1 MB and 2 MB: the running totals 1 MB and 2 MB stay
                // under 3 MB, so both go to group 1. Adding the 2 MB file makes 4 MB, so it starts
                // group 2 with a running total of 2 MB.
                totalSize += item.Size;

                if (totalSize < ATTACHMENTS_MAXSIZE)
                {
                    item.GroupId = groupId;
                    continue;
                }

                groupId++;
                totalSize = 0;

                item.GroupId = groupId;

                // A file at or above the limit sits alone in its group, and groupId is bumped
                // again so the next file opens a fresh group. A first file of 3 MB or more lands
                // in group 2, leaving group 1 empty; GroupBy copes with the gaps.
                if (item.Size >= ATTACHMENTS_MAXSIZE)
                {
                    groupId++;
                }
                else
                {
                    // Otherwise the new group's running total starts with this file's size.
                    totalSize = item.Size;
                }
            }
        }

        /// <summary>
        /// Build Serialized data for actual email notification. This data will help Notification Provider to create email
        /// </summary>
        /// <param name="sub"></param>
        /// <param name="attachments"></param>
        /// <returns></returns>
        private string GetMessageDetails(Subscription sub, List<Configuration.Attachment> attachments)
        {
            // Produces
            // <MessageDetails><SubscriptionId/><Priority/><Attachments><Attachment>path</Attachment>…</Attachments></MessageDetails>.
            // GetMessageDetailElements parses this shape later.
            StringBuilder sb = new StringBuilder();
            sb.Append("<MessageDetails>");
            sb.Append("<SubscriptionId>");
            sb.Append(sub.SubscriptionId);
            sb.Append("</SubscriptionId>");
            sb.Append("<Priority>");
            sb.Append(sub.Priority);
            sb.Append("</Priority>");
            sb.Append("<Attachments>");
            foreach (var attach in attachments)
            {
                sb.Append("<Attachment>");
                // Paths are escaped so characters such as & or < survive; XmlTextReader.ReadString
                // unescapes them when the details are read back.
                sb.Append(System.Security.SecurityElement.Escape(attach.Path));
                sb.Append("</Attachment>");
            }
            sb.Append("</Attachments>");
            sb.Append("</MessageDetails>");
            return sb.ToString();
        }

        /// <summary>
        /// Build message body XSL for email
        /// </summary>
        /// <returns></returns>
        private static string GetMessageBodyTemplate()
        {
            // XSL that renders the NotifyXml/Message text as HTML, followed by a fixed no-reply
            // paragraph. It is paired with GetMessageBodyXML.
            const string template = @"<xsl:stylesheet xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" version=""1.0"">
<xsl:output method=""html"" />
<xsl:template match=""/"">
<html>
<head />
<body>
<p>
<xsl:value-of select=""NotifyXml/Message"" />
</p>
<p>  
This message was generated automatically.  Please do not reply to this message.  
</p>
</body>
</html>
</xsl:template>
</xsl:stylesheet>";

            return template;
        }

        /// <summary>
        /// Build Message Body information for email
        /// </summary>
        /// <returns></returns>
        private static string GetMessageBodyXML()
        {
            // Supplies the NotifyXml/Message node that the template above selects.
            const string bodyMessage = "<NotifyXml><Message>You are receieving this email because your Email is configured to subscribe attached reports.</Message></NotifyXml>";
            return bodyMessage;
        }

        /// <summary>
        /// Read Message Details to get attachemnt paths and importance for email.
        /// This will help Notification Provider to reconstruct email.
        /// </summary>
        /// <param name="msgDetails"></param>
        /// <param name="priority"></param>
        /// <returns></returns>
        private List<string> GetMessageDetailElements(string msgDetails, out MailPriority priority)
        {
            priority = MailPriority.Normal;
            List<string> attachmentPaths = new List<string>();

            using (StringReader sReader = new StringReader(msgDetails))
            using (XmlTextReader xReader = new XmlTextReader(sReader))
            {
                // DTDs are rejected and there is no resolver, so parsing the details string never
                // loads external entities.
                xReader.DtdProcessing = DtdProcessing.Prohibit;
                xReader.XmlResolver = null;
                while (xReader.Read())
                {
                    if (xReader.IsStartElement())
                    {
                        // The Attachments container element falls through to default. Each
                        // Attachment's text is added in document order.
                        switch (xReader.Name)
                        {
                            case "Priority":
                                // If Priority appears more than once, the last one wins.
                                priority = GetMailPriority(xReader.ReadString());
                                break;
                            case "Attachment":
                                attachmentPaths.Add(xReader.ReadString());
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
                        
            return attachmentPaths;
        }

        /// <summary>
        /// Get Mail Priority based on the value provided in Message Details.
        /// </summary>
        /// <param name="priority"></param>
        /// <returns></returns>
        private MailPriority GetMailPriority(string priority)
        {
            MailPriority msgPriority = MailPriority.Normal;

            EmailImportance empImntnc;
            // The parse ignores case. Any value that is not High, Low or Normal leaves the
            // priority at Normal.
            if (Enum.TryParse<EmailImportance>(priority, true, out empImntnc))
            {
                switch (empImntnc)
                {
                    case EmailImportance.High:
                        msgPriority = MailPriority.High;
                        break;
                    case EmailImportance.Low:
                        msgPriority = MailPriority.Low;
                        break;
                    case EmailImportance.Normal:
                        msgPriority = MailPriority.Normal;
                        break;
                }
            }

            return msgPriority;
        }

        /// <summary>
        /// Delete empty directories
        /// </summary>
        /// <param name="startLocation"></param>
        private static void CleanUpDirectories(string startLocation)
        {
            // Recurses into child folders first, so a parent emptied by its children's deletion
            // can be removed in the same pass. startLocation itself is never deleted.
            foreach (var directory in Directory.GetDirectories(startLocation))
            {
                CleanUpDirectories(directory);
                // A folder that still holds files or subfolders is kept. Delete with false only
                // removes an empty directory.
                if (Directory.GetFiles(directory).Length == 0 && Directory.GetDirectories(directory).Length == 0)
                {
                    Directory.Delete(directory, false);
                }
            }
        }
        #endregion Methods
    }
}
