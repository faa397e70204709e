/*
 * Fixed default title, splash image file name and icon file name for the branch application.
 */
namespace Syrinex.Direct.Configuration
{
    public static class BranchProfileDefaults
    {
        public const string ApplicationTitle = "Direct Branch";
        public const string ApplicationSplashImageName = "DirectBranch.bmp";
        public const string ApplicationIconName = "DirectBranch.ico";
    }
}
