using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// GetATMProfileResponse message
/// </summary>
[Serializable]
[System.Xml.Serialization.XmlTypeAttribute(Namespace= "http://schemas.depositgateway.example/direct/depositgateway/config")]
public class GetATMProfileResponse
{
    /// <summary>
    /// profiles list of profiles from the database, which could be an empty array.
    /// </summary>
    public ATMProfilesWithProperties Profile { get; set; }
}
