using System;
using System.Collections.Generic;
using System.Xml.Serialization;

// ReSharper disable PossibleInvalidOperationException
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// This object is used when the web server controls transmit audit entries to the SAS service.
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class AuditTransmission
{
    /// <summary>
    /// The transmission.
    /// </summary>
    [XmlArrayItem(typeof(ApplicationAuditLogEntry))]
    [XmlArrayItem(typeof(ConfigurationChangeLogEntry))]
    public List<AuditEntry> Transmission { get; set; }
}
