using System;
using System.Collections.Generic;
using Syrinex.Direct.Utility;
using System.Xml.Serialization;


namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// ClientExportTemplate
/// Client export template
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class ClientExportTemplate : ICloneable, IComparable
{
    private Guid _id = Guid.Empty;

    /// <summary>
    /// Property for Id
    /// </summary>
    public Guid Id
    {
        get => _id;
        set => _id = value;
    }

    private String _name = string.Empty;

    /// <summary>
    /// Property for Name
    /// </summary>
    public string Name
    {
        get => _name;
        set => _name = value;
    }

    private Guid _entityId = Guid.Empty;

    /// <summary>
    /// Property for EntityId
    /// </summary>
    public Guid EntityId
    {
        get => _entityId;
        set => _entityId = value;
    }

    /// <summary>
    /// The list starts out empty rather than null, so AddExportField and CloneExportFields work on
    /// a template built with the parameterless constructor.
    /// </summary>
    private List<ClientExportField> _fields = new List<ClientExportField>();

    /// <summary>
    /// Property for Fields
    /// </summary>
    public List<ClientExportField> Fields
    {
        get => _fields;
        set => _fields = value;
    }

    private ClientExportOptionsType _exportOptionsType;

    /// <summary>
    /// Property for ClientExportOptionsType
    /// </summary>
    public ClientExportOptionsType ExportOptionsType
    {
        get => _exportOptionsType;
        set => _exportOptionsType = value;
    }

    private ClientExportOptions _exportOptions;

    /// <summary>
    /// Property for ClientExportOptions
    /// </summary>
    public ClientExportOptions ExportOptions
    {
        get => _exportOptions;
        set => _exportOptions = value;
    }

    private ObjectState _state;

    /// <summary>
    /// Property for State
    /// </summary>
    public ObjectState State
    {
        get => _state;
        set => _state = value;
    }

    /// <summary>
    /// Constructor. Sets the export options based on type parameter.
    /// </summary>
    /// <param name="type"></param>
    public ClientExportTemplate(ClientExportOptionsType type)
    {
        // The type is stored before the options are built, so ExportOptionsType and the concrete
        // options class agree from the start. A value outside the three cases leaves ExportOptions
        // null.
        _exportOptionsType = type;
        switch (type)
        {
            case ClientExportOptionsType.CSV:
                ExportOptions = new ClientExportOptionsCSV();
                break;
            case ClientExportOptionsType.OFX:
                ExportOptions = new ClientExportOptionsOFX();
                break;
            case ClientExportOptionsType.FlatFile:
                ExportOptions = new ClientExportOptionsFlatFile();
                break;
        }
    }

    /// <summary>
    /// Parameterless constructor.
    /// </summary>
    public ClientExportTemplate()
    {
    }

    /// <summary>
    /// Function for reading serialized _fields
    /// </summary>
    /// <param name="exportFieldString">Serialized string representing a collection of ClientExportField objects</param>
    internal void ReadExportFields(string exportFieldString)
    {
        // The whole field list is replaced by the deserialized one, and any fields added earlier
        // are discarded.
        _fields = XmlFactory.FromXmlString<List<ClientExportField>>(exportFieldString);
    }

    /// <summary>
    /// Function for writing serialized _fields
    /// </summary>
    /// <returns>Serialized string representing a collection of ClientExportField objects</returns>
    internal string WriteExportFields()
    {
        return XmlFactory.ToXmlString(_fields);
    }

    /// <summary>
    /// Function for reading serialized _exportOptions. Derived classes are represented in 
    /// the serialized string by using an XmlInclude attribute.
    /// </summary>
    /// <param name="optionsString">Serialized string representing options specific to the file export being represented</param>
    /// <param name="type">Enum value indicating the type of file export</param>
    internal void ReadExportOptions(string optionsString, ClientExportOptionsType type)
    {
        // The type passed in chooses the concrete class to deserialize. It must match the XML, or
        // the reader fails or yields the wrong options class. A type with no matching case leaves
        // the current options unchanged.
        switch (type)
        {
            case ClientExportOptionsType.CSV:
                _exportOptions = XmlFactory.FromXmlString<ClientExportOptionsCSV>(optionsString);
                break;
            case ClientExportOptionsType.OFX:
                _exportOptions = XmlFactory.FromXmlString<ClientExportOptionsOFX>(optionsString);
                break;
            case ClientExportOptionsType.FlatFile:
                _exportOptions = XmlFactory.FromXmlString<ClientExportOptionsFlatFile>(optionsString);
                break;
        }
    }

    /// <summary>
    /// Function for writing serialized _exportOptions. Derived classes are represented in 
    /// the serialized string by using an XmlInclude attribute.
    /// </summary>
    /// <returns>Serialized string representing options specific to the file export being represented</returns>
    internal string WriteExportOptions()
    {
        // Serialization goes through the base class reference. The XmlInclude attributes on
        // ClientExportOptions let the derived type be recorded in the output.
        return XmlFactory.ToXmlString(_exportOptions);
    }

    /// <summary>
    /// Helper function to add new field to _fields collection
    /// </summary>
    /// <param name="field">ClientExportField being added</param>
    public void AddExportField(ClientExportField field)
    {
        // DisplayOrder is set to the current count before the field is added, so fields get 0, 1,
        // 2 in the order they were added. Any order the caller set beforehand is overwritten.
        field.DisplayOrder = Fields.Count;
        Fields.Add(field);
    }


    /// <summary>
    /// Creates a copy of this ClientExportTemplate instance.
    /// </summary>
    /// <returns>A copy of this ClientExportTemplate instance.</returns>
    public object Clone()
    {
        // The clone gets a new Id and an empty Name, so it is treated as a separate template that
        // needs naming. EntityId and State are carried over from the original.
        var clone = new ClientExportTemplate
        {
            Id = Guid.NewGuid(),
            Name = string.Empty,
            State = State,
            EntityId = EntityId,
            ExportOptionsType = ExportOptionsType,
            Fields = CloneExportFields()
        };

        // create the clone ExportOptions based on the ExportOptionsType
        if (clone.ExportOptionsType == ClientExportOptionsType.CSV)
        {
            // Each branch clones through the derived options class, so the copy keeps the concrete
            // type. The as-cast yields null if the existing options are of a different type than
            // ExportOptionsType says.
            clone.ExportOptions = ExportOptions.Clone() as ClientExportOptionsCSV;
        }
        else if (clone.ExportOptionsType == ClientExportOptionsType.OFX)
        {
            clone.ExportOptions = ExportOptions.Clone() as ClientExportOptionsOFX;
        }
        else if (clone.ExportOptionsType == ClientExportOptionsType.FlatFile)
        {
            clone.ExportOptions = ExportOptions.Clone() as ClientExportOptionsFlatFile;
        }
        return clone;
    }

    /// <summary>
    /// Creates a new list of ClientExportFields by cloning the values of my fields.
    /// </summary>
    /// <returns>A new List of ClientExportFields</returns>
    public List<ClientExportField> CloneExportFields()
    {
        var clone = new List<ClientExportField>();
        foreach (ClientExportField clientExportField in _fields)
        {
            var field = new ClientExportField
            {
                Name = clientExportField.Name,
                Category = clientExportField.Category,
                Type = clientExportField.Type,
                DataType = clientExportField.DataType,
                DisplayOrder = clientExportField.DisplayOrder,
                DisplayName = clientExportField.DisplayName,
                Length = clientExportField.Length,
                JustificationType = clientExportField.JustificationType,
                JustificationCharacter = clientExportField.JustificationCharacter
            };
            clone.Add(field);
        }
        return clone;
    }

    /// <summary>
    /// Compares the other object to this instance.
    /// </summary>
    /// <param name="obj">The obj.</param>
    /// <returns></returns>
    public int CompareTo(Object obj)
    {
        if (obj is ClientExportTemplate other)
        {
            // Ordering is by Name, using culture-sensitive string comparison. A null argument, or
            // an object of any other type, throws ArgumentException.
            return _name.CompareTo(other.Name);
        }
        throw new ArgumentException(@"Object is not a ClientExportTemplate.");
    }
}
