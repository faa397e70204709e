/*
 * Kinds of condition a step can carry, with None as zero.
 */
namespace Syrinex.Install
{
    public enum ConditionTypes
    {
        None = 0,
        InstalledProductExists = 1,
        IfThen = 2,
        IfThenElse = 3,
    }
}
