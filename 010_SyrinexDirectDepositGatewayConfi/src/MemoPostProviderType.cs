/*
 * Memo-post providers serialized as the digit strings 0 to 3 via XmlEnum rather than by their
 * names.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/Config")]
    public enum MemoPostProviderType
    {
        [XmlEnum("0")]None,
        [XmlEnum("1")]Connectware,
        [XmlEnum("2")]Horizon,
        [XmlEnum("3")]XyzProvider,
        /// <summary>
        /// Upper-case aliases, excluded from XML by XmlIgnore.
        /// </summary>
        [XmlIgnore] CONNECTWARE = Connectware,
        [XmlIgnore] HORIZON = Horizon
    }
}
