using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// This class holds properties for a compliance review response.
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class ComplianceReviewResponse
{
    /// <summary>
    /// The list is not initialized, so it is null until it is assigned or deserialized.
    /// </summary>
    public List<ComplianceReviewDTO> ComplianceReviewDTOs { get; set; }
}
