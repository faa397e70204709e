/*
 * Lists installation choices; None is first, so it is the default value.
 */
namespace Syrinex.Install.Gui
{
    public enum InstallationTypes { None, Typical, Custom, }
}
