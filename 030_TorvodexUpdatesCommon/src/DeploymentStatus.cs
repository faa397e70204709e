/*
 * Deployment states shared by clients, groups, tasks, history records and package responses.
 */
using System.Xml.Serialization;
namespace Torvodex.Updates.Common
{
    [XmlType( Namespace = "http://schemas.vendor.example/updates/common" )]
    public enum DeploymentStatus
    {
        NA = 0,
        NotAvailable,
        NotDeployed,
        InProcess,
        DownloadFailed,
        InstallFailed,
        Downloaded,
        ParentDownloaded,
        Installed,
        /// <summary>
        /// Equals 9, the number of states declared before it.
        /// </summary>
        statusesCount
    }
}
