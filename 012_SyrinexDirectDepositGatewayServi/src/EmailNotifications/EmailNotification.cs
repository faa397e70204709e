/*
 * Represents one stored email notification: addressing, body sources, SMTP server, delivery
 * status, attempt count and last error. Load fills it from the current row of a data reader. Text
 * columns go through NotificationsDataController.GetString with a fallback value, while the
 * numeric and date columns are converted directly.
 */
using System;
using System.Data;

namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    public class EmailNotification
    {
        public int EmailNotificationId { get; set; }
        public string MessageType { get; set; }
        public string MessageDetails { get; set; }
        public string EmailFrom { get; set; }
        public string EmailTo { get; set; }
        public string EmailCc { get; set; }
        public string EmailBcc { get; set; }
        public string Subject { get; set; }
        public string BodyText { get; set; }
        public string BodyXml { get; set; }
        public string BodyTemplate { get; set; }
        public string SmtpServer { get; set; }
        public NotificationStatus Status { get; set; }
        public int AttemptCount { get; set; }
        public DateTime LastModified { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Reads only the reader's current row, so the caller must already have advanced the reader
        /// with Read.
        /// </summary>
        public void Load(IDataReader dataReader)
        {
            // Convert.ToInt32 has no fallback, so a DBNull here throws InvalidCastException; the
            // same holds for EmailNotificationId below.
            this.AttemptCount = Convert.ToInt32(dataReader["AttemptCount"]);
            // Some column names differ from their properties: MessageBodyTemplate,
            // MessageBodyText, MessageBodyXml and MessageSubject feed BodyTemplate, BodyText,
            // BodyXml and Subject.
            this.BodyTemplate = NotificationsDataController.GetString("MessageBodyTemplate", string.Empty, dataReader);
            this.BodyText = NotificationsDataController.GetString("MessageBodyText", string.Empty, dataReader);
            this.BodyXml = NotificationsDataController.GetString("MessageBodyXml", string.Empty, dataReader);
            this.EmailBcc = NotificationsDataController.GetString("EmailBcc", string.Empty, dataReader);
            this.EmailCc = NotificationsDataController.GetString("EmailCc", string.Empty, dataReader);
            this.EmailFrom = NotificationsDataController.GetString("EmailFrom", string.Empty, dataReader);
            this.EmailNotificationId = Convert.ToInt32(dataReader["EmailNotificationId"]);
            this.EmailTo = NotificationsDataController.GetString("EmailTo", string.Empty, dataReader);
            this.ErrorMessage = NotificationsDataController.GetString("ErrorMessage", string.Empty, dataReader);
            // The date arrives as text, and its empty fallback would make Convert.ToDateTime throw
            // FormatException, so this column needs a parseable value.
            this.LastModified = Convert.ToDateTime(NotificationsDataController.GetString("LastModified", string.Empty, dataReader));
            this.MessageDetails = NotificationsDataController.GetString("MessageDetails", string.Empty, dataReader);
            this.MessageType = NotificationsDataController.GetString("MessageType", string.Empty, dataReader);
            this.SmtpServer = NotificationsDataController.GetString("SmtpServer", string.Empty, dataReader);
            // Enum.Parse accepts a member name or a numeric string, so a missing status falls back
            // to "0", the enum's zero value.
            this.Status = (NotificationStatus)Enum.Parse(typeof(NotificationStatus), NotificationsDataController.GetString("Status", "0", dataReader));
            this.Subject = NotificationsDataController.GetString("MessageSubject", string.Empty, dataReader);
        }
     }
}
