/*
 * Operations a file system task can perform, with Copy as the zero default.
 */
namespace Syrinex.Install
{
    public enum FileSystemTaskType
    {
        Copy = 0,
        Create = 1,
        SetPermission = 2,
        Remove = 3,
        Move = 4,
    }
}
