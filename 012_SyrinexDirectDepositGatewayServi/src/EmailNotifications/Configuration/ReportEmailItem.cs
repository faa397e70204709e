namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration
{
    #region Namespaces
    using System.Collections.Generic;
    using System.Linq;
    using System.Security;
    using System.Text;
    #endregion Namespaces

    /// <summary>
    /// Per-status deposit counts and total for one summary email, written as a Status element by
    /// ReportEmailItem.ToMessageBodyXml.
    /// </summary>
    public class ReportEmailDepositInfo
    {
        #region Public Property(ies)

        /// <summary>
        /// Gets or sets the Status
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the deposit count
        /// </summary>
        public int DepositCount { get; set; }

        /// <summary>
        /// Gets or sets the item count
        /// </summary>
        public int ItemCount { get; set; }

        /// <summary>
        /// Gets or sets the deposit total
        /// </summary>
        public ulong DepositTotal { get; set; }

        #endregion Public Property(ies)
    }

    /// <summary>
    /// Provides a report summary email item object
    /// </summary>
    public class ReportEmailItem
    {
        #region Public Property(ies)

        /// <summary>
        /// Gets or sets the email from
        /// </summary>
        public string EmailFrom { get; set; }

        /// <summary>
        /// Gets or sets the email to
        /// </summary>
        public string EmailTo { get; set; }

        /// <summary>
        /// Gets or sets the message subject
        /// </summary>
        public string MessageSubject { get; set; }

        /// <summary>
        /// Gets or sets the message body template
        /// </summary>
        public string MessageBodyTemplate { get; set; }

        /// <summary>
        /// Gets or sets the smtp server
        /// </summary>
        public string SmtpServer { get; set; }

        /// <summary>
        /// Gets or sets the user name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the merchant name
        /// </summary>
        public string MerchantName { get; set; }

        /// <summary>
        /// Gets or sets the merchant display name for the email
        /// </summary>
        public string MerchantDisplayName { get; set; }

        /// <summary>
        /// Gets or sets daily emails (or monthly)
        /// </summary>
        public bool DailyEmail { get; set; }

        /// <summary>
        /// Gets or sets the info for all the deposits
        /// </summary>
        public List<ReportEmailDepositInfo> DepositInformation { get; set; }

        #endregion Public Property(ies)

        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        public ReportEmailItem()
        {
            // Starts empty so ToMessageBodyXml can loop without a null check; with no entries no
            // Status elements are written.
            DepositInformation = new List<ReportEmailDepositInfo>();
        }

        #endregion Constructor(s)

        #region Method(s)

        /// <summary>
        /// Converts the ReportsEmailItem class into a Xml string
        /// </summary>
        /// <returns>Xml string</returns>
        public string ToMessageBodyXml()
        {
            // Builds the NotifyXml document that the message body template is applied to; text
            // property values are XML-escaped before they are appended.
            StringBuilder messageBodyXml = new StringBuilder();
            messageBodyXml.Append("<NotifyXml>");
            messageBodyXml.Append("<MerchantDisplayName>");
            messageBodyXml.Append(SecurityElement.Escape(MerchantDisplayName));
            messageBodyXml.Append("</MerchantDisplayName>");
            messageBodyXml.Append("<UserName>");
            messageBodyXml.Append(SecurityElement.Escape(UserName));
            messageBodyXml.Append("</UserName>");
            messageBodyXml.Append("<SendDaily>");
            // Written with bool.ToString, so the text is "True" or "False".
            messageBodyXml.Append(DailyEmail);
            messageBodyXml.Append("</SendDaily>");

            foreach (ReportEmailDepositInfo depInfo in DepositInformation)
            {
                // One self-closing Status element per entry, with the counts and total as
                // attributes.
                messageBodyXml.Append("<Status status=\"");
                messageBodyXml.Append(SecurityElement.Escape(depInfo.Status));
                messageBodyXml.Append("\" depositCount=\"");
                messageBodyXml.Append(depInfo.DepositCount);
                messageBodyXml.Append("\" itemCount=\"");
                messageBodyXml.Append(depInfo.ItemCount);
                messageBodyXml.Append("\" depositTotal=\"");
                messageBodyXml.Append(depInfo.DepositTotal);
                messageBodyXml.Append("\" />");
            }

            messageBodyXml.Append("</NotifyXml>");

            return messageBodyXml.ToString();
        }

        #endregion Method(s)
    }
}
