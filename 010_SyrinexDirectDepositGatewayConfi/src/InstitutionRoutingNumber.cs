/*
 * Pairs a bank routing number with a description and an identifier, plus an ObjectState that
 * callers set directly. Its display text joins the number and description with a dash, and Clone
 * copies all four values into a new instance.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.deposit.example/direct/depositgateway/config")]
    public class InstitutionRoutingNumber : ICloneable
    {
        private ObjectState _objectState;
        /// <summary>
        /// Starts as an empty string rather than null because ToString calls Equals on it, and
        /// setting RoutingNumber to null makes ToString throw.
        /// </summary>
        private string _routingNumber = string.Empty;
        private string _description = string.Empty;
        private Guid _institutionRoutingNumberId = Guid.Empty;

        public InstitutionRoutingNumber()
        {
        }

        public InstitutionRoutingNumber(ObjectState objectState)
        {
            _objectState = objectState;
        }

        public Guid InstitutionRoutingNumberId
        {
            get { return _institutionRoutingNumberId; }
            set { _institutionRoutingNumberId = value; }
        }

        public string RoutingNumber
        {
            get { return _routingNumber; }
            set { _routingNumber = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public ObjectState ObjectState
        {
            get { return _objectState; }
            set { _objectState = value; }
        }

        /// <summary>
        /// Always concatenates, with no empty check: routing number "123" and description "Main"
        /// give "123 - Main", while an empty routing number still gives " - Main".
        /// </summary>
        public string RoutingNumWithDescription
        {
            get { return _routingNumber + " - " + _description; }
        }

        /// <summary>
        /// When the routing number is empty it falls back to object.ToString, which returns the
        /// type name, instead of showing a bare dash.
        /// </summary>
        public override string ToString()
        {
            return !_routingNumber.Equals(string.Empty)
                ? (_routingNumber + " - " + _description)
                : (base.ToString());
        }

        #region ICloneable Members

        /// <summary>
        /// Copies through the public properties, giving the new instance the same ObjectState value
        /// as this one.
        /// </summary>
        public object Clone()
        {
            return new InstitutionRoutingNumber
            {
                InstitutionRoutingNumberId = InstitutionRoutingNumberId, 
                RoutingNumber = RoutingNumber, 
                Description = Description, 
                ObjectState = ObjectState
            };
        }

        #endregion
    }
}
