/*
 * Audit details for a multi-day deposit limit: the day count, the limit, the amount over it, the
 * multi-day total, the AmountLimitType and a HardLimit flag.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    public class AuditMultiDayDepositLimitExceeded : DepositAuditEventDetails
    {
        public int Days { get; set; }
        public decimal MultiDayDepositLimit { get; set; }
        public decimal MultiDayAmountExceeded { get; set; }
        public decimal MultiDayTotal { get; set; }
        public AmountLimitType Type { get; set; }
        public bool HardLimit { get; set; }
    }
}
