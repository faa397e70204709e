/*
 * Builds password-reset emails. InitializeProvider keeps the reset settings and sets performance
 * counter collection. CreateMailMessage uses the notification's stored body text, or, when that is
 * empty, renders the notification's XML with the configured XSL and writes the result back onto
 * the notification. The message is HTML, is addressed through ParseMailRecipients and takes its
 * subject from the settings.
 */
using System;
using System.Net.Mail;
using System.Xml;
using System.Xml.Xsl;
using System.Text;
using System.IO;
using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;

using Syrinex.EvvaDex.PerformanceCounters;


namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    internal class PasswordResetNotificationProvider : NotificationProviderBase
    {
        private PasswordResetNotificationSettingsData _providerSpecificSettings = null;

        public PasswordResetNotificationProvider() 
        { 
        }

        public PasswordResetNotificationProvider(ProviderData configuration)
            : base(configuration)
        {
        }
        
        public override void InitializeProvider(object providerConfigSection)
        {
            // Other section types fail here with InvalidCastException; CreateMailMessage and
            // GetTransformedContent dereference these settings, so both need this to have run
            // first.
            _providerSpecificSettings = (PasswordResetNotificationSettingsData)providerConfigSection;

            PerformanceCounterController.Instance.PerformanceCollectionEnabled = PerformanceCounterController.Instance.InitializeCounters(performanceArray, PerformanceCounterCategoryName); 
        }
        
        protected override MailMessage CreateMailMessage(EmailNotification notification)
        {
            string messageBodyText = null;
            // Only an exact empty string triggers rendering; Load yields string.Empty when the
            // column is null.
            if (notification.BodyText == string.Empty)
            {
                messageBodyText = GetTransformedContent(notification);
                // Storing the rendered body on the notification lets later use of this object skip
                // the transform.
                notification.BodyText = messageBodyText;
            }
            else
            {
                messageBodyText = notification.BodyText;
            }

            MailMessage message = new MailMessage();
            // The notification's own sender takes precedence; null or empty falls back to the
            // configured default address.
            message.From = new MailAddress(string.IsNullOrEmpty(notification.EmailFrom) ? Configuration.EmailFromAddress : notification.EmailFrom);

            foreach (MailAddress toAddress in ParseMailRecipients(notification, EmailRecipientType.To))
            {
                message.To.Add(toAddress);
            }

            foreach (MailAddress ccAddress in ParseMailRecipients(notification, EmailRecipientType.Cc))
            {
                message.CC.Add(ccAddress);
            }
            
            foreach (MailAddress bccAddress in ParseMailRecipients(notification, EmailRecipientType.Bcc))
            {
                message.Bcc.Add(bccAddress);
            }

            message.IsBodyHtml = true;
            // The subject comes from the settings, not from the notification's own Subject.
            message.Subject = _providerSpecificSettings.MessageSubject;
            message.Body = messageBodyText;

            return message;
        }

        protected override string GetTransformedContent(EmailNotification notification)
        {
            try
            {
                // Missing XSL becomes an exception that the catch below wraps with the
                // notification id.
                if (string.IsNullOrEmpty(_providerSpecificSettings.MessageBodyXsl))
                {
                    throw new ApplicationException("PasswordResetNotificationSettingsData has not been configured.");
                }

                // Load XSL transform
                XslCompiledTransform xslTransform = new XslCompiledTransform();
                using (StringReader sr = new StringReader(_providerSpecificSettings.MessageBodyXsl))
                {
                    using (XmlTextReader xtr = new XmlTextReader(sr))
                    {
                        // The stylesheet is parsed and compiled again on every call.
                        xslTransform.Load(xtr);
                        
                        // Execute transform
                        using (StringWriter sw = new StringWriter(new StringBuilder()))
                        {
                            using (XmlTextWriter xtw = new XmlTextWriter(sw) { Formatting = Formatting.Indented })
                            {
                                using (StringReader sri = new StringReader(notification.BodyXml))
                                {
                                    // A null resolver keeps parsing of the notification XML from
                                    // loading external resources.
                                    using (XmlTextReader xtri = new XmlTextReader(sri) { XmlResolver = null })
                                    {
                                        xslTransform.Transform(xtri, null, xtw, null);
                                        // The output is read back from the StringWriter's builder
                                        // while all the readers and writers are still open.
                                        return sw.GetStringBuilder().ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including XSL or XML parse errors, surfaces as one Exception that
                // names the notification id and carries the cause as its inner exception.
                throw new Exception(string.Format("Couldn't construct email body for notification with Id {0}", notification.EmailNotificationId), ex);
            }
        }
    }
}
