using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// GetATMProfileRequest message
/// </summary>
[Serializable]
[System.Xml.Serialization.XmlTypeAttribute(Namespace= "http://schemas.depositgateway.example/direct/depositgateway/config")]
public class GetATMProfileRequest
{
    /// <summary>
    /// By default both the vendor and the single identifier are empty strings, which per the
    /// constructor notes means the configured defaults are used.
    /// </summary>
    public GetATMProfileRequest() : this(string.Empty, new string[]  { string.Empty })
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="vendor">ATM Vendor name, currently only IBIA is valid. If this value is 
    /// null or an empty string, we will use the configured default ATM Vendor name.</param>
    /// <param name="identifier">Array of ATM Identifiers. If this value is null or an Array 
    /// with a single empty string item, the service will return the configured default ATM Profile. 
    /// If the array has multiple items this request will be considered invalid.</param>
    public GetATMProfileRequest(string vendor, string[] identifier)
    {
        ATMVendor = vendor;
        // The array is stored by reference, so later changes made by the caller to the array show
        // up in the request.
        ATMIdentifier = identifier;
    }

    /// <summary>
    /// ATM Vendor name, currently only IBIA is valid.
    /// </summary>
    public string ATMVendor { get; set; }

    /// <summary>
    /// list of Atm Identifiers. If this value is null or an empty list., the service will 
    /// return the configured default ATM Profile. If the list has multiple items this 
    /// request will be considered invalid.
    /// </summary>
    public string[] ATMIdentifier { get; set; }
}
