using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Contains the list of operation types
    /// </summary>
    /// <note>Do not change the explicit valus in this enum, i.e. making sure
    /// none = 0. Our service listener is generating array of actions where the
    /// none should start at 0.</note>
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum OperationType
    {
        /// <summary>
        /// Values must stay explicit and stable from None = 0, because consumers build arrays
        /// indexed from 0.
        /// </summary>
        None = 0,
        Add,
        Modify,
        /// <summary>
        /// Add new operations only after Remove.
        /// </summary>
        Remove
    }
}
