/*
 * Image formats an option can select; Both is its own value 2, not a combination of Bitonal and
 * GrayScale.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum ImageType
    {
        Bitonal,
        GrayScale,
        Both,
        BackBitonal,
        Generated
    }
}
