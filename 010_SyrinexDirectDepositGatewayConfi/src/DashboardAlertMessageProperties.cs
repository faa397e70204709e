/*
 * Holds the name, subject, message text and monitor of one dashboard alert message, all strings
 * that start empty. Clone gives a shallow copy, and WriteConfigToXML turns the object into an XML
 * string, returning empty text on failure.
 */
using System;
using Syrinex.Direct.Utility;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Represents the dashboard alert message properties.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class DashboardAlertMessageProperties : ICloneable
    {
        #region " Data Members "

        private string name;
        private string subject;
        private string message;
        private string monitor;

        
        #endregion

        #region " Constructors "

        /// <summary>
        /// Each field is set to an empty string, so a new instance never reads null unless a caller
        /// assigns null through a setter.
        /// </summary>
        public DashboardAlertMessageProperties()
        {
            this.name = string.Empty;
            this.monitor = string.Empty;
            this.subject = string.Empty;
            this.message = string.Empty;
        }

        #endregion

        #region " Properties "

        public string AlertMessageName
        {
            get { return name; }
            set { name = value; }
        }

        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public string Monitor
        {
            get { return monitor; }
            set { monitor = value; }
        }

        #endregion

        #region " ICloneable Members "

        /// <summary>
        /// Creates a new object that is a clone of the current instance
        /// </summary>
        /// <returns>New instance that has same properties as the current one</returns>
        public object Clone()
        {
            // A memberwise copy is enough because every field is an immutable string. Changing a
            // property on the copy rebinds the copy's own field and leaves the original alone.
            return this.MemberwiseClone() as DashboardAlertMessageProperties;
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
                // The exception text goes to the trace listeners with no category, and the empty
                // return is the only sign to the caller that serialisation failed.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                
                return string.Empty;
            }
        }
        #endregion
    }
}
