/*
 * Enumerates the endorsement kinds an item may carry, None being zero.
 */
namespace Syrinex.Direct
{
    public enum BOFDEndorsementType
    {
        None,
        Physical,
        Virtual,
        CMC7
    }
}
