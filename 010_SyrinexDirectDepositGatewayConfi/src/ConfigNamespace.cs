namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// The XML namespace of the deposit gateway configuration objects, as stored in the database.
    /// </summary>
    public static class ConfigNamespace
    {
        public const string Value = "http://schemas.solnero.com/direct/depositgateway/config";
    }
}
