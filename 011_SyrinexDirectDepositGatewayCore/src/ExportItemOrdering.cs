namespace Syrinex.Direct.DepositGateway.Core
{
    /// <summary>
    /// Which items of a deposit come first in an export; stored by these names.
    /// </summary>
    public enum ExportItemOrdering
    {
        None,
        Credit,
        Debit
    }
}
