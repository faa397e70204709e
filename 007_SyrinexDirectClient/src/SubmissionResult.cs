namespace Syrinex.Direct.Client
{
    public enum SubmissionResult
    {
        Success,
        SavedAsPending,
        Failed,
        FailedNoRetry,
        Locked
    }

    /// <summary>
    /// The result of DataRepositoryBase.Validate. The second name of each value is the one the
    /// branch client reads.
    /// </summary>
    public enum ValidationResult
    {
        OK,
        Valid = OK,
        FailedAnalysis,
        FailedItem = FailedAnalysis,
        Fail = FailedAnalysis,
        FailedZeroAmount,
        ZeroAmount = FailedZeroAmount,
        FailedItemType,
        TypeError = FailedItemType,
        ItemWithException = FailedItemType,
        FailedMaxValue,
        MaximumExceeded = FailedMaxValue,
        FailedOutOfBalance,
        OutOfBalance = FailedOutOfBalance
    }
}
