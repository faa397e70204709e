/*
 * Kinds of file a hotfix can contain, with Dll as the zero default.
 */
namespace Syrinex.Install
{
    public enum HotfixFileTypes
    {
        Dll = 0,
        Sql = 1,
        Xsl = 2,
        Config = 3,
        MSI = 4,
        EXE = 5
    }
}
