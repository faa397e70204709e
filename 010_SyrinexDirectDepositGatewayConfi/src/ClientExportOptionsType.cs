/*
 * Export formats a client can choose; CSV is 0, the default for an unset field.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum ClientExportOptionsType
    {
        CSV,
        OFX,
        FlatFile
    }
}
