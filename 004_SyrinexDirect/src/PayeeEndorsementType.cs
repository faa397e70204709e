/*
 * Payee endorsement choices; NoAlteration and Standard alias None and UseInherited.
 */
namespace Syrinex.Direct
{
    public enum PayeeEndorsementType
    {
        None,
        UseInherited,
        Custom,
        NoAlteration = None,
        Standard = UseInherited
    }
}
