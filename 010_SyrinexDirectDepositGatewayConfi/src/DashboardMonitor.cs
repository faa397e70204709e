/*
 * Holds one dashboard monitor's identity, name, subject, message and reserved words as plain
 * properties with no behaviour of their own. It derives from ConfigurationObjectBase; the public
 * constructor leaves the base in its default state, while the internal one passes an ObjectState
 * on.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Represents the dashboard monitor.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class DashboardMonitor : ConfigurationObjectBase
    {
        #region " Data Members "
        
        /// <summary>
        /// The ID starts as Guid.Empty and the four strings as empty text, so an unsaved monitor
        /// reads no nulls. ReservedWords is kept as a single string.
        /// </summary>
        private Guid monitorId = Guid.Empty;
        
        
        private string monitorName = string.Empty;
        private string subject = string.Empty;
        private string message = string.Empty;
        private string reservedWords = string.Empty;
        #endregion

        #region " Constructors "

        public DashboardMonitor()
        {
           
        }

        internal DashboardMonitor(ObjectState state) : base(state)
        {
        }

        #endregion

        #region " Properties "

        public Guid MonitorID
        {
            get { return monitorId; }
            set { monitorId = value; }
        }

        public string MonitorName
        {
            get { return monitorName; }
            set { monitorName = value; }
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

        public string ReservedWords
        {
            get { return reservedWords; }
            set { reservedWords = value; }
        }
        #endregion

    }
}
