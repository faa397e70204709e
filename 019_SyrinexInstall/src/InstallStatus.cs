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
        Repair = 4,
        NotEligible = 5,
        Alternate = 6,
        // Names the wizard and the silent installer use for the same states.
        Unknown = None,
        Unknow = None,
        Install = NewInstall,
        NotInstalled = NewInstall,
        AlreadyUpgraded = Upgrade,
        HigherVersion = Upgrade,
        Current = Installed,
        Completed = Installed,
        Installing_Finish = Installed,
    }
}
