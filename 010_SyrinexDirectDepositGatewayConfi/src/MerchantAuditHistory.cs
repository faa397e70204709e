using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// This class holds properties for a merchant history audit.
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
[DebuggerDisplay("MerchantAuditHistoryId={MerchantAuditHistoryId} AuditTypeId={AuditTypeId} AuditTypeName={AuditTypeName} MerchantId={MerchantId} MerchantDisplayName={MerchantDisplayName} AuditReason={AuditReason} AuditUser={AuditUser} AuditDate={AuditDate} ")]
public class MerchantAuditHistory : ConfigurationObjectBase
{
    /// <summary>
    /// The ids, reason and user start as empty values, while the date, display name and type name
    /// start as null.
    /// </summary>
    private Guid _merchantAuditHistoryId = Guid.Empty;
    private Int32 _auditTypeId = 0;
    private Guid _merchantId = Guid.Empty;
    private String _auditReason = String.Empty;
    private String _auditUser = String.Empty;
    private DateTime? _auditDate = null;
    private String _merchantDisplayName = null;
    private String _auditTypeName = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="MerchantAuditHistory"/> class.
    /// </summary>
    public MerchantAuditHistory()
    : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MerchantAuditHistory"/> class.
    /// </summary>
    /// <param name="state">Property for State</param>
    internal MerchantAuditHistory(ObjectState state)
        : base(state)
    {
    }

    /// <summary>
    /// Gets or sets the MerchantAuditHistory id.
    /// </summary>
    /// <value>The MerchantAuditHistory id.</value>
    public Guid MerchantAuditHistoryId
    {
        get => _merchantAuditHistoryId;
        set => _merchantAuditHistoryId = value;
    }

    /// <summary>
    /// Gets or sets the AuditTypeID.
    /// </summary>
    public Int32 AuditTypeId
    {
        get => _auditTypeId;
        set => _auditTypeId = value;
    }

    /// <summary>
    /// Gets or sets the Merchant id.
    /// </summary>
    public Guid MerchantId
    {
        get => _merchantId;    
        set => _merchantId = value;    
    }

    /// <summary>
    /// Gets or sets the AuditReason.
    /// </summary>
    public String AuditReason
    {
        get => _auditReason;    
        set => _auditReason = value;    
    }

    /// <summary>
    /// Gets or sets the AuditUser.
    /// </summary>
    public string AuditUser
    {
        get => _auditUser;    
        set => _auditUser = value;    
    }

    /// <summary>
    /// Gets or sets the AuditDate.
    /// </summary>
    public DateTime? AuditDate  
    {
        get => _auditDate;    
        set => _auditDate = value;    
    }

    /// <summary>
    /// Gets or sets the MerchantDisplayName.
    /// </summary>
    public string MerchantDisplayName  
    {
        get => _merchantDisplayName;   
        set => _merchantDisplayName = value;   
    }

    /// <summary>
    /// Gets or sets the AuditTypeName.
    /// </summary>
    public string AuditTypeName
    {
        get => _auditTypeName;
        set => _auditTypeName = value;
    }
}
