/*
 * Represents one email alert with recipients held as single strings, a subject, a body and a
 * System.Net.Mail priority. It can be filled property by property, from raw values, or by
 * combining a dashboard notification group with a dashboard alert message. The notification group
 * supplies the recipients and priority, and the alert message supplies the subject and body. Clone
 * produces a separate instance with the same values.
 */
using System;
using System.Net.Mail;
using System.Xml.Serialization;


namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable, XmlType(Namespace = "http://schemas.deposit.example/direct/depositgateway/config")]
    public class EmailAlertMessage : ICloneable
    {
        /// <summary>
        /// With the parameterless constructor this stays at MailPriority.Normal, the enum's zero
        /// value.
        /// </summary>
        MailPriority _importance;
        /// <summary>
        /// To, Cc and Bcc are single strings rather than lists as in CustomerContact, so several
        /// addresses must be packed into one string by whoever sets them.
        /// </summary>
        private string _to;
        private string _cc;
        private string _bcc;
        private string _subject;
        private string _message;

        public EmailAlertMessage()
        {
        }

        public EmailAlertMessage(string to, string cc, string bcc, string subject,
            string message, MailPriority importance)
        {
            _importance = importance;
            _to = to;
            _cc = cc;
            _bcc = bcc;
            _subject = subject;
            _message = message;
        }
        
        /// <summary>
        /// Reads NotificationGroupProperties and AlertMessageProperties without null checks, so
        /// both arguments and both of those properties must be non-null, or a
        /// NullReferenceException is thrown.
        /// </summary>
        public EmailAlertMessage(DashboardNotificationGroup notificationGroup, DashboardAlertMessage alertMessage)
        {
            _importance = notificationGroup.NotificationGroupProperties.Importance;
            _to = notificationGroup.NotificationGroupProperties.To;
            _cc = notificationGroup.NotificationGroupProperties.Cc;
            _bcc = notificationGroup.NotificationGroupProperties.Bcc;
            _subject = alertMessage.AlertMessageProperties.Subject;
            _message = alertMessage.AlertMessageProperties.Message;
        }
        
        public MailPriority Importance
        {
            get { return _importance; }
            set { _importance = value; }
        }

        public string To
        {
            get { return _to; }
            set { _to = value; }
        }

        public string Cc
        {
            get { return _cc; }
            set { _cc = value; }
        }

        public string Bcc
        {
            get { return _bcc; }
            set { _bcc = value; }
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// Copies every field into a new instance through the setters. The fields are strings and
        /// an enum, so changing the copy's properties never alters the original.
        /// </summary>
        public object Clone()
        {
            return new EmailAlertMessage
            {
                Importance = _importance, 
                To = _to, 
                Bcc = _bcc,
                Cc = _cc,
                Subject = _subject,
                Message = _message
            };
        }

        #endregion
    }
}
