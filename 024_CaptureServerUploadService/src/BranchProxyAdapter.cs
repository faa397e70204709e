/*
 * Wraps an IBranchProxy web service so that most outgoing calls carry the stored credentials and
 * first pass through a serialized password check. That check may rotate the service password and
 * write the new one back to the config file and the engine cache. DownloadConfiguration drives the
 * configuration path: it asks the branch whether an update is needed, then fetches and saves the
 * branch configuration. It next pulls each file directive's bytes, then downloads the
 * configuration zip and unpacks it. EngineConfig is filled only by DownloadConfiguration, and
 * EstablishSessionWithDeviceId reads its port, so a download must run before device-id sessions
 * are opened.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Web.Services.Protocols;
using System.Xml;
using System.Linq;
using System.Xml.Serialization;
using System.Security.Cryptography;

using Syrinex.Direct;
using Syrinex.Direct.Common;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.CaptureServer;
using Syrinex.Direct.DepositGateway;
using Syrinex.Direct.DepositGateway.Common;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Security;
using Syrinex.Direct.Utility;
using System.IO;
using System.Threading;
using System.Configuration;
using System.Reflection;
using Syrinex.Direct.CaptureServer.Contract;
using CaptureGroupConstraint = Syrinex.Direct.CaptureGroupConstraint;

namespace CaptureServerUploadService
{
	/// <summary>
	/// Concreate adapter class for BranchProxy services.
	/// </summary>
	public class BranchProxyAdapter : IDepositGateway
	{
        public const string ReportsDirectiveName = "Reports";
        public const string ResourcesDirectiveName = "Resources";
        public const string ClientZipDirectiveName = "Client.zip";
        public const string ReportsClientSubDir = "Client";

        private string _reportsDir;
        private string _reportsClientDir;
        private string _resourcesDir;
        private string _clientZipPath;

        /// <summary>
        /// Holds the three zip directives added in the constructor; DownloadConfigurationZip unzips
        /// the configuration bytes through it.
        /// </summary>
        ZipFileManager _zipMan;
        BranchConfiguration _branchConfig;
        /// <summary>
        /// Serializes the password check in ChangeUserPasswordEnhanced across concurrent calls on
        /// this adapter.
        /// </summary>
        ReaderWriterLock _passwordCheckLock = new ReaderWriterLock();

        private CaptureServerManager ServerManager;

		private string PasswordEncryptString = "PASSWORD_ENCRYPT_KEY_PLACEHOLDER";

        /// <summary>
        /// Resolves to branchProxy.config in the folder of the executing assembly; CodeBase is a
        /// URI, so it is turned into a local path first.
        /// </summary>
        private string BranchProxyPath = Path.Combine(
            Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath),
             "branchProxy.config");

        /// <summary>
        /// The running application domain's config file; UpdateConfig checks and toggles section
        /// protection on this file.
        /// </summary>
        private string CaptureServerUploadServiceConfigPath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="credentials">User Credentials.</param>
		public BranchProxyAdapter(UserCredentials credentials,
			CaptureEngineInstallSettings installSettings,
			IBranchProxy proxy, CaptureServerManager serverManager)
		{
			Credentials = credentials;
			Proxy = proxy;

            ServerManager = serverManager;
			
            _zipMan = new ZipFileManager();

            // Each directive is rooted at the install configuration directory, and its
            // CopyToDirectory plus Name gives the folder or file its content belongs to. The
            // reports path is kept so DownloadConfigurationZip can wipe that folder before
            // extracting.
            ZipDirective r =
                new ZipDirective(ReportsDirectiveName, installSettings.ConfigurationDirectory);
            _reportsDir = Path.Combine(r.CopyToDirectory, r.Name);
            _reportsClientDir = Path.Combine(_reportsDir, ReportsClientSubDir);
            _zipMan.Directives.Add(r);

            r =
                new ZipDirective(ResourcesDirectiveName, installSettings.ConfigurationDirectory);
            _resourcesDir = Path.Combine(r.CopyToDirectory, r.Name);
            _zipMan.Directives.Add(r);

            r =
                new ZipDirective(ClientZipDirectiveName, installSettings.ConfigurationDirectory);
            _zipMan.Directives.Add(r);
            _clientZipPath = Path.Combine(r.CopyToDirectory, r.Name);
        }
		
		public IBranchProxy Proxy { get; set; }
		public UserCredentials Credentials { get; set; }
        public bool UseDeviceIdSession { get { return true; } }
        public CaptureEngineConfiguration EngineConfig { get; private set; }

		private BranchConfiguration BranchConfig
		{
			get
			{
				// Loaded lazily from the server manager and cached; if that returns null, the load
				// is tried again on the next access. DownloadConfiguration replaces the cached
				// value after a successful download.
				if (_branchConfig == null) _branchConfig = ServerManager.GetConfiguration();
				return _branchConfig;
			}
		}

        public string DefaultBranchName
        {
            get
            {
                // Reads the field rather than BranchConfig, so it stays empty until some other
                // path has loaded a configuration.
                string result = string.Empty;
                if (_branchConfig != null)
                {
                    result = _branchConfig.DefaultBranchName;
                }
                return result;
            }
        }

        public event EventHandler<ExceptionEventArgs> ExceptionOccurred;

        public TimeSpan Timeout
        {
            // The proxy keeps the timeout as whole milliseconds, so the setter truncates
            // fractions; for example, 2.7 ms becomes 2.
            get { return TimeSpan.FromMilliseconds(Proxy.Timeout); }
            set { Proxy.Timeout = (int)value.TotalMilliseconds; }
        }

		#region Proxy Implementation

		/// <summary>
		/// Transmits an Xml message to the branch.
		/// </summary>
		/// <param name="xmlNode">Xml message.</param>
		public void TransmitMessage(XmlNode xmlNode)
		{	
			// Like the other public calls here, it rejects null credentials and then runs the
			// password check, which may replace Credentials.Password. Only then does it call the
			// proxy with the current credentials.
			ThrowHelper.ThrowIfNull(Credentials, "Credentials");
            ChangeUserPasswordEnhanced();
			Proxy.TransmitMessage(Credentials, xmlNode);
		}

		/// <summary>
		/// Transmits an Xml message to the branch and skips Image tranmssion.
		/// </summary>
		/// <param name="imageData">Image Transmission Info.</param>
		/// <param name="images">Image Wrapper Array to skip.</param>
		public void TransmitImagesInfo(ImageTransmissionInfo imageData, Syrinex.Direct.Common.ImageWrapper[] images)
		{
			ThrowHelper.ThrowIfNull(Credentials, "Credentials");
            ChangeUserPasswordEnhanced();
			// Images are mapped to proxy wrapper types before sending; a null array throws from
			// Select before the proxy is reached.
			Proxy.TransmitImagesInfo(Credentials, imageData, images.Select(w => w.ToProxyType()).ToArray());
		}

		/// <summary>
		/// Transmits a images wrapper to the branch.
		/// </summary>
		/// <param name="transmitImageWrapper">Image Wrappers To send.</param>
		public void TransmitImages(Syrinex.Direct.Common.TransmitImageWrapper[] transmitImageWrapper)
		{
			ThrowHelper.ThrowIfNull(Credentials, "Credentials");
            ChangeUserPasswordEnhanced();
			Proxy.TransmitImages(Credentials, transmitImageWrapper.Select(w => w.ToProxyType()).ToArray());
		}

		/// <summary>
		/// This transmits a deposit to the branch.
		/// </summary>
		/// <param name="depositTransmission">Deposit Transmission To Transmit To the Branch.</param>
		public void TransmitDeposit(DepositTransmission depositTransmission)
		{
			ThrowHelper.ThrowIfNull(Credentials, "Credentials");
            ChangeUserPasswordEnhanced();
			Proxy.TransmitDeposit(Credentials, depositTransmission.ToXml());
		}

        #region AFSPBATCH-16765 Begin Use this method when Device Id session is available

        /// <summary>
        /// This transmits a deposit to the branch.
        /// </summary>
        /// <param name="depositTransmission">Deposit Transmission To Transmit To the Branch.</param>
        public void TransmitDepositWithDeviceId(DepositTransmission depositTransmission, string DeviceId)
        {
            ThrowHelper.ThrowIfNull(Credentials, "Credentials");
            ChangeUserPasswordEnhanced();
            try
            {
                Proxy.TransmitDepositWithDeviceId(Credentials, depositTransmission.ToXml(), DeviceId);
            }
            catch (SoapException)
            {
                // A SOAP fault leads to opening a fresh device-id session, after which the deposit
                // is resent through plain TransmitDeposit. A second fault is not caught here and
                // reaches the caller.
                EstablishSessionWithDeviceId(DeviceId);
                Proxy.TransmitDeposit(Credentials, depositTransmission.ToXml());
            }
        }

        /// <summary>
        /// We need device id session to upload deposit without losing files.
        /// With the device id session, BE can upload deposit files without locking one another upon processing request.
        /// </summary>
        /// <param name="deviceId"></param>
        public void EstablishSessionWithDeviceId(string deviceId)
        {
            ThrowHelper.ThrowIfNull(Credentials, "Credentials");
            ChangeUserPasswordEnhanced();
            // A new cookie container drops any earlier session cookies, so the ticket and the
            // device id bind to a fresh server session.
            Proxy.CookieContainer = new CookieContainer();
            SecurityTicket returnTicket = Proxy.RetrieveTicket(Credentials.Identifier, Credentials.Password);
            // The device id goes over the non-SSL port read from EngineConfig, so
            // DownloadConfiguration must have set EngineConfig first. The hash sent alongside it
            // is an HMACSHA1 of the device id computed from the returned ticket.
            using (ServiceAsHttpOnly<IBranchProxy> sendOnly = new ServiceAsHttpOnly<IBranchProxy>(Proxy, EngineConfig.NoSslPort))
            {
                sendOnly.Service.TransmitDeviceId(returnTicket.Ticket, deviceId,
                                                             returnTicket.ComputeHash<HMACSHA1>(deviceId));
            }
        }
        #endregion AFSPBATCH-16765 End Use this method when Device Id session is available

		/// <summary>
		/// Transmits a branch message.
		/// </summary>
		/// <param name="message">Branch Message for Transmission.</param>
		/// <returns></returns>
		public MessageSubmissionStatus TransmitBranchMessage(MessageTransmission message)
		{
			ThrowHelper.ThrowIfNull(Credentials, "Credentials");
            ChangeUserPasswordEnhanced();
			return Proxy.TransmitBranchMessage(Credentials, message.ToXml());
		}
		
		/// <summary>
		/// Retrieves File Configuration
		/// </summary>
		/// <returns></returns>
		public byte[] RetrieveConfiguration()
		{
			ThrowHelper.ThrowIfNull(Credentials, "Credentials");
            ChangeUserPasswordEnhanced();
			return Proxy.RetrieveConfiguration(Credentials);
		}

        /// <summary>
        /// Gets a value indicating whether an update is required.
        /// </summary>
        /// <param name="lastUpdated">Last updated date.</param>
        /// <returns>Update required flag.</returns>
        public bool UpdateRequired(DateTime lastUpdated)
        {
            ThrowHelper.ThrowIfNull(Credentials, "Credentials");
            ChangeUserPasswordEnhanced();
            return Proxy.UpdateRequired(Credentials, lastUpdated);
        }

		/// <summary>
		/// Gets Messages from the Branch.
		/// </summary>
		/// <returns></returns>
		public System.Collections.Generic.IEnumerable<MessageTransmission> GetMessages()
		{
			ThrowHelper.ThrowIfNull(Credentials, "Credentials");
            ChangeUserPasswordEnhanced();
			// Deserialization is deferred: each returned XML node becomes a MessageTransmission
			// only as the caller enumerates, so a malformed node throws at that point rather than
			// here.
			return Proxy.GetMessages(Credentials, string.Empty).Select(xml => xml.SerializeAs<MessageTransmission>());
		}

		/// <summary>
		/// Gets Bytes for GUID.
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public byte[] GetFileBytes(Guid guid)
		{
			ThrowHelper.ThrowIfNull(Credentials, "Credentials");
            ChangeUserPasswordEnhanced();
			return Proxy.GetFileBytes(Credentials, guid);
		}

        // PBatch 16619
        private void ChangeUserPasswordEnhanced()
        {
            try
            {
                // Lock out other threads while retrieving and writing a password, that way 50 different items
                // don't all try and generate a new BranchProxy password at the same time. Time out if we can't get
                // a lock in 20 seconds.
                _passwordCheckLock.AcquireWriterLock(20000);
               
                try
                {
                    Trace("Validating capture server upload service user password");
                    // A non-empty result means the server issued a new password; null or empty
                    // leaves the current credentials unchanged.
                    string newPassword = Proxy.ChangeUserPasswordEnhanced(Credentials);
                    if (!string.IsNullOrEmpty(newPassword))
                    {
                        Trace("Password for capture server upload service is changed.");
                        // PBatch 23652 Update to stored credentials
                        Credentials.Password = newPassword;

                        // The config file receives the decrypted password, while the gatekeeper
                        // and install settings receive the value exactly as the server returned
                        // it.
                        string decryptedPassword =
                            EncryptDecryptPassword.GetDecryptedPassword(Credentials.Identifier,
                            Credentials.Password);
                        UpdateConfig(Credentials.Identifier, decryptedPassword);

                        CaptureEngineCache cache = CaptureEngineCache.Instance;
                        // Without a cache or gatekeeper the in-memory update is skipped, but the
                        // config file has already been rewritten.
                        if (cache != null && cache.GateKeeper != null)
                        {
                            cache.GateKeeper.UpdateServiceUserPassword(newPassword);
                            cache.InstallSettings.BranchProxyPassword = newPassword;
                        }
                        
                    }
                }
                finally
                {
                    // IMPORTANT This will ALWAYS release the writer lock after aquire.
                    _passwordCheckLock.ReleaseWriterLock();
                }
            }
            catch (Exception e)
            {
                // Any failure, including a lock timeout or a config write error, is only traced,
                // so callers carry on with whatever credentials they hold.
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
        }

        private void UpdateConfig(string userName, string password)
        {
            string configSectionName = "branchProxyConfig";

            // If the section is encrypted with protected configuration, it is decrypted for the
            // write and re-encrypted afterwards, so a protected file stays protected.
            bool wasUsingAspProtection =
                ProtectConfiguration.IsConfigEncrypted(CaptureServerUploadServiceConfigPath, configSectionName);

            if (wasUsingAspProtection)
            {
                ProtectConfiguration.UnprotectConfigFile(CaptureServerUploadServiceConfigPath, configSectionName);
            }

            // The stored value is "identifier,password"; for example, identifier svc1 with
            // password abc gives "svc1,abc".
            ConfigHelper.UpdateConfig("branchProxyConfig", "Credentials", String.Format("{0},{1}", userName, password));

            if (wasUsingAspProtection)
            {
                ProtectConfiguration.ProtectConfigFile(CaptureServerUploadServiceConfigPath, configSectionName);
            }

        }

		/// <summary>
		/// Gets Branch Configuration.
		/// </summary>
		/// <returns></returns>
		private BranchConfiguration GetBranchConfiguration()
		{
			ThrowHelper.ThrowIfNull(Credentials, "Credentials");
			// Unlike the public calls, this one skips the password check and relies on credentials
			// refreshed by an earlier call.
			XmlNode node = Proxy.GetBranchConfiguration(Credentials);
            // local-name() matches the element whatever XML namespace the response uses.
            XmlNode compressedNode = node.SelectSingleNode("//*[local-name()='CompressedBranchConfiguration']");
            if (compressedNode != null)
            {
                //PBatch 19499 Need to uncompress Branch Configuration
                Hashtable compressed = new ZipFileManager().Unzip(Convert.FromBase64String(compressedNode.InnerText), false);
                using (StringReader sr = new StringReader(System.Text.Encoding.UTF8.GetString((byte[])compressed["CompressedBranchConfiguration"])))
                {

                    XmlSerializer serializer = new XmlSerializer(typeof(BranchConfiguration));
                    BranchConfiguration bc = serializer.Deserialize(sr) as BranchConfiguration;
                    return bc;
                }
            }
            else
            {
                // Uncompressed responses are deserialized straight from the returned node.
                return node.SerializeAs<BranchConfiguration>();
            }
		}

        /// <summary>
        /// Gets Branch Configuration.
        /// </summary>
        /// <returns></returns>
        public BranchConfiguration GetBranchConfigurationByName(string branchName)
        {
            return GetBranchConfiguration();
        }


        /// <summary>
        /// Writes to trace listeners.
        /// </summary>
        /// <param name="message">Message being log to listeners.</param>
        public static void Trace(string message)
        {
            // For example, "Update saved." is written as "UploadService::Update saved." to both
            // the console and the trace listeners.
            string formattedMessage = String.Format("UploadService::{0}", message);
            Console.WriteLine(formattedMessage);
            System.Diagnostics.Trace.WriteLine(formattedMessage);
        }


        #endregion 

		/// <summary>
		/// Downloads Configuration from the branch.
		/// </summary>
		/// <returns></returns>
		public bool DownloadConfiguration()
		{
			if (IsUpdateRequired())
            {
				BranchConfiguration config = GetBranchConfiguration();
				if(config != null)
                {
                    if (config.BranchProfile != null && config.BranchProfile.CaptureEngineConfiguration != null)
                    {
                        EngineConfig = config.BranchProfile.CaptureEngineConfiguration;
                        ServerManager.SqlCommandTimeout = EngineConfig.SqlCommandTimeout;
                        // Each directive's file is fetched by id and written to its destination
                        // folder. A failed fetch or write is logged and skipped, leaving the other
                        // files and the rest of the download unaffected.
                        foreach (FileDirective fileDirective in EngineConfig.FileDirectives)
                        {
                            string target = Path.Combine(fileDirective.DestinationPath, fileDirective.Name);
                            try
                            {
                                byte[] data = GetFileBytes(fileDirective.FileId);
                                File.WriteAllBytes(target, data);
                            }
                            catch (Exception catchException)
                            {
                                System.Diagnostics.Trace.WriteLine(catchException.ToString(), "Debug");
                            }
                        }
                    }

				    Trace("Saving configuration update...");
				    // The configuration is persisted and cached even when its profile carries no
				    // engine configuration, in which case EngineConfig keeps its earlier value.
				    ServerManager.SetConfiguration(config);
				    Trace("Update saved.");
				    _branchConfig = config;
				}
				// The zip download runs whenever an update was required, even if the branch
				// configuration came back null.
				DownloadConfigurationZip();

                // PBatch 17978
                CaptureEngineCache.Instance.Clear();

                // True tells the caller a refresh happened and the engine cache has been cleared.
                return true;
			}
            else
            {
                // With no update needed, EngineConfig is filled once from the stored
                // configuration, so later calls such as EstablishSessionWithDeviceId have a port
                // to use.
                if (EngineConfig == null)
                {
                    BranchConfiguration c = ServerManager.GetConfiguration();
                    if (c != null)
                    {
                        EngineConfig = c.BranchProfile.CaptureEngineConfiguration;
                    }
                }
            }
			return false;
		}

		private bool IsUpdateRequired()
		{
			// With no stored configuration, MinValue is sent as the last update date. Both the
			// default and a failed check yield true, so an unreachable server still triggers a
			// download attempt.
			DateTime lastUpdated = DateTime.MinValue;
			bool required = true;
			try
			{
				if (BranchConfig != null) lastUpdated = BranchConfig.LastUpdated;
				required = UpdateRequired(lastUpdated);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString(), "Debug");
				required = true;
			}
			return required;
		}

		private void DownloadConfigurationZip()
		{
			// These static caches are cleared so their next use reloads from the newly extracted
			// files.
			CaptureItemType.AvailableItemTypes = null;
			VirtualItem.AvailableTemplates = null;
			CaptureGroupConstraint.AvailableConstraints = null;

			Trace("Downloading zip...");
			byte[] configurationBytes = RetrieveConfiguration();

			if (configurationBytes != null)
			{
                Hashtable configTable = _zipMan.Unzip(configurationBytes);

                try
                {
                    // The reports folder is removed before extraction so reports no longer in the
                    // zip do not linger. Deletion errors are ignored, and extraction continues
                    // over whatever remains.
                    if (Directory.Exists(_reportsDir)) Directory.Delete(_reportsDir, true);
                }
                catch {}

                foreach (string fileName in configTable.Keys)
                {
                    // Each unzipped entry is written out under its entry name.
                    ZipFileManager.Save(fileName, (byte[])configTable[fileName]);
                    Trace("Saved " + fileName);
                }
			}
			else
			{
				// Missing configuration bytes are reported through the event rather than thrown,
				// and DownloadConfiguration still returns true.
				if(ExceptionOccurred != null) 
                    ExceptionOccurred(this, new ExceptionEventArgs(new Exception("Null Config File")));
			}
		}

	}
}
