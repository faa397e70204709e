/*
 * Selects whether an amount limit applies to a merchant or to an account.
 */
namespace Syrinex.Direct
{
    public enum AmountLimitType
    {
        Merchant,
        Account
    }
}
