/*
 * Request that reports a status for one package on one client.
 */
using System;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/update")]
    public class UpdateDeploymentPackageStatusRequest
    {
         #region Constructors

        public UpdateDeploymentPackageStatusRequest()
        { }

        /// <summary>
        /// The argument order is status, package id, client id, which differs from
        /// DeploymentPackageRequest's client-then-package order, so positional calls must match it.
        /// </summary>
        public UpdateDeploymentPackageStatusRequest(int status, Guid packageId, int clientId)
        {
            Status = status;
            PackageId = packageId;
            ClientId = clientId;
        }

        private int status;
        private Guid packageId;
        private int clientId;

        #endregion

        #region Properties
        /// <summary>
        /// A plain int rather than DeploymentStatus, so any integer is accepted and no enum name
        /// appears in the XML.
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        public Guid PackageId
        {
            get { return packageId; }
            set { packageId = value; }
        }

        public int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }
        #endregion
    }
}
