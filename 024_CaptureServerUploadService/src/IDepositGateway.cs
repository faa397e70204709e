/*
 * Declares a typed gateway for deposits, images and branch messages. Callers assign Credentials
 * once, then pass domain objects such as DepositTransmission and MessageTransmission with no
 * per-call credentials argument. It also exposes engine configuration, branch lookup by name and
 * an ExceptionOccurred event that reports failures to subscribers.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Syrinex.Direct.Common;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using ExceptionEventArgs = CaptureServerUploadService.ExceptionEventArgs;
using Syrinex.Direct.DepositGateway.Common;
using Syrinex.Direct.Security;
using Syrinex.Direct.CaptureServer.Contract;
using Syrinex.Imaging;
using Syrinex.Direct.DepositGateway;
using Syrinex.Direct.Messaging;
namespace CaptureServerUploadService
{
    public interface IDepositGateway
    {
        bool UseDeviceIdSession { get; }
        string DefaultBranchName { get; }
        /// <summary>
        /// Held on the gateway instead of being passed to each operation, as IBranchProxy does.
        /// </summary>
        UserCredentials Credentials { get; set; }
        void TransmitImagesInfo(Syrinex.Direct.ImageTransmissionInfo imageData, Syrinex.Direct.Common.ImageWrapper[] images);
        void TransmitImages(Syrinex.Direct.Common.TransmitImageWrapper[] transmitImageWrapper);
        void TransmitDeposit(Syrinex.Direct.DepositTransmission depositTransmission);
        void TransmitDepositWithDeviceId(Syrinex.Direct.DepositTransmission depositTransmission,string DeviceId);

        [Obsolete("This method is obselete and no longer required for Direct Branch/Teller to pass data over port 80 (HTTP)")]
        void EstablishSessionWithDeviceId(string deviceId);

        MessageSubmissionStatus TransmitBranchMessage(MessageTransmission message);

        byte[] RetrieveConfiguration();
        /// <summary>
        /// Yields typed MessageTransmission items and takes no branch name, unlike
        /// IBranchProxy.GetMessages, which takes one and returns an XmlNode array.
        /// </summary>
        IEnumerable<MessageTransmission> GetMessages();
        byte[] GetFileBytes(Guid guid);
        /// <summary>
        /// A TimeSpan here, not the int used by IBranchProxy.Timeout.
        /// </summary>
        TimeSpan Timeout { get; set; }

        // This method will download configuration from the host and update it locally.
        // It returns a bool indicating whether the configuration was updated or not.
        bool DownloadConfiguration();

        /// <summary>
        /// The alias in the using directives makes ExceptionEventArgs resolve to the
        /// CaptureServerUploadService type, not to a same-named type from the other imported
        /// namespaces.
        /// </summary>
        event EventHandler<ExceptionEventArgs> ExceptionOccurred;

        CaptureEngineConfiguration EngineConfig { get; }

        /// <summary>
        /// Returns a typed BranchConfiguration for the given branch name, where
        /// IBranchProxy.GetBranchConfiguration returns a single XmlNode and takes no name.
        /// </summary>
        BranchConfiguration GetBranchConfigurationByName(string branchName);
    }
}
