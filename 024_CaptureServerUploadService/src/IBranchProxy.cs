/*
 * Declares the contract for a remote branch endpoint. Callers set Url, Timeout, Credentials and
 * CookieContainer, then call operations that mostly take a UserCredentials argument on each call.
 * Those operations exchange XmlNode documents, byte arrays or wrapper arrays.
 */
using System;
using System.ServiceModel;
using System.Xml;
using Syrinex.Direct.Security;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.CaptureServer.Contract;
using Syrinex.Direct.DepositGateway.Common;
using System.Net;

namespace CaptureServerUploadService
{
    public interface IBranchProxy
    {
        void TransmitMessage(UserCredentials credentials, XmlNode node);
        /// <summary>
        /// Takes a plain user name and password and returns a SecurityTicket, unlike the operations
        /// that carry a UserCredentials argument.
        /// </summary>
        [Obsolete("This method is obselete and no longer required for Direct Branch/Teller to pass data over port 80 (HTTP)")]
        SecurityTicket RetrieveTicket(string user, string password);

        CookieContainer CookieContainer { get; set; }

        ICredentials Credentials { get; set; }

        string Url { get; set; }
        /// <summary>
        /// Sends the transmission info and the images together, while TransmitImages sends only
        /// TransmitImageWrapper items.
        /// </summary>
        void TransmitImagesInfo(UserCredentials credentials, Syrinex.Direct.ImageTransmissionInfo imageInfo, ImageWrapper[] images);

        void TransmitImages(UserCredentials credentials, TransmitImageWrapper[] images);

        void TransmitDeposit(UserCredentials credentials, XmlNode xml);
        /// <summary>
        /// Takes the same payload as TransmitDeposit plus a device identifier string.
        /// </summary>
        void TransmitDepositWithDeviceId(UserCredentials credentials, XmlNode xml, string DeviceId);

        byte[] RetrieveConfiguration(UserCredentials credentials);
        bool UpdateRequired(UserCredentials credentials, System.DateTime lastUpdated);

        XmlNode[] GetMessages(UserCredentials credentials, string branchName);
        byte[] GetFileBytes(UserCredentials credentials, Guid fileId);

        /// <summary>
        /// Declared as an int, whereas IDepositGateway exposes its Timeout as a TimeSpan.
        /// </summary>
        int Timeout { get; set; }
        XmlNode GetBranchConfiguration(UserCredentials credentials);

        [Obsolete("This method is obselete and no longer required for Direct Branch/Teller to pass data over port 80 (HTTP)")]
        void TransmitDeviceId(string ticket, string deviceId, string verification);

        MessageSubmissionStatus TransmitBranchMessage(UserCredentials credentials, XmlNode transmission);

        string GetVersion();

        string ChangeUserPasswordEnhanced(UserCredentials credentials);

    }
}
