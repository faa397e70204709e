/*
 * Correction modes; None is 0, so an unset value means no correction, and the rest follow as 1 to
 * 3.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum CorrectionOption
    {
        None = 0,
        Batch,
        InLine,
        ItemLevel
    }
}
