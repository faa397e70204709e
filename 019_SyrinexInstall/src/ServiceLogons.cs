/*
 * Account choices for a service logon, with LocalSystem as the zero default.
 */
namespace Syrinex.Install
{
    public enum ServiceLogons
    {
        LocalSystem = 0,
        LocalService = 1,
        NetworkService = 2,
        Specific_User = 3,
    }
}
