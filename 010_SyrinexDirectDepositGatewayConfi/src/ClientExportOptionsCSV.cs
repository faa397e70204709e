using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// ClientExportOptionsCSV
/// Derived class for holding CSV file export options
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class ClientExportOptionsCSV : ClientExportOptions
{
    private bool _includeFieldNames;
    private char _delimiter;
    /// <summary>
    /// The default follows the .NET custom date and time format pattern, so a value prints like
    /// "3/7/2024 2:05:09 PM".
    /// </summary>
    private string _dateFormat = @"M/d/yyyy h:mm:ss tt";

    /// <summary>
    /// Chaining the public constructor through this private one fixes the type to CSV, so
    /// FileExtension is always "csv" for this class.
    /// </summary>
    private ClientExportOptionsCSV(ClientExportOptionsType type) : base(type)
    {

    }

    /// <summary>
    /// Constructor
    /// </summary>
    public ClientExportOptionsCSV() : this(ClientExportOptionsType.CSV)
    {
    }

    /// <summary>
    /// Property for IncludeFieldNames
    /// </summary>
    public bool IncludeFieldNames
    {
        get => _includeFieldNames;
        set => _includeFieldNames = value;
    }

    /// <summary>
    /// Property for Delimiter
    /// </summary>
    public char Delimiter
    {
        get => _delimiter;
        set => _delimiter = value;
    }

    /// <summary>
    /// Property used for the format of the datetime. Should conform to 
    /// the datetime format <see href="http://msdn.microsoft.com/en-us/library/az4se3k1.aspx">defined by Microsoft</see>.
    /// </summary>
    public string DateFormat
    {
        get => _dateFormat;
        set => _dateFormat = value;
    }

    /// <summary>
    /// Clone.
    /// </summary>
    /// <returns></returns>
    public override Object Clone()
    {
        // IncludeFieldNames, Delimiter and DateFormat are copied, so the clone keeps the
        // same date format.
        var clone = new ClientExportOptionsCSV { IncludeFieldNames = IncludeFieldNames, Delimiter = Delimiter, DateFormat = DateFormat };
        return clone;
    }
}
