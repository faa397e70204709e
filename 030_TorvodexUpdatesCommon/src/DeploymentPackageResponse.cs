/*
 * Response carrying package bytes, a size and a deployment status.
 */
using System;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/update")]
    public class DeploymentPackageResponse
    {
        #region Properties

        private int size;
        private byte[] packageData;
        private DeploymentStatus status;

        /// <summary>
        /// Set independently of PackageData; nothing here checks that it equals PackageData.Length.
        /// </summary>
        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// XmlSerializer writes a byte array as base64 text, so the serialized form is about four
        /// thirds the length of the data.
        /// </summary>
        public byte[] PackageData
        {
            get { return packageData; }
            set { packageData = value; }
        }

        public DeploymentStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        #endregion
    }
}
