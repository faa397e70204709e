/*
 * Install step outcomes; Successful is an alias equal to Success (0).
 */
namespace Syrinex.Install
{
    public enum InstallResults
    {
        Success = 0,
        Failed = 1,
        Warning = 2,
        RebootRequired = 3,
        Skipped = 4,
        Successful = Success,
    }
}
