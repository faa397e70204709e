using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// ClientExportOptionsOFX
/// Derived class for holding OFX file export options
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class ClientExportOptionsOFX : ClientExportOptions
{
    private string _includeDebitCredit;
    private bool _reverseAmtSign;
    private string _intuitBrandingId;

    /// <summary>
    /// Fixing the type to OFX here makes FileExtension "ofx" for every instance of this class.
    /// </summary>
    private ClientExportOptionsOFX(ClientExportOptionsType type) : base(type) { }

    /// <summary>
    /// Constructor
    /// </summary>
    public ClientExportOptionsOFX() : this(ClientExportOptionsType.OFX) { }

    /// <summary>
    /// Property for IncludeDebitCredit
    /// </summary>
    public string IncludeDebitCredit
    {
        get => _includeDebitCredit;
        set => _includeDebitCredit = value;
    }

    /// <summary>
    /// Property for ReverseAmtSign
    /// </summary>
    public bool ReverseAmtSign
    {
        get => _reverseAmtSign;
        set => _reverseAmtSign = value;
    }

    /// <summary>
    /// Property for IntuitBrandingId
    /// </summary>
    public string IntuitBrandingId
    {
        get => _intuitBrandingId;
        set => _intuitBrandingId = value;
    }

    /// <summary>
    /// Clone.
    /// </summary>
    /// <returns></returns>
    public override Object Clone()
    {
        // All three options are copied. The string values are shared, which is harmless because
        // strings are immutable.
        var clone = new ClientExportOptionsOFX
        {
            IncludeDebitCredit = IncludeDebitCredit,
            ReverseAmtSign = ReverseAmtSign,
            IntuitBrandingId = IntuitBrandingId
        };
        return clone;
    }
}
