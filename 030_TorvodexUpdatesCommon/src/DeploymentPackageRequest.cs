/*
 * Request naming a client and the Guid of a package, serialized under the update namespace like
 * the other request types.
 */
using System;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/update")]
    public class DeploymentPackageRequest
    {
        #region Constructors

        public DeploymentPackageRequest()
        { }

        /// <summary>
        /// Assigns through the properties; the parameterless constructor leaves ClientId at 0 and
        /// PackageId at Guid.Empty.
        /// </summary>
        public DeploymentPackageRequest(int clientId, Guid packageId)
        {
            ClientId = clientId;
            PackageId = packageId;
        }

        private int clientId;
        private Guid packageId;

        #endregion

        #region Properties

        public int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }

        public Guid PackageId
        {
            get { return packageId; }
            set { packageId = value; }
        }

        #endregion
    }
}
