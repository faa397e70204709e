/*
 * Holds a merchant's deployment version as an XML-serializable object; the field starts empty and
 * the setter swaps null for an empty string, so the property never returns null.
 */
namespace Syrinex.Direct.DepositGateway.Configuration
{
    using System.Xml.Serialization;
    

    /// <summary>
    /// Deployment information for a merchant
    /// </summary>
    [XmlType(Namespace=ConfigurationObjectBase.Namespace)]
    public class MerchantDeploymentInfo : XmlExtendable
    {
        #region privates
        /// <summary>
        /// Starts empty so that a new instance reports an empty version rather than null.
        /// </summary>
        private string _deploymentVersion = string.Empty;
        #endregion
        #region construction
        /// <summary>
        /// CreateService a default instance that lives only in memory.
        /// </summary>
        public MerchantDeploymentInfo()
        {
        }
        #endregion
        #region newProperties
        public string DeploymentVersion
        {
            get {   return _deploymentVersion;}
            set { if (value != null)
                  {
                      _deploymentVersion = value;
                  }
                  else
                  {
                      // Assigning null stores an empty string, so setting DeploymentVersion = null
                      // then reading it back gives an empty string.
                      _deploymentVersion = string.Empty;
                  }                  
                }
        }
        #endregion
    }
}
