/*
 * Names the kinds of messages exchanged between client components, covering update checks,
 * downloads, installs, user notices and scanner lists.
 */
namespace Torvodex.Updates.Common.ClientServiceCommunication
{
    /// <summary>
    /// Members take the values 0 to 22 in declaration order, so inserting a member renumbers every
    /// member after it.
    /// </summary>
    public enum MQMessageType
    {
        CheckForUpdates,
        DownloadNotAvailable,
        DownloadUpdates,
        DownloadUpdatesDenied,
        ExecuteProcess,
        InstallComponent,
        InstallDetails,
        NotifyDownloadFail,
        NotifyDownloading,
        NotifyDownloadSuccess,
        NotifyInstallFail,
        NotifyInstalling,
        NotifyInstallSuccess,
        NotifyUserWithMessage,
        PerformInstall,
        PerformInstallDenied,
        PromptForDownload,
        PromptForInstall,
        RegisterProducts,
        ReRegisterClient,
        ResetProxyCredentials,
        ScannerInstall,
        ScannerList,
    }
}
