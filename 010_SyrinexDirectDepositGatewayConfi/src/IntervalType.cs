/*
 * Recurrence intervals with Description labels for display, mapped into the util XML namespace
 * rather than the config one; members are numbered 0 to 4 in declaration order.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable, Flags, XmlType(Namespace = "http://schemas.vendor.example/direct/util")]
    public enum IntervalType
    {
        [Description("None")]
        None = 0,
        [Description("Quarterly")]
        Quarterly,
        [Description("Semi-annually")]
        SemiAnnually,
        [Description("Annually")]
        Annually,
        [Description("Biennially")]
        BiAnnually
    }
}
