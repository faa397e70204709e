using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// ClientExportOptions
/// Client export options properties
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
[XmlInclude(typeof(ClientExportOptionsCSV))]
[XmlInclude(typeof(ClientExportOptionsOFX))]
[XmlInclude(typeof(ClientExportOptionsFlatFile))]
public abstract class ClientExportOptions : ICloneable
{
    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns></returns>
    public abstract Object Clone();

    /// <summary>
    /// The extension is the lower-cased enum name, so CSV becomes "csv", OFX becomes "ofx" and
    /// FlatFile becomes "flatfile".
    /// </summary>
    private string _fileExtension = string.Empty;
    /// <summary>
    /// Constructor used by derived objects
    /// </summary>
    /// <param name="type">Type of class</param>
    public ClientExportOptions(ClientExportOptionsType type)
    {
        // This is the only place the extension is set. FileExtension has no setter, so
        // XmlSerializer never writes it back on deserialization; it comes from whichever
        // constructor ran.
        _fileExtension = type.ToString().ToLower();
    }

    /// <summary>
    /// XmlSerializer needs a parameterless constructor. An instance built through it alone keeps an
    /// empty FileExtension.
    /// </summary>
    public ClientExportOptions()
    {
    }

    /// <summary>
    /// Property for File Extension
    /// </summary>
    public String FileExtension => _fileExtension;
}
