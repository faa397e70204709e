/*
 * Adapts the IDepositGateway contract to the deposit-gateway web service clients passed to the
 * constructor. Deposits are serialized to XML, reshaped by BranchProxyCore and sent through
 * DepositWS. Messages go through MessageWS, and health checks are first rebuilt using the cached
 * branch. DownloadConfiguration reads the branch profile named in app settings and, only when its
 * modified date is newer than the last one applied, writes each file directive and then unpacks
 * the configuration zip into the folders the constructor set up. Download failures are raised
 * through ExceptionOccurred instead of being thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Syrinex.Direct.DepositGateway.Services.Clients;
using Syrinex.Direct.DepositGateway.Services;
using Syrinex.Direct.DepositGateway.Services.BranchProxy;
using Syrinex.Direct.DepositGateway.Common;
using Syrinex.Direct.CaptureServer;
using System.Xml;
using Syrinex.Direct.DepositGateway.Configuration;
using System.Configuration;
using Syrinex.Direct.Utility;
using System.IO;
using Syrinex.Direct.Configuration;
using System.Xml.Serialization;
using Syrinex.Direct.Messaging;
using Syrinex.Direct;
using Syrinex.Direct.DepositGateway.Services.DGMessaging;

namespace CaptureServerUploadService
{
    /// <summary>
    /// Carries an exception caught during a configuration download to ExceptionOccurred
    /// subscribers.
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception ex) { Exception = ex; }

        public Exception Exception { get; set; }
    }

    public class GatewayAdapter : IDepositGateway
    {

        #region IDepositGateway Members


        /// <summary>
        /// The DG deposit Web service.
        /// </summary>
        public IDGDeposit DepositWS { get; set; }

        /// <summary>
        /// The DG message Web service.
        /// </summary>
        public IDGMessaging MessageWS { get; set; }

        /// <summary>
        /// The DG configuration Web service.
        /// </summary>
        public IDGConfig ConfigWS { get; set; }

        /// <summary>
        /// The configuration cache.
        /// </summary>
        public CachedConfigurationProvider Cache { get; set; }

        public IBranchProxy BranchProxyWS { get; set; }

        public bool UseDeviceIdSession { get { return false; } }
        /// <summary>
        /// The server call timeout.
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// The user credentials.
        /// </summary>
        public UserCredentials Credentials { get; set; }

        /// <summary>
        /// The engine configuration from the server
        /// </summary>
        public CaptureEngineConfiguration EngineConfig { get; private set; }

        const string DefaultBranch = "Central";

        /// <summary>
        /// Determines the name of the branch.
        /// </summary>
        /// <value>The name of the branch.</value>
        public string DefaultBranchName
        {
            // Returns this constant, whereas DownloadConfiguration takes its branch from the
            // DefaultBranchProfile app setting.
            get { return DefaultBranch; }
        }
        /// <summary>
        /// Transmits the images.
        /// </summary>
        /// <param name="imageData">The image data.</param>
        /// <param name="images">The images.</param>
        public void TransmitImagesInfo(Syrinex.Direct.ImageTransmissionInfo imageData, Syrinex.Direct.Common.ImageWrapper[] images)
        {
            //not used by the integrator
        }

        public void TransmitImages(Syrinex.Direct.Common.TransmitImageWrapper[] transmitImageWrapper)
        {
            //not used by the integrator
        }

        /// <summary>
        /// Transmits the deposit.
        /// </summary>
        /// <param name="depositTransmission">The deposit transmission.</param>
        public void TransmitDeposit(DepositTransmission depositTransmission)
        {
            BranchProxyCore proxy = new BranchProxyCore(Cache);
            // The deposit is serialized to XML and transformed with the caller's identifier, and
            // that identifier is sent again alongside, so Credentials must be set before any
            // deposit is sent.
            XmlDocument x = proxy.TransformTransmission(depositTransmission.ToXml<DepositTransmission>(), Credentials.Identifier, string.Empty, null);
            DepositWS.TransmitDeposit(Credentials.Identifier, x);
        }

        /// <summary>
        /// The device id is ignored, and the deposit follows the same path as TransmitDeposit.
        /// </summary>
        public void TransmitDepositWithDeviceId(DepositTransmission depositTransmission, string DeviceId)
        {
            TransmitDeposit(depositTransmission);
        }

        public void EstablishSessionWithDeviceId(string deviceId)
        {

        }

        /// <summary>
        /// Transmits the message.
        /// </summary>
        /// <param name="message">The message.</param>
        public Syrinex.Direct.Messaging.MessageSubmissionStatus TransmitBranchMessage(Syrinex.Direct.Messaging.MessageTransmission message)
        {
            // A health check is not forwarded as it is: BranchProxyCore builds a
            // BranchHealthCheckMessage from it and from the cached branch named in its content, so
            // that branch must be in Cache.
            if (message.Content is HealthCheckMessage)
            {
                BranchHealthCheckMessage healtCheckMessage = new BranchProxyCore(Cache).CreateHealthCheck(message, Cache.GetBranch(message.Content.BranchName));
                MessageWS.TransmitHealthCheckMessage(healtCheckMessage);
            }
            else
            {
                return MessageWS.TransmitMessage(message);
            }
            // Only the health-check path reaches this line, and it reports Success without reading
            // any status from the service.
            return MessageSubmissionStatus.Success;
        }

        /// <summary>
        /// Retrieves the configuration zip.
        /// </summary>
        public byte[] RetrieveConfiguration()
        {
            return BranchProxyWS.RetrieveConfiguration(Credentials);
        }

        /// <summary>
        /// Gets the messages.
        /// </summary>
        public IEnumerable<MessageTransmission> GetMessages()
        {
            // Requests the ids of New messages at the Branch stage that are bound for the
            // Integrator, with each enum value sent as its integer text. The Branches array is
            // empty, so no branch ids are sent. Because this method is an iterator, no call is
            // made until the caller starts enumerating.
            GetBranchMessageIdsResponse response = MessageWS.GetBranchMessageIds(new GetBranchMessageIdsRequest()
            {
                Branches = new Guid[0],
                Stages = new string[] { ((int)ProcessingStage.Branch).ToString("d") }, //default stage of transmissions coming from the CEBS
                Statuses = new string[] { ((int)MessageStatus.New).ToString("d") },
                Destinations = new string[] { ((int)ProcessingStage.Integrator).ToString("d") }
            });

            // A null id list produces an empty sequence instead of an error.
            if (response.MessageIds != null)
            {
                foreach (Guid msgId in response.MessageIds)
                {
                    // Each id costs one more service call, made only as the caller advances, so a
                    // caller that stops early skips the remaining calls.
                    GetBranchMessageResponse response2 = MessageWS.GetBranchMessage(new GetBranchMessageRequest { MessageId = msgId });
                    yield return response2.Message.SerializeAs<MessageTransmission>();
                }
            }
        }

        /// <summary>
        /// Retrieves a deposit chit file from the deposit gateway
        /// </summary>
        public byte[] GetFileBytes(Guid fileId)
        {
            return BranchProxyWS.GetFileBytes(Credentials, fileId);
        }

        #region ConfigurationConstants
        public const string ReportsDirectiveName = "Reports";
        public const string ResourcesDirectiveName = "Resources";
        public const string ClientZipDirectiveName = "Client.zip";
        public const string ReportsClientSubDir = "Client";
        #endregion

        private string _reportsDir;
        private string _reportsClientDir;
        private string _resourcesDir;
        private string _clientZipPath;
        private ZipFileManager _zipMan;

        /// <summary>
        /// Last modified date of the profile that was applied. MinValue means nothing has been
        /// applied yet, so the first profile that carries a date triggers a full download.
        /// </summary>
        DateTime _configLastUpdated = DateTime.MinValue;
        /// <summary>
        /// Downloads the configuration file from the server
        /// </summary>
        public bool DownloadConfiguration()
        {
            // A missing or empty setting, or an unknown profile, returns false without changing
            // EngineConfig or any file.
            string branchName = ConfigurationManager.AppSettings["DefaultBranchProfile"];
            if (string.IsNullOrEmpty(branchName))
            {
                return false;
            }

            BranchProfile branch = ConfigWS.GetBranchProfileByName(branchName);
            if (branch == null)
            {
                return false;
            }

            // LastModifiedDate is nullable. A null date makes the lifted comparison false, so the
            // profile counts as unchanged and the method returns false. An equal or older date
            // also returns false, so repeated calls repeat the work only after the server copy
            // changes.
            if (_configLastUpdated < branch.LastModifiedDate)
            {
                // EngineConfig and the stored date are updated before any file is fetched, so a
                // file that fails later is not retried on the next call.
                EngineConfig = branch.CaptureEngineConfiguration;
                _configLastUpdated = branch.LastModifiedDate.Value;

                foreach (FileDirective file in EngineConfig.FileDirectives)
                {
                    // Each file is written to DestinationPath combined with Name; for example,
                    // "cfg" and "a.xml" give "cfg\a.xml".
                    string filePath = Path.Combine(file.DestinationPath, file.Name);

                    // A failure on one file is raised as ExceptionOccurred and the loop moves on
                    // to the next file. A null byte array is skipped without any event.
                    try
                    {
                        byte[] bytes = GetFileBytes(file.FileId);
                        if (bytes != null)
                            File.WriteAllBytes(filePath, bytes);
                    }
                    catch (Exception ex)
                    {
                        if (ExceptionOccurred != null)
                            ExceptionOccurred(this, new ExceptionEventArgs(ex));
                    }
                }
                // The zip is fetched after all file directives, and true is returned even when
                // some files failed.
                DownloadConfigurationZip();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Unzips into a table that maps each path to its bytes, clears the reports folder and then
        /// saves every entry. A null download raises ExceptionOccurred and changes nothing on disk.
        /// </summary>
        private void DownloadConfigurationZip()
        {
            byte[] bytes = RetrieveConfiguration();

            if (bytes != null)
            {
                Hashtable table = _zipMan.Unzip(bytes);

                try
                {
                    // Deleting the whole reports tree removes files that are missing from the new
                    // zip. Any error here is swallowed, so the save step still runs.
                    if (Directory.Exists(_reportsDir))
                        Directory.Delete(_reportsDir, true);
                }
                catch
                {
                }
                foreach (string path in table.Keys)
                {
                    ZipFileManager.Save(path, (byte[])table[path]);
                }
            }
            else
                if (ExceptionOccurred != null)
                    ExceptionOccurred(this, new ExceptionEventArgs(new Exception("Null Config File")));
        }

        public BranchConfiguration GetBranchConfigurationByName(string branchName)
        {
            return ConfigWS.GetClientBranchConfiguration(branchName);
        }

        public GatewayAdapter(UserCredentials credentials, IDGDeposit depositWS, IDGConfig configWS, IDGMessaging messagingWS,
            CachedConfigurationProvider cache, IBranchProxy branchProxyWS, CaptureEngineInstallSettings installSettings)
        {
            // Starts non-null, so EngineConfig can be read before the first successful download.
            EngineConfig = new CaptureEngineConfiguration();

            Credentials = credentials;
            DepositWS = depositWS;
            MessageWS = messagingWS;
            ConfigWS = configWS;
            Cache = cache;
            BranchProxyWS = branchProxyWS;


            // Each directive is built from its name and the install's ConfigurationDirectory, and
            // it is registered with _zipMan before any unzip. The reports path is derived here so
            // that DownloadConfigurationZip can clear it.
            _zipMan = new ZipFileManager();
            ZipDirective reports = new ZipDirective(ReportsDirectiveName, installSettings.ConfigurationDirectory);
            _reportsDir = Path.Combine(reports.CopyToDirectory, reports.Name);
            _reportsClientDir = Path.Combine(_reportsDir, ReportsClientSubDir);
            _zipMan.Directives.Add(reports);

            ZipDirective resources = new ZipDirective(ResourcesDirectiveName, installSettings.ConfigurationDirectory);
            _resourcesDir = Path.Combine(resources.CopyToDirectory, resources.Name);
            _zipMan.Directives.Add(resources);

            ZipDirective clientZip = new ZipDirective(ClientZipDirectiveName, installSettings.ConfigurationDirectory);
            _zipMan.Directives.Add(clientZip);
            _clientZipPath = Path.Combine(clientZip.CopyToDirectory, clientZip.Name);

        }
        #endregion

        #region IDepositGateway Members

        /// <summary>
        /// Every raise checks for null first, so when nothing is subscribed the caught exceptions
        /// are dropped without a trace.
        /// </summary>
        public event EventHandler<ExceptionEventArgs> ExceptionOccurred;

        #endregion
    }
}
