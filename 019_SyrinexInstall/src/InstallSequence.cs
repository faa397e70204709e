/*
 * Before and After points for install, uninstall, hotfix and upgrade, with None as zero.
 */
namespace Syrinex.Install
{
    public enum InstallSequence
    {
        None = 0,
        BeforeInstall = 1,
        AfterInstall = 2,
        BeforeUnInstall = 3,
        AfterUnInstall = 4,
        BeforeHotfix = 5,
        AfterHotfix = 6,
        BeforeUpgrade = 7,
        AfterUpgrade = 8,
    }
}
