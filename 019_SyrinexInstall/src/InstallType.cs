/*
 * Kinds of install run, with None as zero and Hotfix last.
 */
namespace Syrinex.Install
{
    public enum InstallType
    {
        None = 0,
        NewInstall = 1,
        Upgrade = 2,
        Hotfix = 3
    }
}
