/*
 * Lists three progress states: pending, installing and completed.
 */
namespace Syrinex.Install.Gui
{
    public enum InstallProgress { Pending, Installing, Completed, }
}
