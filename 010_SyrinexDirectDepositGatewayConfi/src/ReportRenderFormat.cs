/*
 * Report output formats; None is 0, so an unset value selects no format.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum ReportRenderFormat
    {
        None = 0,
        PDF,
        XLS,
        DOC
    }
}
