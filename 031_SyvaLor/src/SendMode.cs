/*
 * Three send modes with fixed values 0, 1 and 2.
 */
namespace SyvaLor
{
    public enum SendMode
    {
        Regular = 0,
        Serial = 1,
        Payee = 2
    }
}
