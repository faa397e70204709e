/*
 * Daily deposit-limit audit details extended with the integers ItemCountLimit and LimitExceeded.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    public class AuditDailyItemCountLimitExceeded : AuditMerchantDailyDepositLimitExceeded
    {
        public int ItemCountLimit { get; set; }
        public int LimitExceeded { get; set; }
    }
}
