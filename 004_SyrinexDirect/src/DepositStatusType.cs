/*
 * Deposit states numbered in declaration order from Active at 0, so inserting members shifts every
 * later number. Canceled aliases Cancelled.
 */
namespace Syrinex.Direct {
    public enum DepositStatusType {
        Active,
        Cancelled,
        Submitted,
        Locked,
        Transmitting,
        Completed,
        Pending,
        Rejected,
        ServerError,
        Review,
        Disposed,
        None,
        Empty,
        ConditionallySubmitted,
        Delayed,
        Deleted,
        InProcess,
        Open,
        ReadyForEngine,
        ReadyForIslandProcessing,
        Settled,
        Canceled = Cancelled
    }
}
