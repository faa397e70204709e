/*
 * Daily deposit-limit audit details, plus which AmountLimitType applied and a HardLimit flag.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    public class AuditMerchantDailyDepositLimitExceeded : AuditDailyDepositLimitExceeded
    {
        public AmountLimitType Type { get; set; }
        public bool HardLimit { get; set; }
    }
}
