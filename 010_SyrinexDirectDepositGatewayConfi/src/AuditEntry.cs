using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// This is the base class for all class that wish to participate in auditing.
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
[XmlInclude(typeof(ConfigurationChangeLogEntry))]
[XmlInclude(typeof(ApplicationAuditLogEntry))]
public class AuditEntry
{
    /// <summary>
    /// EventTime stays null unless it is set, because none of the constructors assign it.
    /// </summary>
    private DateTime? _eventTime = null;
    private String _userName = String.Empty;
    private ConfigObjectType _objectType;
    private Guid _objectId = Guid.Empty;
    private String _objectName = String.Empty;
    private OperationType _operationType;
    private ChangeOrigin _changeOrigin;
    /// <summary>
    /// A null Action means the value is derived from OperationType when it is read.
    /// </summary>
    private String _action = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="AuditEntry"/> class.
    /// </summary>
    public AuditEntry()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AuditEntry"/> class.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="objectType">Type of the object.</param>
    /// <param name="objectId">The object id.</param>
    /// <param name="objectName">Name of the object.</param>
    /// <param name="operationType">Type of the operation.</param>
    /// <param name="comment">Any comments.</param>
    public AuditEntry(String userName, ConfigObjectType objectType, Guid objectId, String objectName, OperationType operationType, String comment)
    {
        // The comment argument is not stored here; derived classes keep it themselves.
        // ChangeOrigin keeps its default enum value with this overload.
        _userName = userName;
        _objectType = objectType;
        _objectId = objectId;
        _objectName = objectName;
        _operationType = operationType;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AuditEntry"/> class.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="objectType">Type of the object.</param>
    /// <param name="objectId">The object id.</param>
    /// <param name="objectName">Name of the object.</param>
    /// <param name="operationType">Type of the operation.</param>
    /// <param name="comment">Any comments.</param>
    /// <param name="changeOrigin">The origin of the change.</param>
    public AuditEntry(String userName, ConfigObjectType objectType, Guid objectId, String objectName, OperationType operationType, String comment, ChangeOrigin changeOrigin)
    {
        _userName = userName;
        _objectType = objectType;
        _objectId = objectId;
        _objectName = objectName;
        _operationType = operationType;
        _changeOrigin = changeOrigin;
    }

    /// <summary>
    /// Gets or sets the event time of this audit entry.
    /// </summary>
    /// <value>The time of the event.</value>
    public DateTime? EventTime
    {
        get { return _eventTime; }
        set { _eventTime = value; }
    }

    /// <summary>
    /// Gets or sets the name of the user.
    /// </summary>
    /// <value>The name of the user.</value>
    public String UserName
    {
        get { return _userName; }
        set { _userName = value; }
    }

    /// <summary>
    /// Gets or sets the type of the object.
    /// </summary>
    /// <value>The type of the object.</value>
    public ConfigObjectType ObjectType
    {
        get { return _objectType; }
        set { _objectType = value; }
    }

    /// <summary>
    /// Gets or sets the object id.
    /// </summary>
    /// <value>The object id.</value>
    public Guid ObjectId
    {
        get { return _objectId; }
        set { _objectId = value; }
    }

    /// <summary>
    /// Gets or sets the institution id.
    /// </summary>
    /// <value>The institution id.</value>
    public Guid InstitutionId { get; set; }

    /// <summary>
    /// Gets or sets the name of the object.
    /// </summary>
    /// <value>The name of the object.</value>
    public String ObjectName
    {
        get { return _objectName; }
        set { _objectName = value; }
    }

    /// <summary>
    /// Gets or sets the type of the operation.
    /// </summary>
    /// <value>The type of the operation.</value>
    public OperationType OperationType
    {
        get { return _operationType; }
        set { _operationType = value; }
    }

    /// <summary>
    /// Gets or sets the origin of the change.
    /// </summary>
    /// <value>The origin of the change.</value>
    public ChangeOrigin ChangeOrigin
    {
        get { return _changeOrigin; }
        set { _changeOrigin = value; }
    }

    /// <summary>
    /// Gets or sets the action of the configuration change. This is for reporting only. Use OperationType for storage and searching.
    /// </summary>
    /// <value>The action.</value>
    public String Action
    {
        // When no Action has been set, the OperationType name is returned, so the getter never
        // gives null, even though null was stored.
        get { return _action ?? OperationType.ToString(); }
        set { _action = value; }
    }
}
