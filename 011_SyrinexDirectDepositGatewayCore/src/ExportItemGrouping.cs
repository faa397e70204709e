/*
 * Chooses whether export items group by deposit or by transaction.
 */
namespace Syrinex.Direct.DepositGateway.Core
{
    public enum ExportItemGrouping
    {
        Deposit,
        Transaction
    }
}
