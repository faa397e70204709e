/*
 * Document type codes; each value stands alone, so compare with == instead of testing bits.
 */
namespace SyvaLor.Const
{
    public class OrbocarDocumentTypes
    {
        public const int Check = 0;
        public const int Stub = 1;
        public const int Pers = 2;
        public const int Busn = 3;
        public const int CashIn = 4;
        public const int CashOut = 5;
        public const int Deposit = 6;
        public const int Numeric = 7;
        public const int Micr = 8;
        /// <summary>
        /// Ignore takes 9, so Misc is 10 here while OrbocarAiqaDocTypes.Misc is bit 9; past Micr, 1
        /// &lt;&lt; code does not give the matching mask.
        /// </summary>
        public const int Ignore = 9;
        public const int Misc = 10;
        public const int Unknown = 11;
        public const int MoneyOrder = 12;
        public const int TravelerCheck = 13;
        public const int AtmEndorsementString = 14;
        public const int InternalReserved = 15;
        public const int Form = 16;
        public const int Ird = 17;
        public const int IqTest = 90;
        public const int Test = 99;
    }
}
