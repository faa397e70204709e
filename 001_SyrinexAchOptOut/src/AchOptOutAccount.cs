/*
 * Carries one opted-out bank account for an entity, filled by AchDataController from result rows
 * and passed to stored procedures, and it can be XML-serialized or copied.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Ach.OptOut
{
    /// <summary>
    /// A bank account that has opted out.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.payments.example/ach/optout")]
    public class AchOptOutAccount : ICloneable
    {
        #region Private Variables
        /// <summary>
        /// Strings start empty rather than null on a new instance.
        /// </summary>
        private string _accountNumber = String.Empty;
        private Guid _entityId = Guid.Empty;
        private string _routingNumber = String.Empty;
        private string _application = String.Empty;
        #endregion

        #region Public Methods
        public string AccountNumber
        {
            get { return _accountNumber; }
            set { _accountNumber = value; }
        }
        public Guid EntityId
        {
            get { return _entityId; }
            set { _entityId = value; }
        }
        public string RoutingNumber
        {
            get { return _routingNumber; }
            set { _routingNumber = value; }
        }
        public string Application
        {
            get { return _application; }
            set { _application = value; }
        }

        /// <summary>
        /// Joins only the non-empty parts: routing 123 and account 456 give "Routing Number 123 and
        /// Account Number 456", and with neither set it returns an empty string.
        /// </summary>
        public override string ToString()
        {
            string ReturnString = String.Empty;
            if (!String.IsNullOrEmpty(_routingNumber))
            {
                ReturnString = "Routing Number " + _routingNumber;
            }
            if (!String.IsNullOrEmpty(_accountNumber))
            {
                if (!String.IsNullOrEmpty(ReturnString))
                {
                    // The joiner is added only when a routing part came first.
                    ReturnString += " and ";
                }
                ReturnString += "Account Number " + _accountNumber;
            }
            return ReturnString;
        }

        /// <summary>
        /// A shallow copy is enough because strings cannot change in place and Guid is a value
        /// type.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
