/*
 * Describes one postal address as a serializable configuration object in the gateway's config XML
 * namespace; the id starts as Guid.Empty and every text field as an empty string, so an unset
 * address holds empty values, not nulls.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// A postal address of an institution, branch, merchant, location or scanner order.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class CustomerAddress : ConfigurationObjectBase
    {
        public CustomerAddress()
        {
        }

        /// <summary>
        /// Internal, so only this assembly can create an address in a chosen ObjectState through
        /// the base class.
        /// </summary>
        internal CustomerAddress(ObjectState state)
            : base(state)
        {
        }

        public Guid CustomerAddressId { get; set; } = Guid.Empty;
        public string Address1 { get; set; } = string.Empty;
        public string Address2 { get; set; } = string.Empty;
        public string Address3 { get; set; } = string.Empty;
        public string City { get; set; } = string.Empty;
        public string State { get; set; } = string.Empty;
        public string Zip { get; set; } = string.Empty;
        public string CountryCode { get; set; } = string.Empty;
    }
}
