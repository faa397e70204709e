using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// Entry used to create config change log entries.
/// </summary>
[Serializable]
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
public class ConfigurationChangeLogEntry : AuditEntry
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationChangeLogEntry"/> class.
    /// </summary>
    public ConfigurationChangeLogEntry()
    {
        // The parameterless path sets Comment to an empty string, so entries created by
        // deserialization start with an empty comment rather than null.
        Comment = String.Empty;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationChangeLogEntry"/> class.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="objectType">Type of the object.</param>
    /// <param name="objectId">The object id.</param>
    /// <param name="objectName">Name of the object.</param>
    /// <param name="operationType">Type of the operation.</param>
    /// <param name="comment">The comment.</param>
    public ConfigurationChangeLogEntry(String userName, ConfigObjectType objectType, Guid objectId, String objectName, OperationType operationType, String comment)
        : base(userName, objectType, objectId, objectName, operationType, comment)
    {
        // The base constructor ignores the comment, so it has to be stored here or it would be
        // lost.
        Comment = comment;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationChangeLogEntry"/> class.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="objectType">Type of the object.</param>
    /// <param name="objectId">The object id.</param>
    /// <param name="objectName">Name of the object.</param>
    /// <param name="operationType">Type of the operation.</param>
    /// <param name="comment">The comment.</param>
    /// <param name="changeOrigin">The origin of the change.</param>
    public ConfigurationChangeLogEntry(String userName, ConfigObjectType objectType, Guid objectId, String objectName, OperationType operationType, String comment, ChangeOrigin changeOrigin)
        : base(userName, objectType, objectId, objectName, operationType, comment, changeOrigin)
    {
        // As in the overload above, the comment is stored here because the base constructor does
        // not keep it.
        Comment = comment;
    }

    /// <summary>
    /// Gets or sets the comment.
    /// </summary>
    /// <value>The comment.</value>
    public String Comment { get; set; }
}
