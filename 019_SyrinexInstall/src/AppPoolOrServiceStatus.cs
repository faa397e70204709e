/*
 * Status values for an app pool or service; Running is zero, so an unset value reads as Running.
 */
namespace Syrinex.Install
{
    public enum AppPoolOrServiceStatus
    {
        Running = 0,
		Stopped = 1,
        Unknown = 2,
    }
}
