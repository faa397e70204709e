/*
 * Deposit audit event codes numbered from 1, mostly limit breaches plus one approval.
 */
using Syrinex.EvvaDex;
using System.Xml.Schema;

namespace Syrinex.Direct {
    public enum DepositAuditEvent {
        DailyAmountLimitExceeded = 1,
        FIMerchantApproval = 2,
        DailyDepositCountLimitExceeded = 3,
        DailyItemCountLimitExceeded = 4,
        MultiDayAmountLimitExceeded = 5
    }
}
