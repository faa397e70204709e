using System.Xml.Serialization;


namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// binds an Account object to its associated amount deposited
    /// </summary>
    public class SecondaryAccount
    {
        /// <summary>
        /// An account paired with the amount deposited to it.
        /// </summary>
        private MerchantAccount _account;
        private Syrinex.EvvaDex.Currency _amount;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="account">The account object</param>
        /// <param name="amount">The monetary amount</param>
        public SecondaryAccount(MerchantAccount account, Syrinex.EvvaDex.Currency amount)
        {
            _account = account;
            _amount = amount;
        }

        /// <summary>
        /// An Account object
        /// </summary>
        public MerchantAccount Account
        {
            get { return _account; }
            set { _account = value; }
        }

        /// <summary>
        /// A monetary amount
        /// </summary>
        public Syrinex.EvvaDex.Currency Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

    }
}
