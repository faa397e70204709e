/*
 * Item categories are numbered from 1, so an unset value of 0 matches none of them.
 */
namespace Syrinex.VectorDuplicateDetection
{
    public enum VectorDuplicateItemType
    {
        Paper = 1,

        Ach = 2,

        Electronic = 3,

        Atm = 4,

        ImageX = 5
    } 
}
