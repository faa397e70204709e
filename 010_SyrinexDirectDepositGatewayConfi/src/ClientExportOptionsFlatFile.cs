using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// ClientExportOptionsFlatFile
/// Derived class for holding flat file export options
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class ClientExportOptionsFlatFile : ClientExportOptions
{
    private bool _includeFieldNames;
    /// <summary>
    /// In .NET format strings "mm" means minutes and "MM" means month, so this default prints
    /// day/month/year.
    /// </summary>
    private string _dateFormat = @"dd/MM/yy";

    /// <summary>
    /// Fixing the type to FlatFile here makes FileExtension "flatfile" for every instance of this
    /// class.
    /// </summary>
    private ClientExportOptionsFlatFile(ClientExportOptionsType type) : base(type) { }

    /// <summary>
    /// Constructor
    /// </summary>
    public ClientExportOptionsFlatFile() : this(ClientExportOptionsType.FlatFile) { }

    /// <summary>
    /// Property for IncludeFieldNames
    /// </summary>
    public bool IncludeFieldNames
    {
        get => _includeFieldNames;
        set => _includeFieldNames = value;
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
        // IncludeFieldNames and DateFormat are copied to the clone.
        var clone = new ClientExportOptionsFlatFile { IncludeFieldNames = IncludeFieldNames, DateFormat = DateFormat };
        return clone;
    }
}
