/*
 * Modes for the branch application: local, central or public gateway, valued 0 to 2.
 */
namespace Syrinex.Direct.Configuration
{
    public enum BranchApplicationMode
    {
        Local = 0,
        Central = 1,
        PublicGateway = 2
    }
}
