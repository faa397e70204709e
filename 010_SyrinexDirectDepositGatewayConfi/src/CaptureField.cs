using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// This class holds properties for a capture field.
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
[DebuggerDisplay("Name={Name} DisplayName={DisplayName} FieldType={FieldType} Length={Length} Visible={Visible} ReadOnly={ReadOnly} Regex={Regex} DepositSchemaName={DepositSchemaName} DisplaySize={DisplaySize}")]
public class CaptureField : XmlExtendable, ICloneable
{
    /// <summary>
    /// Gets or sets the capture field id.
    /// </summary>
    /// <value>The capture field id.</value>
    public Guid CaptureFieldId { get; set; } = Guid.Empty;

    /// <summary>
    /// The key of the field that holds the name of the user who captured the item.
    /// </summary>
    public const string UserName = "UserName";

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the display name.
    /// </summary>
    /// <value>The display name.</value>
    public string DisplayName { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the type of the field.
    /// </summary>
    /// <value>The type of the field.</value>
    public string FieldType { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the length.
    /// </summary>
    /// <value>The length.</value>
    public int Length { get; set; } = 0;

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CaptureField"/> is visible.
    /// </summary>
    /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
    public bool Visible { get; set; } = false;

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CaptureField"/> is readonly.
    /// </summary>
    /// <value><c>true</c> if read only; otherwise, <c>false</c>.</value>
    public bool ReadOnly { get; set; } = false;

    /// <summary>
    /// Gets or sets the regex.
    /// </summary>
    public string Regex { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the name of the deposit schema.
    /// </summary>
    /// <value>The name of the deposit schema.</value>
    public string DepositSchemaName { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the width to display the field in pixels.
    /// </summary>
    /// <value>The display size.</value>
    public int DisplaySize { get; set; } = 0;

    #region ICloneable Members

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns>An object that is a clone of this instance.</returns>
    public object Clone()
    {
        // CaptureFieldId is not copied, so the clone keeps Guid.Empty until an id is assigned.
        // Every other property is copied; strings are shared, which is harmless because they are
        // immutable.
        var result = new CaptureField
        {
            Name = Name,

            DisplayName = DisplayName,

            FieldType = FieldType,

            Length = Length,

            Visible = Visible,

            ReadOnly = ReadOnly,

            Regex = Regex,

            DepositSchemaName = DepositSchemaName,

            DisplaySize = DisplaySize,
        };
        // The result is typed as object to satisfy ICloneable, so callers must cast it back to
        // CaptureField.
        return result;
    }
    #endregion ICloneable Members
}
