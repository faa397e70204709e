/*
 * Audit details for an exceeded daily deposit limit: the limit, the amount exceeded and the day's
 * total.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    public class AuditDailyDepositLimitExceeded : DepositAuditEventDetails
    {
        public decimal DepositLimit { get; set; }
        public decimal AmountExceeded { get; set; }
        public decimal DailyTotal { get; set; }
    }
}
