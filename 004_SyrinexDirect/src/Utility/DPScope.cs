/*
 * Two scopes, where LocalMachine is an alias of MachineLevel and both equal 0.
 */
namespace Syrinex.Direct.Utility
{
    public enum DPScope
    {
        MachineLevel,
        UserLevel,
        LocalMachine = MachineLevel
    }
}
