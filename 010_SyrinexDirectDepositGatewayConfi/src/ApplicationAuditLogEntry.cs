using System;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// Entry used to create application audit log entries.
/// </summary>
[Serializable]
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
public class ApplicationAuditLogEntry : AuditEntry
{
    /// <summary>
    /// Gets or sets the AuditProperties.
    /// </summary>
    public AuditProperty[] AuditProperties { get; set; }

    /// <summary>
    /// Gets or sets the EntityProperties.
    /// </summary>
    public XmlSerializableDictionary EntityProperties { get; set; }
}
