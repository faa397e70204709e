/*
 * Enumerations describing schedules: sharing, report audience, and bit masks for days of the week
 * and months of the year.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum ScheduleType
    {
        None,
        Shared,
        Private
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum ReportType
    {
        None,
        Both,
        User,
        Merchant
    }

    [Flags]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum Days
    {
        /// <summary>
        /// Each day owns one bit so days combine; Weekdays 0x3E is Mon through Fri,
        /// 0x2+0x4+0x8+0x10+0x20.
        /// </summary>
        None = 0x0,
        Sun = 0x1,
        Mon = 0x2,
        Tue = 0x4,
        Wed = 0x8,
        Thu = 0x10,
        Fri = 0x20,
        Sat = 0x40,
        Weekdays = 0x3E
    }
    
    /// <summary>
    /// Backed by uint with one bit per month; All is 0xFFF, the low twelve bits, so Jan | Jun is
    /// 0x21.
    /// </summary>
    [Flags]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public enum Months : uint
    {
        None = 0x0,
        Jan = 0x1,
        Feb = 0x2,
        Mar = 0x4,
        Apr = 0x8,
        May = 0x10,
        Jun = 0x20,
        Jul = 0x40,
        Aug = 0x80,
        Sep = 0x100,
        Oct = 0x200,
        Nov = 0x400,
        Dec = 0x800,
        All = 0xFFF
    }
}
