/*
 * Names the two export providers, ImageVision and X937.
 */
namespace Syrinex.Direct.DepositGateway.Core
{
    public enum ExportProviderName
    {
        ImageVision,
        X937
    }
}
