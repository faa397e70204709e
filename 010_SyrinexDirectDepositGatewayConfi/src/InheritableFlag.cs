/*
 * Three-state setting where None means inherit; the aliases share values, e.g. Yes and True equal
 * Enabled (1), No and False equal Disabled (2).
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum InheritableFlag
    {
        None = 0,
        Enabled,
        Disabled,
        NotSet = None, Inherited = None, Inherit = None, DontCare = None,
        Yes = Enabled, True = Enabled, No = Disabled, False = Disabled
    }
}
