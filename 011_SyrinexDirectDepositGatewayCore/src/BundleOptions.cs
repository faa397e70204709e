namespace Syrinex.Direct.DepositGateway.Core
{
    /// <summary>
    /// How an X9.37 export bundles its items; stored as its number.
    /// </summary>
    public enum BundleOptions
    {
        Standard
    }
}
