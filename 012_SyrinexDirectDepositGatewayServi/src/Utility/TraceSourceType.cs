namespace Syrinex.Direct.DepositGateway.Services.Utility
{
    /// <summary>
    /// The logging category a trace goes to; its number is the entry's event id.
    /// </summary>
    public enum TraceSourceType
    {
        General,
        Export,
        Notifications,
        Ach,
        MemoPost
    }
}
