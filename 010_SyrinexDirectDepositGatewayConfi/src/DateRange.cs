/*
 * Reporting period lengths, Daily through Monthly as 0 to 3.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum DateRange
    {
        Daily,
        Weekly,
        Biweekly,
        Monthly,
        /// <summary>
        /// Alias of Biweekly; XmlIgnore keeps it out of the XML mapping.
        /// </summary>
        [XmlIgnore] BiWeekly = Biweekly
    }
}
