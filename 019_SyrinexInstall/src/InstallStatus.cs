namespace Syrinex.Install
{
    /// <summary>
    /// Detected state of the product on the machine.
    /// </summary>
    public enum InstallStatus
    {
        None = 0,
        NewInstall = 1,
        Upgrade = 2,
        Installed = 3,
    }
}
