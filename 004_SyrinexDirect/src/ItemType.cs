/*
 * Item kinds for branch, merchant and ATM tickets, with All first and None last.
 */
namespace Syrinex.Direct
{
    public enum ItemType
    {
        All,
        Branch,
        MerchantBatchTicket,
        MerchantDepositTicket,
        ATMCashInTicket,
        ATMDepositTicket,
        ATMCashOutTicket,
        ATMWithdrawalTicket,
        None
    }
}
