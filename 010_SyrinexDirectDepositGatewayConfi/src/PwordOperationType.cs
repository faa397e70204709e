/*
 * Kind of password operation: New is 0, Change 1, Reset 2.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum PwordOperationType
    {
        New,
        Change,
        Reset
    }
}
