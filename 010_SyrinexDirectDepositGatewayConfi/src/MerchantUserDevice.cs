/*
 * Links a client, a location and a scanner by id with the scanner's host name. It adds flags for a
 * required or overridden upgrade and an optional time when the upgrade was flagged.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration; 

/// <summary>
/// This class holds properties for a merchant user device
/// </summary>
[XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
[Serializable]
public class MerchantUserDevice
{
    public Guid ClientId { get; set; }
    public Guid LocationId { get; set; }
    public Guid ScannerId { get; set; }
    public string ScannerHostName { get; set; }
    public bool UpgradeRequired { get; set; }
    public DateTime? DateUpdateFlagged { get; set; }
    public bool UpgradeOverride { get; set; }
}
