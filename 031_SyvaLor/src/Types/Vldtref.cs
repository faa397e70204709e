/*
 * Five reference kinds numbered from 1, so zero matches none.
 */
namespace SyvaLor.Types
{
    public enum Vldtref
    {
        RefMinPay = 1,
        RefFullPay = 2,
        RefManChk = 3,
        RefManStub = 4,
        RefCompStub = 5
    }
}
