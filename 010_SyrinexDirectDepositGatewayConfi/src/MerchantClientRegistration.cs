using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Associates a client with the sequence prefix it uses for a merchant
    /// </summary>
    [XmlType(Namespace = ConfigurationObjectBase.Namespace)]
    public class MerchantClientRegistration : XmlExtendable
    {
        #region propertyGetsSets
        public Guid ClientId { get { return _clientId; } set { _clientId = value; } }
        public int SequencePrefix { get { return _sequencePrefix; } set { _sequencePrefix = value; } }
        #endregion
        #region privates
        private int _sequencePrefix;
        private Guid _clientId = Guid.Empty;

        #endregion
        #region construction
        /// <summary>
        /// CreateService a default instance
        /// </summary>
        public MerchantClientRegistration()
        {
        }
        /// <summary>
        /// Pairs a client with the prefix it uses for this merchant; neither value is validated, so
        /// Guid.Empty or a negative prefix are accepted.
        /// </summary>
        public MerchantClientRegistration(Guid clientId, int sequencePrefix)
        {
            _clientId = clientId;
            _sequencePrefix = sequencePrefix;
        }
        #endregion
    }
}
