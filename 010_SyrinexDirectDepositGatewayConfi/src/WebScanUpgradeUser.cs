using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// A merchant's web-scan user whose client is flagged for a scanner library upgrade.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class WebScanUpgradeUser
    {
        public Guid ClientId { get; set; }
        public string MerchantName { get; set; }
        public string MerchantLocation { get; set; }
        public string ScannerLibrary { get; set; }
        public DateTime DateUpdateFlagged { get; set; }
        public bool UpgradeOverridden { get; set; }
    }
}
