namespace Syrinex.Direct.DepositGateway.Core
{
    /// <summary>
    /// The deposit schema a group or export configuration works with; stored by these names.
    /// </summary>
    public enum DepositSchemaName
    {
        None,
        Merchant,
        Branch,
        ATM
    }
}
