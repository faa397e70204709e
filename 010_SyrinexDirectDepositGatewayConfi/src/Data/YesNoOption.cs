namespace Syrinex.Direct.DepositGateway.Configuration.Data
{
    /// <summary>
    /// The values the database stores in its yes/no integer columns (such as an item's IsVirtual).
    /// </summary>
    public static class YesNoOption
    {
        public const int No = 0;
        public const int Yes = 1;
    }
}
