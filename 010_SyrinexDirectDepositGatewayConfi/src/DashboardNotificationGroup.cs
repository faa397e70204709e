/*
 * Pairs a notification group's identity and description with a
 * DashboardNotificationGroupProperties payload carrying a name, recipients, mail priority and
 * alert group. The public constructor creates a default payload, and
 * SetDBNotificationGroupPropertiesFromXML swaps in one read from XML.
 */
using System;
using Syrinex.Direct.Utility;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Represents the dashboard notification group.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class DashboardNotificationGroup : ConfigurationObjectBase
    {
        #region " Data Members "

        private DashboardNotificationGroupProperties properties;
        private Guid notifyGroupID = Guid.Empty;
        private string description = string.Empty;
        
        #endregion

        #region " Constructors "

        public DashboardNotificationGroup()
        {
            // sets default state when initializing;
            this.properties = new DashboardNotificationGroupProperties();
        }

        /// <summary>
        /// Passes the state to ConfigurationObjectBase but creates no payload, so
        /// NotificationGroupProperties is null until it is assigned or loaded.
        /// </summary>
        internal DashboardNotificationGroup(ObjectState state) : base(state)
        {
        }

        #endregion

        #region " Properties "

        public Guid NotificationGroupID
        {
            get { return notifyGroupID; }
            set { notifyGroupID = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public DashboardNotificationGroupProperties NotificationGroupProperties
        {
            get { return this.properties; }
            set { this.properties = value; }
        }
        #endregion

        #region Public Methods

        public void SetDBNotificationGroupPropertiesFromXML(String xml)
        {
            // Deserialisation replaces the payload rather than merging into it. Errors are not
            // caught here, so malformed XML reaches the caller as an exception.
            properties = XmlFactory.FromXmlString<DashboardNotificationGroupProperties>(xml);
        }
        #endregion

    }
}
