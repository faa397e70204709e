/*
 * Holds a notification group's name, its To, Cc and Bcc recipient strings, a System.Net.Mail
 * priority and an alert group name, and can copy itself or write itself to XML. Every string
 * starts empty and the priority starts at Normal.
 */
using System;
using Syrinex.Direct.Utility;
using System.Xml.Serialization;
using System.Net.Mail;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Represents the dashboard notification group
    /// properties.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class DashboardNotificationGroupProperties : ICloneable
    {
        #region " Data Members "

        private string name;
        /// <summary>
        /// Recipients are stored as single strings. Nothing here splits or checks addresses, so the
        /// text is kept exactly as set.
        /// </summary>
        private string to;
        private string cc;
        private string bcc;
        /// <summary>
        /// MailPriority is the same enum that MailMessage.Priority takes. Here it defaults to
        /// Normal, not Low or High.
        /// </summary>
        private MailPriority importance;
        private string alertGroup;

        
        #endregion

        #region " Constructors "

        public DashboardNotificationGroupProperties()
        {
            this.name = string.Empty;
            this.to = string.Empty;
            this.cc = string.Empty;
            this.bcc = string.Empty;
            this.importance = MailPriority.Normal;
            this.alertGroup = string.Empty;
        }

        #endregion

        #region " Properties "

        public string NotificationGroupName
        {
            get { return name; }
            set { name = value; }
        }

        public string To
        {
            get { return to; }
            set { to = value; }
        }

        public string Cc
        {
            get { return cc; }
            set { cc = value; }
        }

        public string Bcc
        {
            get { return bcc; }
            set { bcc = value; }
        }

        public MailPriority Importance
        {
            get { return importance; }
            set { importance = value; }
        }

        public string AlertGroup
        {
            get { return alertGroup; }
            set { alertGroup = value; }
        }

        #endregion

        #region " Public Methods "
        /// <summary>
        /// Serialize Configurations to XML
        /// </summary>
        public string WriteConfigToXML()
        {
            try
            {
                return XmlFactory.ToXmlString(this);
            }
            catch (Exception ex)
            {
                // The exception is traced and an empty string is returned, so to callers a failed
                // write looks like empty output.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return string.Empty;
            }
        }
        #endregion

        #region " ICloneable Members "

        /// <summary>
        /// Creates a new object that is a clone of the current instance
        /// </summary>
        /// <returns>New instance that has same properties as the current one</returns>
        public object Clone()
        {
             // A shallow copy is enough here: five fields are immutable strings and the sixth is
             // an enum value, so the two copies share no state that either could change.
             return this.MemberwiseClone() as DashboardNotificationGroupProperties;
        }

        #endregion

    }
}
