/*
 * Document sign values; None aliases DocSignUnsigned, so both equal zero.
 */
namespace SyvaLor.Types
{
    public enum DocSign
    {
        DocSignUnsigned = 0,
        DocSignDebit = 1,
        DocSignCredit = 2
        ,None = DocSignUnsigned
    }
}
