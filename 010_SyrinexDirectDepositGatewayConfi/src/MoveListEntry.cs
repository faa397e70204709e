/*
 * Records the outcome of moving one list entry: its old and new names, whether it moved, any error
 * message, and optional details that round-trip through XML. WasMoved starts true and ErrorMessage
 * starts empty, so an entry reads as a success until a caller marks it otherwise.
 */
using System;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// This class holds properties for a move list entry.
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class MoveListEntry
{
    private String _newName = String.Empty;
    private String _errorMessage = String.Empty;
    private Boolean _wasMoved = true;
    private MoveListEntryDetails _details;

    /// <summary>
    /// Merchant Details
    /// </summary>
    public MoveListEntryDetails Details
    {
        get => _details;
        set => _details = value;
    }
    

    public Guid ListEntryId { get; set; }

    public string OldName { get; set; }

    public String NewName
    {
        get => _newName;
        set => _newName = value;
    }

    public Boolean WasMoved
    {
        get => _wasMoved;
        set => _wasMoved = value;
    }

    public String ErrorMessage
    {
        get => _errorMessage;
        set => _errorMessage = value;
    }

    /// <summary>
    /// Both XML helpers handle only the Merchant type and throw a plain Exception for any other. A
    /// reader should pass the same entry type that was used when the details were written.
    /// </summary>
    public static MoveListEntryDetails ReadDetailsFromXml(string xml, ConfigObjectType entryType)
    {
        if (entryType == ConfigObjectType.Merchant)
        {
            return XmlFactory.FromXmlString<MoveListEntryDetails>(xml);
        }
        throw new Exception("Unsupported Entry type");
    }
    public string WriteDetailsToXml(ConfigObjectType entryType)
    {
        if (entryType == ConfigObjectType.Merchant)
        {
            return XmlFactory.ToXmlString<MoveListEntryDetails>(Details);
        }
        throw new Exception("Unsupported Entry type");
    }


}
