/*
 * Pairs an alert message's identity and description with a DashboardAlertMessageProperties payload
 * holding a name, subject, message and monitor. The payload can be replaced by deserialising XML,
 * and the internal constructor passes an ObjectState to the ConfigurationObjectBase base.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Represents the dashboard alert message.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class DashboardAlertMessage : ConfigurationObjectBase
    {
        #region " Data Members "

        private DashboardAlertMessageProperties properties;
        private Guid alertMessageID = Guid.Empty;
        
        private string description = string.Empty;
        
        #endregion

        #region " Constructors "

        public DashboardAlertMessage()
        {
            // sets default state when initializing;
            this.properties = new DashboardAlertMessageProperties();
        }

        /// <summary>
        /// No properties object is created here, so AlertMessageProperties is null until it is
        /// assigned or loaded through SetDBAlertMessagePropertiesFromXML.
        /// </summary>
        internal DashboardAlertMessage(ObjectState state) : base(state)
        {
        }

        #endregion

        #region " Properties "

        public Guid AlertMessageID
        {
            get { return alertMessageID; }
            set { alertMessageID = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public DashboardAlertMessageProperties AlertMessageProperties
        {
            get { return this.properties; }
            set { this.properties = value; }
        }
        #endregion

        #region Public Methods

        public void SetDBAlertMessagePropertiesFromXML(String xml)
        {
            // The deserialised object replaces the current one entirely. Nothing catches errors
            // here, so a bad XML string surfaces to the caller as an exception.
            properties = Utility.XmlFactory.FromXmlString<DashboardAlertMessageProperties>(xml);
        }
        #endregion

    }
}
