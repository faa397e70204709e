/*
 * Environment check outcomes; Okay, Passed and True are aliases equal to Pass (0).
 */
namespace Syrinex.Install
{
    public enum InstallEnvironmentStatus
    {
        Pass = 0,
        Warning = 1,
        Fail = 2,
        Okay = Pass,
        Passed = Pass,
        True = Pass,
    }
}
