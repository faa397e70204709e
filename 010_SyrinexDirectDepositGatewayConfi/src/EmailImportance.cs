/*
 * Email priority levels; Normal is 0, so an unset value reads as Normal.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum EmailImportance
    {
        Normal,
        High,
        Low
    }
}
