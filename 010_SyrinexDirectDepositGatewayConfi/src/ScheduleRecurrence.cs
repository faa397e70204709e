/*
 * Unit at which a schedule repeats; None is 0, meaning no recurrence.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum ScheduleRecurrence
    {
        None,
        Hour,
        Day,
        DayRepetition,
        Week,
        Month
    }
}
