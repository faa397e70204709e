/*
 * Holds an alert group's name and its list of alert message strings, serialises itself to XML, and
 * clones itself with a list of its own. The name starts empty and the list starts empty, not null.
 */
using System;
using System.Collections.Generic;
using Syrinex.Direct.Utility;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Represents the dashboard alert group properties.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class DashboardAlertGroupProperties : ICloneable
    {
        #region " Data Members "

        private string name;
        private List<string> alertMessages;
       
        #endregion

        #region " Constructors "

        public DashboardAlertGroupProperties()
        {
            this.name = string.Empty;
            this.alertMessages = new List<string>();
        }

        #endregion

        #region " Properties "

        public string AlertGroupName
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The setter stores the given list reference itself, so later changes the caller makes to
        /// that list show through this object; null is accepted.
        /// </summary>
        public List<string> AlertMessages
        {
            get { return alertMessages; }
            set { alertMessages = value; }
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
                // Failures are traced under the "Debug" category and turned into an empty string,
                // so callers should treat an empty result as a failed write.
                System.Diagnostics.Trace.WriteLine(ex.ToString(), "Debug");
                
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
            DashboardAlertGroupProperties dashboardAlertGroup = this.MemberwiseClone() as DashboardAlertGroupProperties;

            // MemberwiseClone alone would share the list. Copying it here means that adding "C" to
            // a clone of ["A","B"] leaves the original with two entries. A null list stays null.
            dashboardAlertGroup.alertMessages = this.alertMessages == null ? null : new List<string>(this.alertMessages);

            return dashboardAlertGroup;
        }

        #endregion

    }
}
