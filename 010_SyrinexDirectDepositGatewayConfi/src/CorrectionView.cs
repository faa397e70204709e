/*
 * View used for corrections; Item is 0 and therefore the default.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum CorrectionView
    {
        Item = 0,
        Batch
    }
}
