/*
 * Tier names as string constants, each equal to its identifier; they compare case-sensitively.
 */
namespace Syrinex.Install
{
    public static class TierTypes
    {
        public const string Web = "Web";
        public const string App = "App";
        public const string Data = "Data";
        public const string Reporting = "Reporting";
    }
}
