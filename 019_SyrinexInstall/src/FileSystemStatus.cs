/*
 * Outcome of a file system step; Failed is zero, so an unset value reads as Failed.
 */
namespace Syrinex.Install
{
    public enum FileSystemStatus
    {
        Failed = 0,
        Success = 1,
        Delayed = 2
    }
}
