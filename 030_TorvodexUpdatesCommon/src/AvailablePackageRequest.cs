/*
 * Request object that pairs a client id with a flag saying whether to ignore the deployment
 * window. XmlSerializer writes it under the update namespace, and [Serializable] allows
 * field-based serialization.
 */
using System;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/update")]
    public class AvailablePackageRequest
    {
        #region Constructors

        /// <summary>
        /// XmlSerializer needs this constructor because it creates the object first and then fills
        /// in its properties.
        /// </summary>
        public AvailablePackageRequest()
        { }

        public AvailablePackageRequest(int clientId, bool bIgnoreDeploymentWindow)
        {

            BIgnoreDeploymentWindow = bIgnoreDeploymentWindow;
            this.clientId = clientId;
        }

        private bool bIgnoreDeploymentWindow;
        private int clientId;


        #endregion

        #region Properties
        public bool BIgnoreDeploymentWindow
        {

            get { return bIgnoreDeploymentWindow; }
            set { bIgnoreDeploymentWindow = value; }
        }
    

        public int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }
        #endregion
    }
}
