/*
 * Pairs an alert group's identity and description with a DashboardAlertGroupProperties payload,
 * which can be replaced wholesale by deserialising an XML string. It derives from
 * ConfigurationObjectBase, and the internal constructor passes an ObjectState to that base.
 */
using System;
using Syrinex.Direct.Utility;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Represents the dashboard alert group.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class DashboardAlertGroup : ConfigurationObjectBase
    {
        #region " Data Members "

        private DashboardAlertGroupProperties properties;
        private Guid alertGroupID = Guid.Empty;
        private string description = string.Empty;
        
        #endregion

        #region " Constructors "

        public DashboardAlertGroup()
        {
            // sets default state when initializing;
            this.properties = new DashboardAlertGroupProperties();
        }

        /// <summary>
        /// Unlike the public constructor, this one creates no properties object, so
        /// AlertGroupProperties stays null until it is assigned or loaded from XML.
        /// </summary>
        internal DashboardAlertGroup(ObjectState state) : base(state)
        {
        }

        #endregion

        #region " Properties "

        public Guid AlertGroupID
        {
            get { return alertGroupID; }
            set { alertGroupID = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public DashboardAlertGroupProperties AlertGroupProperties
        {
            get { return this.properties; }
            set { this.properties = value; }
        }
        #endregion

        #region Public Methods

        public void SetDBAlertGroupPropertiesFromXML(String xml)
        {
            // Replaces the whole properties object with the deserialised one, without merging in
            // earlier values. Nothing catches errors here, so any exception from XmlFactory
            // reaches the caller.
            properties = XmlFactory.FromXmlString<DashboardAlertGroupProperties>(xml);
        }
        #endregion

    }
}
