/*
 * Record of one package deployment to one client: the package Guid, client id, deployment date,
 * resulting status, and the package name and description.
 */
using System;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
    [XmlType( Namespace = "http://schemas.vendor.example/updates/common" )]
    public class DeploymentPackageHistory
    {
        #region Properties

        public Guid DeploymentPackageId
        {
            get { return _deploymentPackageId; }
            set { _deploymentPackageId = value; }
        }

        public int ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue when not set; the Kind and time zone are whatever the
        /// caller supplies.
        /// </summary>
        public DateTime DeployedDate
        {
            get { return _deployedDate; }
            set { _deployedDate = value; }
        }

        /// <summary>
        /// Starts as DeploymentStatus.NA, the zero value, until it is assigned.
        /// </summary>
        public DeploymentStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Backed by fields without the underscore prefix that the other fields use; XML element
        /// names follow the property names, not the field names.
        /// </summary>
        public string PackageName
        {
            get { return packageName; }
            set { packageName = value; }
        }

        public string PackageDescription
        {
            get { return packageDescription; }
            set { packageDescription = value; }
        }

        #endregion

        #region Data Members

        private Guid _deploymentPackageId;
        private int _clientId;
        private DateTime _deployedDate;
        private DeploymentStatus _status;
        private string packageName;
        private string packageDescription;

        #endregion
    }
}
