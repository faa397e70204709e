/*
 * Daily deposit-limit audit details extended with the integers DepositCountLimit and
 * LimitExceeded.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    public class AuditDailyDepositCountLimitExceeded : AuditMerchantDailyDepositLimitExceeded
    {
        public int DepositCountLimit { get; set; }
        public int LimitExceeded { get; set; }
    }
}
