/*
 * Actions that can be requested on an app pool or service; None is zero.
 */
namespace Syrinex.Install
{
    public enum AppPoolOrServiceActions
    {
        None = 0,
        Start = 1,
        Stop = 2,
        Restart = 3,
    }
}
