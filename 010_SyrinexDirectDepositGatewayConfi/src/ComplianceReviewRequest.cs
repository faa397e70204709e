using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// This class holds properties for a compliance review request.
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class ComplianceReviewRequest
{
    /// <summary>
    /// Every member is an auto-property with no defaults, so the strings stay null unless they are
    /// set or present in the XML.
    /// </summary>
    public Guid InstituteId { get; set; }
    public string ApprovalProfileId { get; set; }
    public string AuditDue { get; set; }
    public string AuditDueTimeFrame { get; set; }
    public string AuditRequired { get; set; }
}
