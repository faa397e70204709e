/*
 * Week of the month as ordinal values 1 to 5, not bit flags; there is no 0 member, so
 * default(Weeks) has no name.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum Weeks
    {
        [Description("1st")]First = 0x1,
        [Description("2nd")]Second = 0x2,
        [Description("3rd")]Third = 0x3,
        [Description("4th")]Fourth = 0x4,
        [Description("Last")]Last = 0x5
    }
}
