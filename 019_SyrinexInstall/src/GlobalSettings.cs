/*
 * Global setting keys; the first three share names with GlobalSettingParams, and the last four are
 * Show settings.
 */
namespace Syrinex.Install
{
    public enum GlobalSettings
    {
        ReleaseVersion = 0,
        ReleasePath = 1,
        AppDataFolder = 2,
		ShowValidateAfterInstall = 3,
        ShowSignAfterInstall = 4,
        ShowManifestSigning = 5,
        ShowValidationUtility = 6
    }
}
