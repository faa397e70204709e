/*
 * Product codes 1 to 5; no member is zero, so 0 matches no product.
 */
namespace SyvaLor.Const
{
    public class OrbocarProductType
    {
        public const int Orbocar = 1;
        public const int Apex = 2;
        public const int DataMininig = 3;
        public const int Iclearing = 4;
        public const int AutomatedIqa = 5;
    }
}
