/*
 * Window type codes; each value stands for one type and is compared with ==, not tested as bits.
 */
namespace SyvaLor.Const
{
    public class OrbocarWindowType
    {
        public const int Car = 0;
        public const int Legsum = 1;
        public const int Date = 2;
        public const int DigitsOnly = 3;
        public const int Micr = 4;
        public const int AmountDecimal = 5;
        public const int Alnum = 6;
        public const int MicrRef = 7;
        public const int TargetText = 8;
        public const int PayerDetails = 9;
        /// <summary>
        /// 10 has no name, so the codes run 0 to 9 and then 11 to 19.
        /// </summary>
        public const int Payee = 11;
        public const int Signature = 12;
        public const int Serial = 13;
        public const int Account = 14;
        public const int AmountVerification = 15;
        public const int IqTest = 16;
        public const int Iqa = 17;
        public const int Full = 18;
        public const int PayeeVerification = 19;
    }
}
