/*
 * Four distinct alignment bits, combinable with |.
 */
namespace SyvaLor.Const
{
    public class OrbocarDocumentAlignment
    {
        public const int Rht = 01;
        public const int Lft = 02;
        public const int Top = 04;
        /// <summary>
        /// 08 is decimal eight; C# has no octal literals.
        /// </summary>
        public const int Bot = 08;
    }
}
