/*
 * How a field's default value is presented: editable, read-only or hidden; AllowEdit is 0.
 */
using System;

using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum DefaultValueConstraints
    {
        AllowEdit,
        ReadOnly,
        Hidden
    }
}
