/*
 * Level a user belongs to, None being 0; ServiceUser is 5, and its alias SvcManaged is excluded
 * from XML by XmlIgnore.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Determines the scope of the user
    /// </summary>        
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum UserScope
    {
        None = 0,
        Institution,
        Merchant,
        Branch,
        Dashboard,
        ServiceUser,
        [System.Xml.Serialization.XmlIgnore] SvcManaged = ServiceUser
    }
}
