/*
 * Kinds of environment variable; Path is the only member and, being zero, the default.
 */
namespace Syrinex.Install
{
    public enum EnvironmentVariableTypes
    {
        Path = 0
    }
}
