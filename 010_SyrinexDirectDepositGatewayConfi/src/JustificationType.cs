/*
 * Text alignment within a field; Left is 0 and the default.
 */
namespace Syrinex.Direct.DepositGateway.Configuration
{
    public enum JustificationType
    {
        Left,
        Right
    }
}
