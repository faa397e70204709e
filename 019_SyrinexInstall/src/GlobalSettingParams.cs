/*
 * Global setting names as string constants, matching the first three GlobalSettings members by
 * name.
 */
namespace Syrinex.Install
{
    public static class GlobalSettingParams
    {
        public const string ReleaseVersion = "ReleaseVersion";
        public const string ReleasePath = "ReleasePath";
        public const string AppDataFolder = "AppDataFolder";
    }
}
