using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Contains the list of actions the CSR clients can log to the audit trail
    /// </summary>
    /// <note>Do not change the explicit valus in this enum, i.e. making sure
    /// none = 0. Our service listener is generating array of actions where the
    /// none should start at 0.</note>
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum ActionInvoked
    {
        /// <summary>
        /// Consumers index arrays by these values starting at None = 0, so keep every value
        /// explicit and unchanged.
        /// </summary>
        None = 0,
        Institution = 1, 
        Merchant = 2,
        Branch = 3,
        Dashboard = 4,
        /// <summary>
        /// Add new actions only at the end with the next number; inserting one would shift the
        /// array positions.
        /// </summary>
        Users = 5
    }
}
