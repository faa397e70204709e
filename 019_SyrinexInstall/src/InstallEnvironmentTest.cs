/*
 * Environment checks, numbered 0 to 9. The three DotNetFrameworkVersion members are separate
 * values from the general NetFramework member (7).
 */
namespace Syrinex.Install
{
    public enum InstallEnvironmentTest
    {
        UserSupported = 0,
        OSSupported = 1,
        ReportingSupported = 2,
        IISSupported = 3,
        DotNetFrameworkVersion35Supported = 4,
        DotNetFrameworkVersion40Supported = 5,
        DotNetFrameworkVersion47Supported = 6,
        NetFramework = 7,
        MasterServer = 8,
        ReportServerURL = 9
    }
}
