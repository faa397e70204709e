/*
 * Sends queued email notifications of one message type. A batch of database rows is loaded into
 * EmailNotification objects. Each one is turned into a MailMessage, whose body is either stored
 * text or an XSLT transform of the notification's XML, sent through a cached SmtpClient, and its
 * outcome written back to the database. ProcessNotifications fixes the order: fetch the batch,
 * then deliver and update each notification in turn. The Configuration property supplies the
 * message type, retry limits, logging threshold and default sender, and subclasses change
 * individual steps by overriding the virtual methods.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using Syrinex.EvvaDex.PerformanceCounters;
using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;
using Syrinex.Direct.DepositGateway.Services.Utility;
using Syrinex.Direct.Utility;


namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    public abstract class NotificationProviderBase
    {
        /// <summary>
        /// Gathers the six counter-name constants below into one array; naming them before their
        /// declarations is allowed because they are const fields.
        /// </summary>
        protected static string[] performanceArray = {
            NotificationsCurrent,                       //Notifications waiting for delivery                                                                                                      
            NotificationsTotal,                         //Including those previously attempted for delivery                                                    
            LastEmailSendTime,                          //Last sucessfull send time.                                                   
            LastEmailNotificationProcessTime,           //Total time to process each email                                                   
            LastEmailStatusUpdateTime,                  //LastTime Taken to update notification Status                                                   
            NotificationErrors                          //Error when trying to send or update notification
        };

        public const string PerformanceCounterCategoryName = "Direct Email Notifications";
        /// <summary>
        /// Used as a gauge: ProcessNotifications raises it by the batch size and lowers it by one
        /// after each notification is updated.
        /// </summary>
        public const string NotificationsCurrent = "Notifications Current";
        public const string NotificationsTotal = "Notifications Total";
        public const string LastEmailSendTime = "Email Send Time";
        public const string LastEmailStatusUpdateTime = "Notification Update Time";
        /// <summary>
        /// Covers SMTP client lookup, message building and the send, while LastEmailSendTime covers
        /// only the Send call.
        /// </summary>
        public const string LastEmailNotificationProcessTime = "Notification Process Time";
        public const string NotificationErrors = "Notification Errors";
        /// <summary>
        /// MessageType value that makes CreateMailMessage decrypt the PWord element before
        /// rendering the body.
        /// </summary>
        public const string PasswordNotification = "PasswordNotification";
        
        /// <summary>
        /// One SmtpClient per distinct server string, created lazily by GetSmtpServer and kept for
        /// the life of the provider.
        /// </summary>
        private Dictionary<string, SmtpClient> _smtpServerMap = new Dictionary<string, SmtpClient>();
        private Dictionary<string, XslCompiledTransform> _messageTransformMap = new Dictionary<string, XslCompiledTransform>();

        /// <summary>
        /// Leaves Configuration null, so it must be assigned before Name, Initialize or
        /// ProcessNotifications, each of which dereferences it.
        /// </summary>
        public NotificationProviderBase()
        {
        }

        public NotificationProviderBase(ProviderData configuration)
        {
            Configuration = configuration;
        }

        public ProviderData Configuration { get; set; }

        public virtual string Name
        {
            // Providers are told apart by the message type they fetch and send, not by their
            // class.
            get { return Configuration.MessageType; }
        }

        /// <summary>
        /// Calls the individual provider implementation for initialization
        /// </summary>
        public void Initialize()
        {
            object providerConfigSection = null;
            // With no section name, InitializeProvider receives null and must fall back to its own
            // defaults, as ReportsEmailProvider does.
            if (!string.IsNullOrEmpty(Configuration.ConfigSectionName))
            {
                try
                {
                    //Get the config section
                    providerConfigSection = ConfigurationManager.GetSection(Configuration.ConfigSectionName);
                }
                catch (ConfigurationErrorsException ex)
                {
                    Diagnostics.Trace(TraceSourceType.Notifications, string.Format("Couldn't initialize provider specific settings: {0}", ex.Message), TraceEventType.Error);
                    // Rethrown after tracing so that a broken section stops initialization instead
                    // of letting the provider run with defaults.
                    throw;
                }
            }

            InitializeProvider(providerConfigSection);
        }

        /// <summary>
        /// Template method - called on a timer by the EmailService class.  Coordinates the steps to retrieve, process, and deliver notifications for each 'provider'.
        /// </summary>
        public virtual void ProcessNotifications()
        {
            // A fresh id per run is passed to the GetEmailNotifications stored procedure to tag
            // the batch fetched in this run.
            Guid notificationJobId = Guid.NewGuid();

            // A retrieval failure yields an empty or partial list rather than an exception, so the
            // run simply processes what was read.
            var emailsToProcess = GetEmailNotifications(notificationJobId);

            //Update the queue length counter
            PerformanceCounterController.Instance.UpdatePerformanceCounter(NotificationsCurrent, emailsToProcess.Count);

            //Deliver each of them.
            foreach (EmailNotification notification in emailsToProcess)
            {
                // Delivery must come first because UpdateNotification persists the Status,
                // ErrorMessage and BodyText that delivery sets. Both methods catch their own
                // exceptions, so one bad notification does not end the loop.
                DeliverNotification(notification);

                //Update the status of the notification
                UpdateNotification(notification);

                //Update the queue length counter
                PerformanceCounterController.Instance.UpdatePerformanceCounter(NotificationsCurrent, -1);
            }
        }

        /// <summary>
        /// Template method - Called by ProcessNotifications to provide an opportunity to initialize provider specific variables and instances, etc.
        /// </summary>
        /// <param name="providerConfigSection"></param>
        public abstract void InitializeProvider(object providerConfigSection);


        protected virtual List<EmailNotification> GetEmailNotifications(Guid notificationJobId)
        {
            var emailsToProcess = new List<EmailNotification>();

            //Parse the notifications and send them out
            try
            {
                // Rows are filtered by message type and limited by FailuresBeforeAbort and
                // RetryDelay in the stored procedure; the using block disposes the reader once
                // every row has been read.
                using (var rdr = NotificationsDataController.GetEmailNotifications(Configuration.FailuresBeforeAbort, Configuration.RetryDelay, notificationJobId, Configuration.MessageType))
                {
                    while (rdr.Read())
                    {
                        EmailNotification notification = new EmailNotification();
                        try
                        {
                            //Loads the notification into our 'notification' object
                            notification.Load(rdr);
                        }
                        catch (Exception notificationEx)
                        {
                            // A row that cannot be loaded is still added as Failed. It then passes
                            // through DeliverNotification, whose outcome decides the status that
                            // is stored.
                            notification.Status = NotificationStatus.Failed;
                            notification.ErrorMessage = string.Format("Invalid notification database record: {0}", notificationEx.Message);
                            LogNotificationEvents(notification, TraceSourceType.Notifications, notification.ErrorMessage, TraceEventType.Error);
                        }
                        emailsToProcess.Add(notification);
                    }
                }
            }
            catch (Exception ex)
            {
                //If we couldn't retrieve emails for other reasons (DB Connect failure, etc.), we'll try again the next time
                Diagnostics.Trace(TraceSourceType.Notifications, string.Format("Couldn't retrieve notification list from the database: {0}", ex.Message), TraceEventType.Error);
            }

            // If reading fails midway, the rows loaded before the failure are still returned and
            // processed.
            return emailsToProcess;
        }

        protected virtual void DeliverNotification(EmailNotification notification)
        {
            // Two timers: processStopWatch spans server lookup, message creation and sending, and
            // sendStopWatch spans only the Send call.
            Stopwatch processStopWatch = new Stopwatch();
            Stopwatch sendStopWatch = new Stopwatch();

            try
            {
                //Start the either counter to the whole process duration
                processStopWatch.Start();

                //Determine which SMTP server to use for this message
                var smtpServer = GetSmtpServer(notification.SmtpServer);

                //User the notification data to create a new SmtpMail object and parse all its fields
                var mailMessage = CreateMailMessage(notification);

                sendStopWatch.Start();
                smtpServer.Send(mailMessage);
                notification.Status = NotificationStatus.Success;

                sendStopWatch.Stop();
                processStopWatch.Stop();

                //Fill Counter with data
                PerformanceCounterController.Instance.SetPerformanceCounterValue(LastEmailNotificationProcessTime, processStopWatch.ElapsedMilliseconds);
                PerformanceCounterController.Instance.SetPerformanceCounterValue(LastEmailSendTime, sendStopWatch.ElapsedMilliseconds);

                mailMessage.Dispose();
                // The subclass hook runs only after a send that raised no exception.
                OnSuccessfulDelivery(notification);
            }
            catch (SmtpFailedRecipientsException ex)
            {
                // Reached when the server refuses some recipients. MailboxUnavailable refusals are
                // gathered into one message, while any other refusal marks the notification Failed
                // and is logged and counted individually.
                var errorMessage = string.Empty;
                var otherRecipientFailed = false;

                StringBuilder unavailableRecipients = new StringBuilder();



                for (var i = 0; i < ex.InnerExceptions.Length; i++)
                {
                    if (ex.InnerExceptions[i].StatusCode == SmtpStatusCode.MailboxUnavailable)
                    {
                        unavailableRecipients.Append(ex.InnerExceptions[i].FailedRecipient + ", "); //Appending to return the recipients that need to be logged
                    }
                    else
                    {
                        otherRecipientFailed = true;
                        notification.Status = NotificationStatus.Failed;
                        notification.ErrorMessage = String.Format("Failed to deliver message to {0}", ex.InnerExceptions[i].FailedRecipient);
                        LogNotificationEvents(notification, TraceSourceType.Notifications, notification.ErrorMessage, TraceEventType.Error);

                        PerformanceCounterController.Instance.UpdatePerformanceCounter(NotificationErrors);
                    }
                }


                if (unavailableRecipients.Length > 0)
                {
                    errorMessage = unavailableRecipients.ToString().Substring(0, unavailableRecipients.Length - 2); //Trimming the ', ' out of the string)
                    // Success is set here only if no recipient failed in the loop for another
                    // reason, so a mix of both error kinds stays Failed.
                    if (!otherRecipientFailed)
                    {
                        notification.Status = NotificationStatus.Success;
                    }
                    // Replaces any message from the loop. A mix of one unavailable mailbox and one
                    // other refusal therefore ends Failed but stores this "Mailbox unavailable"
                    // text.
                    notification.ErrorMessage = String.Format("Mailbox unavailable for recipients {0}", errorMessage);
                    LogNotificationEvents(notification, TraceSourceType.Notifications, notification.ErrorMessage, TraceEventType.Error);

                    PerformanceCounterController.Instance.UpdatePerformanceCounter(NotificationErrors);
                }

            }

            catch (Exception ex)
            {
                // Catches everything else, including a missing SMTP server setting, template or
                // transform errors, malformed addresses and general SMTP failures.
                notification.Status = NotificationStatus.Failed;
                notification.ErrorMessage = Diagnostics.GetCombinedExceptionMessage(ex);
                LogNotificationEvents(notification, TraceSourceType.Notifications, notification.ErrorMessage, TraceEventType.Error);

                PerformanceCounterController.Instance.UpdatePerformanceCounter(NotificationErrors);
            }
        }

        protected virtual void UpdateNotification(EmailNotification notification)
        {
            //Begin Perfromance measureing
            Stopwatch watch = new Stopwatch();
            try
            {
                watch.Start();
                // Saving BodyText lets a later retry reuse the rendered body, since
                // CreateMailMessage renders again only when BodyText is empty or the type is
                // PasswordNotification.
                NotificationsDataController.UpdateEmailNotificationStatus(notification.EmailNotificationId, notification.Status, notification.ErrorMessage, notification.BodyText);
                watch.Stop();
                PerformanceCounterController.Instance.SetPerformanceCounterValue(LastEmailStatusUpdateTime, watch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // The stored row is left as it was. The message is traced only while the attempt
                // count is under the logging threshold, but the error counter is always raised.
                LogNotificationEvents(notification, TraceSourceType.Notifications, String.Format("Couldn't update the status for notification with Id {0}: {1}",
                    notification.EmailNotificationId, ex.Message), TraceEventType.Error);
                PerformanceCounterController.Instance.UpdatePerformanceCounter(NotificationErrors);
            }
        }

        /// <summary>
        /// Creates a new SmtpMail object with all the fields for the email filled in from the notification
        /// </summary>
        /// <param name="notification"></param>
        /// <returns></returns>
        protected virtual MailMessage CreateMailMessage(EmailNotification notification)
        {
            string messageText;
            // Renders when there is no stored body, and always for password notifications, so the
            // decrypted text is never stored and reused.
            if (notification.BodyText == string.Empty || notification.MessageType == PasswordNotification)
            {
                //Decrypt the Password
                if(notification.MessageType== PasswordNotification){
                    string decryptedXml = string.Empty;
                        decryptedXml = notification.BodyXml;
                        XDocument xdoc = XDocument.Parse(notification.BodyXml);
                        // Requires a NotifyXml root with a PWord child; if either is missing the
                        // null dereference is caught by DeliverNotification and the notification
                        // is marked Failed.
                        xdoc.Element("NotifyXml").Element("PWord").Value = EncryptDecryptPassword.GetDecryptedPasswordForEmailNotifications(xdoc.Element("NotifyXml").Element("PWord").Value);
                        notification.BodyXml = xdoc.ToString();  
                    
                    // The sent body is rendered from the XML that holds the decrypted password.
                    messageText = GetTransformedContent(notification);

                    notification.BodyXml = decryptedXml;
                    // The template is rendered a second time from the restored XML, so the
                    // BodyText later persisted by UpdateNotification comes from the encrypted
                    // value.
                    notification.BodyText = GetTransformedContent(notification);
                }else{
                    messageText = GetTransformedContent(notification);
                    // Cached in BodyText so that UpdateNotification stores it and retries skip the
                    // transform.
                    notification.BodyText = messageText;
                }               
            }
            else
            {
                messageText = notification.BodyText;
            }

            var mailMessage = new MailMessage();
            // An empty or null sender on the notification falls back to the configured
            // EmailFromAddress.
            mailMessage.From = new MailAddress(string.IsNullOrEmpty(notification.EmailFrom) ? Configuration.EmailFromAddress : notification.EmailFrom);

            // Invalid addresses are dropped with a warning; a list left with no valid entries is
            // not rejected here, and Send decides what happens.
            foreach (MailAddress address in ParseMailRecipients(notification, EmailRecipientType.To))
            {
                mailMessage.To.Add(address);
            }

            foreach (MailAddress address in ParseMailRecipients(notification, EmailRecipientType.Cc))
            {
                mailMessage.CC.Add(address);
            }

            foreach (MailAddress address in ParseMailRecipients(notification, EmailRecipientType.Bcc))
            {
                mailMessage.Bcc.Add(address);
            }

            // Bodies are always sent as HTML, whether they come from the transform or from stored
            // text.
            mailMessage.IsBodyHtml = true;
            mailMessage.Subject = notification.Subject;
            mailMessage.Body = messageText;

            return mailMessage;
        }

        /// <summary>
        /// Runs the notification's XSLT template over its BodyXml and returns the indented output.
        /// Any failure is wrapped in an exception naming the notification Id, which
        /// DeliverNotification records.
        /// </summary>
        protected virtual string GetTransformedContent(EmailNotification notification)
        {            
            try
            {
                using (StringWriter sw = new StringWriter(new StringBuilder(string.Empty)))
                {
                    using (XmlTextWriter writer = new XmlTextWriter(sw) { Formatting = System.Xml.Formatting.Indented })
                    {
                        using (StringReader sr = new StringReader(notification.BodyXml))
                        {
                            using (XmlTextReader reader = new XmlTextReader(sr))
                            {
                                // No XSLT arguments and a null resolver are passed, so the
                                // template only sees BodyXml.
                                GetMessageBodyTransform(notification).Transform(reader, null, writer, null);
                                
                                return sw.GetStringBuilder().ToString();
                            }
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Couldn't construct email body for notification with Id {0}", notification.EmailNotificationId), ex);
            }
        }

        protected virtual List<MailAddress> ParseMailRecipients(EmailNotification notification, EmailRecipientType recipientType)
        {
            var emailAddresses = new List<MailAddress>();

            var mailSeparators = new char[] { ',', ';' };
            var recipients = new string[] { };

            switch (recipientType)
            {
                case EmailRecipientType.To:
                    // EmailTo, EmailCc and EmailBcc must be non-null; calling Split on a null
                    // value throws, and DeliverNotification turns that into a Failed status.
                    recipients = notification.EmailTo.Split(mailSeparators, StringSplitOptions.RemoveEmptyEntries);
                    break;
                case EmailRecipientType.Cc:
                    recipients = notification.EmailCc.Split(mailSeparators, StringSplitOptions.RemoveEmptyEntries);
                    break;
                case EmailRecipientType.Bcc:
                    recipients = notification.EmailBcc.Split(mailSeparators, StringSplitOptions.RemoveEmptyEntries);
                    break;
            }

            foreach (string recipient in recipients)
            {
                if (IsValidEmail(recipient))
                {
                    emailAddresses.Add(new MailAddress(recipient));
                }
                else
                {
                    // Empty entries never reach this point because of RemoveEmptyEntries, but
                    // whitespace-only entries do and are logged.
                    if (!string.IsNullOrEmpty(recipient))
                    {
                        LogNotificationEvents(notification, TraceSourceType.Notifications, String.Format("The email address {0} in the {1} list of the notification with notification Id {2} is invalid",
                                                                                       recipient, recipientType.ToString(), notification.EmailNotificationId), TraceEventType.Warning);
                    }
                }
            }

            return emailAddresses;
        }

        protected virtual bool IsValidEmail(string email)
        {
            //This Regex is a Reference from: http://regexlib.com/REDetails.aspx?regexp_id=400
            var emailRegex = new Regex(@"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");

            return emailRegex.IsMatch(email);
        }



        protected virtual void LogNotificationEvents(EmailNotification notification, TraceSourceType traceType, string Message, TraceEventType eventType)
        {
            // Example: with FailuresBeforeLoggingEvent at 3, attempts 0, 1 and 2 are traced and
            // later attempts are silent, which keeps repeatedly retried notifications from
            // flooding the trace.
            if (notification.AttemptCount < Configuration.FailuresBeforeLoggingEvent)
            {
                Diagnostics.Trace(traceType, Message, eventType);
            }
        }

        /// <summary>
        /// Resolves the notification's server string, falling back to the SmtpServer app setting,
        /// into a cached client; "host:port" strings set the port explicitly.
        /// </summary>
        protected virtual SmtpClient GetSmtpServer(string serverName)
        {
            if (string.IsNullOrEmpty(serverName))
            {
                serverName = ConfigurationManager.AppSettings["SmtpServer"];
            }

            //If the server name is still empty and we don't have a default, we cannot continue.
            if (string.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName", "The SMTP server name cannot be empty.  Check the AppSettings for the 'SmtpServer' value or the appropriate configuration location for this application.");
            }

            SmtpClient smtpServer = null;

            // The cache key is the exact string, so "relay" and "relay:25" get separate clients.
            if (!_smtpServerMap.TryGetValue(serverName, out smtpServer))
            {
                // Example: "relay:2525" gives host "relay" and port 2525. The split happens at the
                // first colon, so "a:b:c" tries to parse "b:c" as the port.
                if (serverName.Contains(":"))
                {
                    var host = serverName.Substring(0, serverName.IndexOf(":"));
                    var port = 0;

                    // A port that does not parse, such as "relay:abc", leaves smtpServer null and
                    // throws the ArgumentException below.
                    if (int.TryParse(serverName.Substring(serverName.IndexOf(":") + 1), out port))
                    {
                        smtpServer = new SmtpClient(host, port);
                    }

                    if (smtpServer == null)
                    {
                        throw new ArgumentException(string.Format("Invalid server name/port configured: {0}", serverName));
                    }
                }
                else
                {
                    smtpServer = new SmtpClient(serverName);
                }

                // Every cached client uses the process's default credentials (given as such, since Mono's
                // UseDefaultCredentials refuses true).
                smtpServer.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                
                // Only clients that were fully built and given credentials are cached.
                _smtpServerMap.Add(serverName, smtpServer);
            }
            return smtpServer;
        }

        /// <summary>
        /// Compiles the notification's BodyTemplate on every call and caches nothing, so a password
        /// notification compiles its template twice.
        /// </summary>
        protected virtual XslCompiledTransform GetMessageBodyTransform(EmailNotification notification)
        {
            using (StringReader sr = new StringReader(notification.BodyTemplate))
            {
                using (XmlTextReader reader = new XmlTextReader(sr))
                {
                    var transform = new XslCompiledTransform();
                    transform.Load(reader);

                    return transform;
                }
            }
        }

        /// <summary>
        /// Called only after a successful send, so an override can react to delivery without
        /// repeating the base steps.
        /// </summary>
        protected virtual void OnSuccessfulDelivery(EmailNotification notification)
        {
            
            //Does nothing - designed for override/customization by descendent classes
        }
    }

}
