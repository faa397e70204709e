using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// ClientExportField
/// Class for holding file export client field properties
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class ClientExportField
{
    /// <summary>
    /// Each string field starts as an empty string rather than null, so a new instance serializes
    /// with empty elements and callers can read the values without a null check.
    /// </summary>
    private String _name = string.Empty;

    /// <summary>
    /// Property for Name
    /// </summary>
    public string Name
    {
        get => _name;
        set => _name = value;
    }

    private String _displayName = string.Empty;

    /// <summary>
    /// Property for DisplayName
    /// </summary>
    public string DisplayName
    {
        get => _displayName;
        set => _displayName = value;
    }

    private String _category = string.Empty;

    /// <summary>
    /// Property for Category.  Possible values: Standard,Custom
    /// </summary>
    public string Category
    {
        get => _category;
        set => _category = value;
    }

    private String _type = string.Empty;

    /// <summary>
    /// Property for Type.  Possible values: Item,Check,Deposit,Batch,Client,TranData,Location,Merchant.
    /// </summary>
    public string Type
    {
        get => _type;
        set => _type = value;
    }

    private String _dataType = string.Empty;

    /// <summary>
    /// Property for the Data Type.  Possible Values are: string,number,date and time.
    /// </summary>
    public string DataType
    {
        get => _dataType;
        set => _dataType = value;
    }

    private int _displayOrder;

    /// <summary>
    /// Property for Display Order
    /// </summary>
    public int DisplayOrder
    {
        get => _displayOrder;
        set => _displayOrder = value;
    }

    private int _length;

    /// <summary>
    /// Property for Length
    /// </summary>
    public int Length
    {
        get => _length;
        set => _length = value;
    }

    /// <summary>
    /// Only the Int32 Justification property below is written to XML; this enum wrapper is ignored
    /// by the serializer and shares the same backing field.
    /// </summary>
    private JustificationType _justification;

    /// <summary>
    /// Property for JustificationType. Not serialized; see Justification.
    /// </summary>
    [XmlIgnore]
    public JustificationType JustificationType
    {
        get => _justification;

        set => _justification = value;
    }

    /// <summary>
    /// Property for Justification. Used for XML serialization/deserialization.
    /// </summary>
    public Int32 Justification
    {
        get => (int)_justification;
        // The value goes through Enum.Parse on its decimal text, so any integer is accepted, even
        // one with no named JustificationType member; the enum then simply holds that number.
        set => _justification = (JustificationType)Enum.Parse(typeof(JustificationType), value.ToString());
    }

    /// <summary>
    /// The padding character defaults to a space, so a field that has justification but no
    /// character set is padded with blanks.
    /// </summary>
    private Char _justificationCharacter = ' ';

    /// <summary>
    /// Property for Justification Character
    /// </summary>
    public char JustificationCharacter
    {
        get => _justificationCharacter;
        set => _justificationCharacter = value;
    }
}
