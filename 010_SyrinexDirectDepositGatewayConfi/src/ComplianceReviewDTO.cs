using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// This class holds properties for a compliance review object.
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
[DebuggerDisplay("MerchantId={MerchantId} MerchantNumber={MerchantNumber} MerchantName={MerchantName} MerchantDisplayName={MerchantDisplayName} AuditStartDate={AuditStartDate} AuditDueDate={AuditDueDate} ")]
public class ComplianceReviewDTO : ConfigurationObjectBase
{
    /// <summary>
    /// MerchantId starts as Guid.Empty, while the number, name and dates start as null until they
    /// are populated.
    /// </summary>
    private Guid _merchantId = Guid.Empty;
    private int? _merchantNumber;
    private string _merchantName;
    private DateTime? _auditStartDate;
    private DateTime? _auditDueDate;
    private string _approvalProfileName;
    private string _auditRequired;
    private string _auditInterval;
    private string _institution;

    /// <summary>
    /// The public parameterless constructor is there for XmlSerializer. The ObjectState constructor
    /// below is internal to this assembly.
    /// </summary>
    public ComplianceReviewDTO(){}

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="state">Property for State</param>
    internal ComplianceReviewDTO(ObjectState state) : base(state) { }

    /// <summary>
    /// Property for Merchant Id
    /// </summary>
    public Guid MerchantId {
        get => _merchantId;
        set => _merchantId = value;
    }

   /// <summary>
   /// Property for Merchant Number
   /// </summary>
    public int? MerchantNumber {
        get => _merchantNumber;
        set => _merchantNumber = value;
    }

    /// <summary>
    /// Property for Merchant Name
    /// </summary>
    public string MerchantName {
        get => _merchantName;
        set => _merchantName = value;
    }

    /// <summary>
    /// Property for AuditStartDate
    /// </summary>
    public DateTime? AuditStartDate {
        get => _auditStartDate;
        set => _auditStartDate = value;
    }

    /// <summary>
    /// Property for AuditDueDate
    /// </summary>
    public DateTime? AuditDueDate {
        get => _auditDueDate;
        set => _auditDueDate = value;
    }

    /// <summary>
    /// Property for ApprovalProfileName
    /// </summary>
    public string ApprovalProfileName {
        get => _approvalProfileName;
        set => _approvalProfileName = value;
    }

    /// <summary>
    /// The audit requirement and interval are kept as plain strings, not as typed values.
    /// </summary>
    public string AuditRequired
    {
        get => _auditRequired;
        set => _auditRequired = value;
    }

    public string AuditInterval
    {
        get => _auditInterval;
        set => _auditInterval = value;
    }

    public string Institution
    {
        get => _institution;
        set => _institution = value;
    }
}
