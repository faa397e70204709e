namespace Syrinex.EvvaDex.Configuration
{
    /// <summary>
    /// Base of the product's configurable providers (named, initialised from configuration).
    /// </summary>
    public abstract class ProviderBase : System.Configuration.Provider.ProviderBase
    {
    }
}
