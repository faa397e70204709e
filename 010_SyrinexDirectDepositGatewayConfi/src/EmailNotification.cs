/*
 * Carries one e-mail notification tied to a deposit: ids, sender and recipients, subject, SMTP
 * server, template, the XML to send, an error message, a status text, an attempt count and a
 * last-modified time. One constructor fills thirteen of these at once and the rest are set through
 * properties. Clone returns a field-for-field copy.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class EmailNotification : ICloneable
    {
        #region " Data Members "

        /// <summary>
        /// Fields keep their type defaults until set: the Guids are Guid.Empty, the strings null,
        /// the attempt count 0 and the date DateTime.MinValue.
        /// </summary>
        private Guid _depositID;
        private Guid _notifyEmailId;
        /// <summary>
        /// The transmission date is kept as text and never parsed here, so its format is whatever
        /// the caller supplies.
        /// </summary>
        private string _transmissionDate;
        private string _notifyFrom;
        private string _emailTo;
        private string _emailCc;
        private string _emailBcc;
        /// <summary>
        /// Holds the notification's XML content as a raw string; nothing here validates or parses
        /// it.
        /// </summary>
        private string _notifyXml;
        private string _notifySubject;
        private string _smtpServer;
        private string _notifyTemplate;
        private string _notificationErrorMessage;
        private string _status;
        /// <summary>
        /// Only the property setter changes the attempt count; nothing else in this class
        /// increments it.
        /// </summary>
        private int _noOfAttempts;
        private DateTime _lastModifiedDate;

        #endregion Data Members

        /// <summary>
        /// XmlSerializer needs a parameterless constructor. This one leaves every field at its
        /// default until the serializer sets the properties.
        /// </summary>
        public EmailNotification()
        {
        }

        /// <summary>
        /// Note the argument order: the notification id comes before the deposit id, the reverse of
        /// the field declarations, and since both are Guids a swap still compiles. The attempt
        /// count and last-modified date are not parameters and stay at 0 and DateTime.MinValue.
        /// </summary>
        public EmailNotification(Guid notifyEmailId, Guid depositID, string transmissionDate, string notifyFrom, string emailTo, string emailCc, string emailBcc, string notifyXml, string notifySubject, string smtpServer, string notifyTemplate, string notificationErrorMessage, string status)
        {
            _notifyEmailId = notifyEmailId;
            _depositID = depositID;
            _transmissionDate = transmissionDate;
            _notifyFrom = notifyFrom;
            _emailTo = emailTo;
            _emailCc = emailCc;
            _emailBcc = emailBcc;
            _notifyXml = notifyXml;
            _notifySubject = notifySubject;
            _smtpServer = smtpServer;
            _notifyTemplate = notifyTemplate;
            _notificationErrorMessage = notificationErrorMessage;
            _status = status;
        }

        #region " Properties "

        public Guid NotifyEmailId
        {
            get { return _notifyEmailId; }
            set { _notifyEmailId = value; }
        }

        public Guid DepositID
        {
            get { return _depositID; }
            set { _depositID = value; }
        }

        public string TransmissionDate
        {
            get { return _transmissionDate; }
            set { _transmissionDate = value; }
        }

        public string NotifyFrom
        {
            get { return _notifyFrom; }
            set { _notifyFrom = value; }
        }

        public string EmailTo
        {
            get { return _emailTo; }
            set { _emailTo = value; }
        }

        public string EmailCc
        {
            get { return _emailCc; }
            set { _emailCc = value; }
        }

        public string EmailBcc
        {
            get { return _emailBcc; }
            set { _emailBcc = value; }
        }

        public string NotifyXml
        {
            get { return _notifyXml; }
            set { _notifyXml = value; }
        }

        public string NotifySubject
        {
            get { return _notifySubject; }
            set { _notifySubject = value; }
        }

        public string SmtpServer
        {
            get { return _smtpServer; }
            set { _smtpServer = value; }
        }

        public string NotifyTemplate
        {
            get { return _notifyTemplate; }
            set { _notifyTemplate = value; }
        }

        public string NotificationErrorMessage
        {
            get { return _notificationErrorMessage; }
            set { _notificationErrorMessage = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public int NoOfAttempts
        {
            get { return _noOfAttempts; }
            set { _noOfAttempts = value; }
        }

        public DateTime LastModifiedDate
        {
            get { return _lastModifiedDate; }
            set { _lastModifiedDate = value; }
        }

        #endregion Properties

        #region " ICloneable "

        /// <summary>
        /// The Guids, the count and the date are value types and are copied outright, so the copy
        /// is fully separate. The attempt count is assigned to its field directly, which has the
        /// same effect as its plain setter.
        /// </summary>
        public object Clone()
        {
            // Strings are immutable, so the string fields are shared with the copy; null fields
            // stay null.
            return new EmailNotification
            {
                NotifyEmailId = _notifyEmailId,
                DepositID = _depositID,
                TransmissionDate = _transmissionDate,
                NotifyFrom = _notifyFrom,
                EmailTo = _emailTo,
                EmailCc = _emailCc,
                EmailBcc = _emailBcc,
                NotifyXml = _notifyXml,
                NotifySubject = _notifySubject,
                SmtpServer = _smtpServer,
                NotifyTemplate = _notifyTemplate,
                NotificationErrorMessage = _notificationErrorMessage,
                Status = _status,
                _noOfAttempts = _noOfAttempts,
                LastModifiedDate = _lastModifiedDate
            };
        }

        #endregion ICloneable
    }
}
