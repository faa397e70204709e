/*
 * Client-side adapter that turns branch operations into requests to the capture engine service,
 * attaching caller credentials to most of them. FromInstallSettings chooses between a WCF channel
 * and a SOAP client from the install settings, and the constructor wraps each client it creates in
 * a MethodLogger-based proxy that fills in the registered client id and maps SOAP faults to
 * CommunicationException. Most operations call ThrowIfNoConnection, open a client with
 * Channel.Create inside a using block, send one request built with GetCredentials, and return the
 * response Value. Connected, UseVirtualConnection and _nextRetry hold the shared connection state:
 * a failed Ping moves _nextRetry ahead, and while virtual connection is on, guarded calls fail at
 * once until that time passes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Xml;
using Syrinex.Direct.Branch.Properties;
using Syrinex.Direct.CaptureServer.Contract;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Imaging;
using Syrinex.Direct.Security;
using Syrinex.Direct.Utility;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Common;
using System.Security.Principal;

namespace Syrinex.Direct.Branch
{
    [DebuggerDisplay("Username={Username} OriginApplication={OriginApplication} MaxConnections={MaxConnections} User={User} Timeout={Timeout} UseVirtualConnection={UseVirtualConnection}")]
    public partial class CaptureEngineAdapter : IEngineAdapter, IDisposable
    {
        /// <summary>
        /// Created lazily, once, by ServiceSemaphor; it stays null until that property is first
        /// read with MaxConnections of at least 1.
        /// </summary>
        private Semaphore _wsSemaphore;
        /// <summary>
        /// Read only when ServiceSemaphor first builds the semaphore, so changing it after that has
        /// no effect on the semaphore's size.
        /// </summary>
        private int _maxConnections = 10;
        private string _username;
        private string _password;
        /// <summary>
        /// DateTime.MinValue means no wait is pending. Ping and SetNextRetry write it, and
        /// ThrowIfNoConnection compares it with DateTime.Now.
        /// </summary>
        private DateTime _nextRetry = DateTime.MinValue;
        private bool _useVirtualConnection;
        /// <summary>
        /// Sent as the origin application in every credentials object that GetCredentialsToValidate
        /// builds.
        /// </summary>
        private DirectClientApplication _origin = DirectClientApplication.BRANCH;
        private UserInfo _user;

        public static bool UseConnectionSecurity = false;
        
        /// <summary>
        /// The factory is handed this adapter, so the client it builds can read adapter settings
        /// such as Timeout.
        /// </summary>
        public CaptureEngineAdapter(IFactory<CaptureEngineAdapter, IBranchCaptureServiceClient> encryptedChannel)
        {
            // Read by the factories from FromInstallSettings each time a client is built, so a
            // Timeout change affects only clients created after it.
            Timeout = TimeSpan.FromMinutes(1);
            // Each Channel.Create runs this lambda, which builds a new client from
            // encryptedChannel and wraps it in a ClientProxy, so every call goes through the
            // proxy's client-id and exception handling.
            Channel = AbstractFactory.Create(() => new ClientProxy(encryptedChannel.Create(this)).GetTransparentProxy() as IBranchCaptureServiceClient);
            // Starts connected; when Connected is set to false, every call that checks
            // ThrowIfNoConnection throws until it is set back to true.
            Connected = true;
        }

        /// <summary>
        /// Builds the adapter from install settings: any connection type except HttpsAndHttp uses a
        /// WCF ChannelFactory, and HttpsAndHttp uses the SOAP client.
        /// </summary>
        public static CaptureEngineAdapter FromInstallSettings(BranchClientInstallSettings settings)
        {
            if (settings.CaptureEngineService.ConnectionType != ServiceConnectionType.HttpsAndHttp)
            {
                // A client endpoint with this name in system.serviceModel/client takes precedence;
                // without one, the binding and URL come from the install settings.
                var encryptedChanelName = "CaptureEngineService";
                var c = ConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;

                // The one ChannelFactory built here is shared by every channel this adapter
                // creates later.
                var serviceFactory = (c.Endpoints.OfType<ChannelEndpointElement>().FirstOrDefault(end => end.Name == encryptedChanelName) != null) ? 
                    new ChannelFactory<IBranchCaptureServiceClient>(encryptedChanelName) : 
                    new ChannelFactory<IBranchCaptureServiceClient>(settings.CaptureEngineService.CreateBinding(), new EndpointAddress(settings.CaptureEngineService.Url));                
                
                // Channels authenticate with the current process's default network credentials.
                serviceFactory.Credentials.Windows.ClientCredential = CredentialCache.DefaultNetworkCredentials;
                // Only the Https type lowers the impersonation level to Anonymous; other WCF types
                // keep the factory's default level.
                if (settings.CaptureEngineService.ConnectionType == ServiceConnectionType.Https)
                    serviceFactory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Anonymous;

                // The lambda reads a.Timeout when each channel is created, so each channel gets
                // the adapter's Timeout as it stands at that moment.
                return new CaptureEngineAdapter(AbstractFactory.Create((CaptureEngineAdapter a) => (IBranchCaptureServiceClient)new CEClient(serviceFactory.CreateChannel(a.Timeout))));
            }
            else
            {
                // An empty or null URL is filled from the application's default setting. This
                // writes into the passed settings object, so the caller sees the filled URL
                // afterwards.
                if (string.IsNullOrEmpty(settings.CaptureEngineService.Url))
                {
                    settings.CaptureEngineService.Url =
                        Properties.Settings.Default.Syrinex_Direct_Branch_CaptureEngineSoap_CaptureEngine;
                }
                // The SOAP client takes its timeout in milliseconds; the default one-minute
                // Timeout becomes 60000.
                return new CaptureEngineAdapter(AbstractFactory.Create((CaptureEngineAdapter a) => 
                    (IBranchCaptureServiceClient)new CaptureEngineSoapClient { Url = settings.CaptureEngineService.Url, Timeout = (int)a.Timeout.TotalMilliseconds }));
            }
        }

        public int NoSslPort { get; set; }

        protected IFactory<IBranchCaptureServiceClient> Channel { get; set; }
        protected IFactory<ICaptureEngineServiceHttpOnlyClient> OpenChannel { get; set; }

        public Boolean Connected { get; set; }

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public DirectClientApplication OriginApplication
        {
            get { return _origin; }
            set { _origin = value; }
        }

        public int MaxConnections
        {
            get { return _maxConnections; }
            set { _maxConnections = value; }
        }

        public UserInfo User
        {
            get { return _user; }
            set { _user = value; }
        }


        public TimeSpan Timeout { get; set; }

        public bool UseVirtualConnection
        {
            get { return _useVirtualConnection; }
            set { _useVirtualConnection = value; }
        }

        /// <summary>
        /// Throws VirtualConnectionException when Connected is false, or when virtual connection is
        /// on and the retry time is still ahead. For example, after a Ping fails at 10:00:00,
        /// guarded calls throw until 10:01:10; with UseVirtualConnection off, only Connected
        /// matters.
        /// </summary>
        private void ThrowIfNoConnection()
        {
            if ((_useVirtualConnection && DateTime.Now < _nextRetry) || !Connected)
                throw new VirtualConnectionException("Virtual Connection Unavailable.");
        }

        /// <summary>
        /// Lets callers set the retry time directly, apart from the 70-second delay that Ping
        /// applies.
        /// </summary>
        public void SetNextRetry(DateTime time)
        {
            _nextRetry = time;
        }

        /// <summary>
        /// Sends one item's XML together with its images for registration and analysis under the
        /// default branch name.
        /// </summary>
        public virtual void RegisterImagesAndAnalyze(PhysicalItem item, TransmitImageWrapper[] imageWrappers)
        {
            ThrowIfNoConnection();
            // Every CaptureSequence and OriginalCapSequence element, matched by local name so any
            // namespace qualifies, is set to 0 in the XML that is sent.
            var xml = item.ToXmlElement();
            foreach (var captureSequenceNode in xml.SelectNodes(
                "descendant::*[local-name() = 'CaptureSequence'] | descendant::*[local-name() = 'OriginalCapSequence']"))
            {
                ((XmlNode) captureSequenceNode).InnerText = "0";
            }
            using (var client = Channel.Create())
            {
                client.RegisterImagesAndAnalyze(
                    new RegisterImagesAndAnalyzeRequest(xml, imageWrappers, CaptureRun.DefaultBranchName, GetCredentials()));
            }
        }

        /// <summary>
        /// Unlike most operations here, it makes no connection check; Channel.Use runs the call on
        /// a client and returns its result.
        /// </summary>
        public virtual GetAnalysisResponse GetAnalysis(Guid[] itemIds)
        {
            return Channel.Use(client => client.GetAnalysis(new GetAnalysisRequest { ItemIds = itemIds, Credentials = GetCredentials() }));
        }

        /// <summary>
        /// Converts the message XML nodes the server returns into MessageTransmission objects; it
        /// makes no connection check.
        /// </summary>
        public MessageTransmission[] GetClientMessages()
        {
            using (var client = Channel.Create())
            {
                return client.GetMessages(new GetMessagesRequest(CaptureRun.DefaultBranchName, GetCredentials())).Value.FromXmlNodes<MessageTransmission>().ToArray();
            }
        }

        public int GetClientMessageCount()
        {
            using (var client = Channel.Create())
            {
                return client.GetMessagesCount(new GetMessagesCountRequest(CaptureRun.DefaultBranchName, GetCredentials())).Value;
            }
        }

        /// <summary>
        /// The returned XML is deserialized into a BranchClientRegistration. This call makes no
        /// connection check, so it can run before any Ping.
        /// </summary>
        public BranchClientRegistration RegisterBranchClient(string name, Guid branchId, Guid scannerId)
        {
            using (var client = Channel.Create())
            {
                var request = new RegisterClientRequest(GetCredentials(), name, branchId, scannerId);
                return client.RegisterClient(request).Value.SerializeAs<BranchClientRegistration>();
            }
        }

        public void MarkRunsForUpload(string[] branches)
        {
            using (var client = Channel.Create())
            {
                client.MarkRunsForUpload(new MarkRunsForUploadRequest(GetCredentials(), branches));
            }
        }

        /// <summary>
        /// Uses the same service operation as MarkRunsForUpload, selecting by one branch and its
        /// cash drawers instead of a list of branches.
        /// </summary>
        public void MarkRunsForUploadByCashDrawer(string branch, string[] cashDrawers)
        {
            using (var client = Channel.Create())
            {
                client.MarkRunsForUpload(new MarkRunsForUploadRequest(GetCredentials(), branch, cashDrawers));
            }
        }

        public BranchConfiguration GetBranchConfiguration()
        {
            using (var client = Channel.Create())
            {
                return
                    client.GetBranchConfiguration(new GetBranchConfigurationRequest(GetCredentials())).Value.SerializeAs
                        <BranchConfiguration>();
            }
        }

        public bool UpdateRequired(DateTime lastUpdated)
        {
            using (var client = Channel.Create())
            {
                var request = new UpdateRequiredRequest(lastUpdated, GetCredentials());
                return client.UpdateRequired(request).Value;
            }
        }

        public XmlNode SubmitEndOfDay(string branchName, Guid branchId, DateTime processingDate)
        {
            using (var client = Channel.Create())
            {
                var request = new SubmitEndOfDayRequest(branchName, branchId, processingDate, GetCredentials());
                return client.SubmitEndOfDay(request).Value;
            }
        }

        public bool CheckEndOfDaySubmitted(DateTime processingDate, string branchName)
        {
            using (var client = Channel.Create())
            {
                var request = new CheckEndOfDaySubmittedRequest(processingDate, branchName, GetCredentials());
                return client.CheckEndOfDaySubmitted(request).Value;
            }
        }

        public Guid[] GetAvailableRunIds()
        {
            ThrowIfNoConnection();
            using (var client = Channel.Create())
            {
                return client.GetAvailableRunIds(new GetAvailableRunIdsRequest(GetCredentials())).Value;
            }
        }

        public Guid[] GetAvailableForCancelRunIds()
        {
            ThrowIfNoConnection();
            using (var client = Channel.Create())
            {
                var request = new GetAvailableForCancelRunIdsRequest(GetCredentials());
                return client.GetAvailableForCancelRunIds(request).Value;
            }
        }

        /// <summary>
        /// Returns null when the server sends no run XML; otherwise deserializes it and prepares
        /// its items through BuildClientInstance.
        /// </summary>
        public CaptureRun GetCaptureRun(Guid runId)
        {
            ThrowIfNoConnection();
            using (var client = Channel.Create())
            {
                var response = client.GetCaptureRunXmlFromGuid(new GetCaptureRunXmlFromGuidRequest(runId, GetCredentials()));
                return response.Value == null ? null : BuildClientInstance(response.Value, this);
            }
        }

        /// <summary>
        /// Returns null for null XML and also for XML that fails to deserialize or prepare; that
        /// failure is logged through Auditor, not thrown.
        /// </summary>
        public static CaptureRun BuildClientInstance(XmlNode runXml, CaptureEngineAdapter adapter)
        {
            if (runXml == null)
                return null;
            try
            {
                CaptureRun run;
                runXml.FromXmlNode(out run);
                // Done after deserialization so that every item of the run is set up for
                // client-side image access.
                BuildClientInstance(run, adapter);
                return run;
            }
            catch (Exception ex)
            {
                Auditor.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// Sets each item from run.GetAllItems to take its images through a provider built from the
        /// item, run and adapter, marks its image stage as Recognition, and assigns its
        /// data-protection entropy string.
        /// </summary>
        public static void BuildClientInstance(CaptureRun run, CaptureEngineAdapter adapter)
        {
            foreach (CaptureItemBase item in run.GetAllItems())
            {
                item.ImageProvider = GetProviderForServerItem(item, run, adapter);
                item.ImageStage = ProcessingStage.Recognition;
                item.DataProtectionEntropy = "DATA_PROTECTION_ENTROPY_PLACEHOLDER";
            }
        }
        
        /// <summary>
        /// The status enum is sent as its integer value; includeImageInfo is passed to the server
        /// unchanged.
        /// </summary>
        public CaptureRunInfo[] GetReviewableCaptureRunInfos(CaptureRunReviewStatus status, DateTime processingDate, string branch, bool includeImageInfo)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new GetReviewableCaptureRunsInfoRequest((int)status, processingDate, branch, GetCredentials(), includeImageInfo);
                return client.GetReviewableCaptureRunsInfo(request).Value;
            }
        }

        /// <summary>
        /// Runs whose XML fails to build are left out rather than failing the whole call: if the
        /// server returns five run nodes and one cannot be deserialized, the collection holds four
        /// runs.
        /// </summary>
        public CaptureRunCollection GetReviewableCaptureRuns(CaptureRunReviewStatus status, DateTime processingDate, string branch)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var response =
                    client.GetReviewableCaptureRuns(new GetReviewableCaptureRunsRequest((int) status, processingDate,
                                                                                       branch, GetCredentials()));
                var list = new CaptureRunCollection();
                foreach (var runXml in response.Value)
                {
                    CaptureRun run = BuildClientInstance(runXml, this);
                    if (run != null)
                        list.Add(run);
                }
                return list;
            }
        }

        public byte[] GetConfigurationZip()
        {
            ThrowIfNoConnection();
            using (var client = Channel.Create())
            {
                var request = new GetConfigurationZipRequest(GetCredentials());
                return client.GetConfigurationZip(request).Value;
            }
        }

        public Guid GetGroupRunId(Guid groupId)
        {
            ThrowIfNoConnection();
            using (var client = Channel.Create())
            {
                var request = new GetGroupRunIdRequest(groupId, GetCredentials());
                return client.GetGroupRunId(request).Value;
            }
        }

        public byte[] GetImageBytes(Guid itemId, ImageType type)
        {
            ThrowIfNoConnection();
            using (var client = Channel.Create())
            {
                var request = new GetImageBytesRequest(itemId, type, GetCredentials());
                return client.GetImageBytes(request).Value;
            }
        }

        /// <summary>
        /// The item, its ParentGroup and that group's ParentRun are checked for null before
        /// anything is sent, because the request needs the run's Id and ProcessingDate.
        /// </summary>
        public CaptureItemAnalysis GetItemAnalysis(PhysicalItem item)
        {
            ThrowIfNoConnection();

            ThrowHelper.ThrowIfNull(item, "item");
            ThrowHelper.ThrowIfNull(item.ParentGroup, "item.ParentGroup");
            ThrowHelper.ThrowIfNull(item.ParentGroup.ParentRun, "item.ParentGroup.ParentRun");

            //on client (teller)
            WaitOne();
            // AddOne runs in the finally block, so it is paired with WaitOne even when building
            // the request or the service call throws.
            try
            {
                var request = new GetItemAnalysisRequest(
                                                XmlFactory.ToXmlElement(item), 
                                                item.ParentGroup.ParentRun.Id,
                                                item.ParentGroup.ParentRun.ProcessingDate,
                                                GetCredentials()
                                            );

                using (var client = Channel.Create())
                {
                    var response = client.GetItemAnalysis(request);
                    // The response XML is deserialized into a CaptureItemAnalysis.
                    return response.Value.FromXmlNode<CaptureItemAnalysis>();
                }
            }
            finally
            {
                AddOne();
            }
        }

        public Guid GetItemRunId(System.Guid itemId)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new GetItemRunIdRequest(itemId, GetCredentials());
                return client.GetItemRunId(request).Value;
            }
        }

        /// <summary>
        /// Maps the server's lock response code: Success returns, NoMatchFound throws
        /// ArgumentException naming runId, and AlreadyReleased throws ApplicationException. Any
        /// other code returns without throwing.
        /// </summary>
        public void LockCaptureRun(Guid runId, bool locked)
        {
            ThrowIfNoConnection();

            // The request, including credentials, is built before a client is opened.
            var request = new LockCaptureRunRequest(runId, locked, GetCredentials());
            using (var client = Channel.Create())
            {
                var response = client.LockCaptureRun(request).Value;
                switch (response)
                {
                    case LockCaptureRunResponseCodes.Success:
                        return;
                    case LockCaptureRunResponseCodes.NoMatchFound:
                        throw new ArgumentException(string.Format("Query for guid {0} returned no results", runId), "runId");
                    case LockCaptureRunResponseCodes.AlreadyReleased:
                        throw new ApplicationException(string.Format("Unable to modify capture run {0}. Run has already been released to the Gateway", runId));
                }
            }
        }

        /// <summary>
        /// Returns true on success and clears the retry time, so virtual-connection checks pass
        /// again. On failure it sets the retry time 70 seconds ahead and rethrows the original
        /// exception.
        /// </summary>
        public bool Ping()
        {
            try
            {
                using (var client = Channel.Create())
                {
                    client.Ping();
                }
                _nextRetry = DateTime.MinValue;
                return true;
            }
            catch
            {
                _nextRetry = DateTime.Now.AddSeconds(70); //the webservice will sometimes hang for 60seconds waiting for a timout
                throw;
            }
        }

        /// <summary>
        /// Gives the same retry-time side effects as Ping but turns any exception into false.
        /// </summary>
        public bool TryPing()
        {
            try
            {
                return Ping();
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void RegisterImages(TransmitImageWrapper[] images)
        {
            ThrowIfNoConnection();
            using (var client = Channel.Create())
            {
                client.RegisterImages(new RegisterImagesRequest(images, CaptureRun.DefaultBranchName, GetCredentials()));
            }
        }

        public void RegisterRun(CaptureRun run)
        {
            ThrowIfNoConnection();
            var xml = run.ToXmlElement();
            using (var client = Channel.Create())
            {
                client.RegisterRun(new RegisterRunRequest(xml, GetCredentials()));
            }
        }

        /// <summary>
        /// Builds credentials for the logged-in adapter user: Username and Password, the current
        /// Windows account name, and an empty teller user.
        /// </summary>
        private CaptureEngineUserCredentials GetCredentials()
        {
            return GetCredentialsToValidate(Username, Password, WindowsIdentity.GetCurrent().Name, string.Empty);
        }

        /// <summary>
        /// The password is encrypted with the user name as its key before it is placed in the
        /// credentials. The assembly versions from AssemblyVersionBuilder.Shapshot and the machine
        /// name are attached as well.
        /// </summary>
        private CaptureEngineUserCredentials GetCredentialsToValidate(string userName, string password, string windowsUser, string tellerUser)
        {
            return new CaptureEngineUserCredentials(userName, GetEncryptedPassword(userName, password), windowsUser, tellerUser, OriginApplication)
                {
                    Versions = AssemblyVersionBuilder.Shapshot.Select(kv => kv.ToGenericPair()).ToArray(),
                    MachineName = Environment.MachineName
                };
        }

        /// <summary>
        /// Throws LockedRunException carrying the run id whenever the server's response code is
        /// anything other than Transmitted.
        /// </summary>
        public void TransmitRun(CaptureRun run)
        {
            ThrowIfNoConnection();
            using (var client = Channel.Create())
            {
                // Credentials are attached after the request is built from the run.
                var request = TransmitRunRequest.FromCaptureRun(run).With(c => c.Credentials = GetCredentials());
                if (client.TransmitRun(request).Value != TransmitRunResponseCodes.Transmitted)
                    throw new LockedRunException(run.Id.ToString());
            }
        }

        /// <summary>
        /// Sends the items for the given run id and makes no connection check.
        /// </summary>
        public void TransmitItems(IEnumerable<CaptureItemBase> items, Guid runId)
        {
            using (var client = Channel.Create())
            {
                client.TransmitItems(new TransmitItemRequest(runId, items) { Credentials = GetCredentials() });
            }
        }

        /// <summary>
        /// First builds the close request from the run and the current credentials. If that throws
        /// MissingMethodException, it asks the server for a ticket for the run on the same client
        /// and builds the request from that ticket instead.
        /// </summary>
        public void CloseTransmission(CaptureRun run)
        {
            using (var client = Channel.Create())
            {
                CloseTransmissionRequest request = null;
                try
                {
                    request = CloseTransmissionRequest.FromRun(run, GetCredentials());
                }
                catch (MissingMethodException)
                {
                    var response = client.GetTicket(new GetTicketRequest() { RunId = run.Id, Credentials = GetCredentials() });
                    var ticket = response.Value;
                    request = CloseTransmissionRequest.FromRun(run, ticket);
                }
                client.CloseTransmission(request);
            }
        }
        
        public  void SubmitCaptureRun(CaptureRun run)
        {
            ThrowIfNoConnection();
            using(var client = Channel.Create())
            {
                client.SubmitCaptureRun(new SubmitCaptureRunRequest{RunXml = run.ToXmlElement(), Credentials = GetCredentials()});
            }
        }

        /// <summary>
        /// The server's response value is cast to int before it is returned.
        /// </summary>
        public int SubmitMessage(System.Xml.XmlElement xml)
        {
            ThrowIfNoConnection();
            using (var client = Channel.Create())
            {
                return (int)client.SubmitMessage(new SubmitMessageRequest(xml, GetCredentials())).Value;
            }
        }

        /// <summary>
        /// A false result from the server becomes LockedRunException with the run id.
        /// </summary>
        public void UpdateCaptureRun(CaptureRun run)
        {
            ThrowIfNoConnection();
            var request = new UpdateCaptureRunRequest(run.ToXmlElement(), GetCredentials());
            using (var client = Channel.Create())
            {
                if (!client.UpdateCaptureRun(request).Value)
                    throw new LockedRunException(run.Id.ToString());
            }
        }

        /// <summary>
        /// The three cancel updates below share one pattern: send the id and flag, then return the
        /// server's integer result.
        /// </summary>
        public int UpdateGroupCancel(Guid groupId, bool isCancelled)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new UpdateGroupCancelRequest(groupId, isCancelled, GetCredentials());
                return client.UpdateGroupCancel(request).Value;
            }
        }

        public int UpdateItemCancel(Guid itemId, bool isCancelled)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new UpdateItemCancelRequest(itemId, isCancelled, GetCredentials());
                return client.UpdateItemCancel(request).Value;
            }
        }

        public int UpdateRunCancel(Guid runId, bool isCancelled)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new UpdateRunCancelRequest(runId, isCancelled, GetCredentials());
                return client.UpdateRunCancel(request).Value;
            }
        }

        /// <summary>
        /// Checks the given user's credentials rather than the adapter's own. The password is
        /// encrypted with that user's name, and the teller user is passed through as given.
        /// </summary>
        public UserInfo ValidateCredentials(string userName, string password, string windowsUser, string tellerUser)
        {
            ThrowIfNoConnection();
            
            var credentials = GetCredentialsToValidate(userName, password, windowsUser, tellerUser);

            using (var client = Channel.Create())
            {
                var request = new ValidateCredentialsRequest(credentials);
                return client.ValidateCredentials(request).Value;
            }
        }

        public string GetEmail()
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new GetEmailRequest(GetCredentials());
                return client.GetEmail(request).Value;
            }
        }

        /// <summary>
        /// Returns true whenever the service call does not throw; the call's result is not read.
        /// </summary>
        public bool AddEmailNotificationForResetAndChangePword(string pword, string email)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new AddEmailNotificationForResetAndChangePwordRequest(GetCredentials(),pword , email);
                client.AddEmailNotificationForResetAndChangePword(request);
                return true;
            }
        }

        /// <summary>
        /// Creates a user while authenticating as a separate adapter account instead of the
        /// logged-in Username. The new user's password is encrypted with the new user name only
        /// when it is non-empty; null or empty passes through unchanged.
        /// </summary>
        public UserInfo CreateUserEx(string userName, string passwd, string adapterUserName, string adapterPasswd, string defaultBranch)
        {
            ThrowIfNoConnection();
            if (!string.IsNullOrEmpty(passwd))
            {
                passwd = EncryptDecryptPassword.GetEncryptedPassword(userName, passwd);
            }
            
            var credentials = GetCredentialsToValidate(adapterUserName, adapterPasswd, WindowsIdentity.GetCurrent().Name, string.Empty);

            using (var client = Channel.Create())
            {
                var request = new CreateUserRequest(userName, credentials, defaultBranch, passwd);
                return client.CreateUser(request).Value;
            }
        }
        
        /// <summary>
        /// Like CreateUserEx, but authenticates with the adapter's own credentials.
        /// </summary>
        public UserInfo CreateUser(string userName, string password, string defaultBranch)
        {
            ThrowIfNoConnection();

            if (!string.IsNullOrEmpty(password))
            {
                password = EncryptDecryptPassword.GetEncryptedPassword(userName, password);
            }

            using (var client = Channel.Create())
            {
                var request = new CreateUserRequest(userName, GetCredentials(), defaultBranch, password);
                return client.CreateUser(request).Value;
            }
        }
        
        /// <summary>
        /// The server returns the generated password encrypted; it is decrypted without a user name
        /// before it is returned.
        /// </summary>
        public string GeneratePassword(UserScope userScope)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new GeneratePasswordRequest(userScope, GetCredentials());
                return EncryptDecryptPassword.GetDecryptedPasswordWithoutUserName(client.GeneratePassword(request).Value);
            }
        }

        /// <summary>
        /// Sends only the user name and the old password, encrypted with the user name as key, with
        /// no adapter credentials.
        /// </summary>
        public string ChangeUserPasswordEnhanced(string userName, string oldPassword)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new ChangeUserPasswordEnhancedRequest(userName, EncryptDecryptPassword.GetEncryptedPassword(userName, oldPassword));
                return client.ChangeUserPasswordEnhanced(request).Value;
            }
        }

        /// <summary>
        /// Both passwords are encrypted with the same user name as key, and no adapter credentials
        /// are sent.
        /// </summary>
        public PasswordChangeInfo ChangeUserPassword(string userName, string oldPassword, string newPassword)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new ChangeUserPasswordRequest(userName, GetEncryptedPassword(userName, oldPassword), GetEncryptedPassword(userName, newPassword));
                return client.ChangeUserPassword(request).Value;
            }
        }
        
        /// <summary>
        /// Tries every value of ImageType and keeps each wrapper that NewImageWrapper does not
        /// return as null, so the array is empty when no type gives one.
        /// </summary>
        public static ImageWrapper[] GetNewImageWrappers(CaptureItemBase item, CaptureRun run)
        {
            var images = new List<ImageWrapper>();
            ImageWrapper newImage = null;

            foreach (ImageType t in Enum.GetValues(typeof(ImageType)))
            {
                newImage = ImageWrapper.NewImageWrapper(item, t);
                if (newImage != null)
                    images.Add(newImage);
            }

            return images.ToArray();
        }

        /// <summary>
        /// The report comes back as a DataSet; ExecuteSubReport below takes an id instead of an
        /// institution name.
        /// </summary>
        public DataSet ExecuteReport(string reportName, DateTime startDate, DateTime endDate, string branchName, string institutionName)
        {
            ThrowIfNoConnection();
            using (var client = Channel.Create())
            {
                var request = new ExecuteReportRequest(reportName, startDate, endDate, branchName, institutionName, GetCredentials());
                return client.ExecuteReport(request).Value;
            }
        }

        public DataSet ExecuteSubReport(string reportName, Guid id, DateTime startDate, DateTime endDate, string branchName)
        {
            ThrowIfNoConnection();
            using (var client = Channel.Create())
            {
                var request = new ExecuteSubReportRequest(reportName, id, startDate, endDate, branchName, GetCredentials());
                return client.ExecuteSubReport(request).Value;
            }
        }

        /// <summary>
        /// Network failures, including SOAP faults that ClientProxy turns into
        /// CommunicationException, are logged as warnings and reported as no update available. The
        /// connection check sits outside the try, so VirtualConnectionException still reaches the
        /// caller.
        /// </summary>
        public bool IsUpdateAvailable()
        {
            ThrowIfNoConnection();
            try
            {
                using (var client = Channel.Create())
                {
                    var request = new IsUpdateAvailableRequest(GetCredentials());
                    return client.IsUpdateAvailable(request).Value;
                }
            }
            catch (WebException e)
            {
                Auditor.LogEvent(e.ToString(), EventLogEntryType.Warning);
                return false;
            }
            catch (CommunicationException e)
            {
                Auditor.LogEvent(e.ToString(), EventLogEntryType.Warning);
                return false;
            }
        }

        /// <summary>
        /// On network or communication failure the version is reported as compatible, so an
        /// unreachable server does not cause the client to be rejected.
        /// </summary>
        public bool IsVersionCompatible(string version)
        {
            ThrowIfNoConnection();
            try
            {
                using (var client = Channel.Create())
                {
                    var request = new IsVersionCompatibleRequest(version, GetCredentials());
                    return client.IsVersionCompatible(request).Value;
                }
            }
            catch (WebException e)
            {
                Auditor.LogEvent(e.ToString(), EventLogEntryType.Warning);
                return true;
            }
            catch (CommunicationException e)
            {
                Auditor.LogEvent(e.ToString(), EventLogEntryType.Warning);
                return true;
            }
        }

        /// <summary>
        /// The extracted run XML is deserialized straight into a CaptureRun without the item setup
        /// that BuildClientInstance does.
        /// </summary>
        public CaptureRun ExtractRun(Guid id, DirectClientApplication origin)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new ExtractRunRequest(id, origin, GetCredentials());
                return client.ExtractRun(request).Value.SerializeAs<CaptureRun>();
            }
        }

        public ItemContainer GetGatewayItem(Guid id)
        {
            ThrowIfNoConnection();

            using(var client = Channel.Create())
            {
                var request = new GetGatewayItemRequest(GetCredentials(), id);
                return client.GetGatewayItem(request).Value.SerializeAs<ItemContainer>();
            }
        }

        /// <summary>
        /// Sends no request object or credentials and makes no connection check.
        /// </summary>
        public void StartCarProcess()
        {
            using (var client = Channel.Create())
            {
                client.StartCarProcess();
            }
        }

        public bool HasDefaultBranch(string userName)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new HasDefaultBranchRequest(GetCredentials(), userName);
                return client.HasDefaultBranch(request).Value;
            }
        }

        public LightWeightBranchInstitutionObject GetUserInstitution(string userName)
        {
            ThrowIfNoConnection();
            using (var client = Channel.Create())
            {
                var request = new GetUserInstitutionRequest(GetCredentials(), userName);
                return client.GetUserInstitution(request).Value;
            }
        }

        public bool SetBranchForUser(string userName, string selectedBranch)
        {
            ThrowIfNoConnection();

            using (var client = Channel.Create())
            {
                var request = new SetBranchForUserRequest(GetCredentials(), userName, selectedBranch);
                return client.SetBranchForUser(request).Value;
            }
        }

        /// <summary>
        /// Sends the item XML with the front image and risk configuration, after zeroing the
        /// sequence elements the same way RegisterImagesAndAnalyze does.
        /// </summary>
        public virtual RiskReviewDetails PerformRiskReview(PhysicalItem item,string frontImage, RiskReviewConfiguration riskConfig)
        {
            ThrowIfNoConnection();
            var xml = item.ToXmlElement();
            foreach (var captureSequenceNode in xml.SelectNodes(
                "descendant::*[local-name() = 'CaptureSequence'] | descendant::*[local-name() = 'OriginalCapSequence']"))
            {
                ((XmlNode)captureSequenceNode).InnerText = "0";
            }
            using (var client = Channel.Create())
            {
                return  client.PerformRiskReview(
                    new PerformRiskReviewRequest(xml,frontImage, CaptureRun.DefaultBranchName, riskConfig, GetCredentials())).Value;
            }
        }

        #region UTILITIES

        /// <summary>
        /// Returns null when MaxConnections is below 1. Otherwise it builds the semaphore on first
        /// access with the current MaxConnections and returns that same instance from then on.
        /// </summary>
        private Semaphore ServiceSemaphor
        {
            get
            {
                if (MaxConnections < 1) return null;
                return _wsSemaphore ?? (_wsSemaphore = new Semaphore(MaxConnections));
            }
        }

        private void AddOne()
        {
        }

        private void WaitOne()
        {
        }
                
        /// <summary>
        /// The user name must be set as the shared static SecondaryKey before AESEncrypt runs,
        /// because AESEncrypt is given only the password. The result therefore depends on both the
        /// user name and the password.
        /// </summary>
        public static string GetEncryptedPassword(string userName, string password)
        {
            SymmetricCryptography.SecondaryKey = userName;
            return SymmetricCryptography.AESEncrypt(password);
        }

        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion

        /// <summary>
        /// Interception wrapper around every client the constructor's factory creates; "CE" is the
        /// name passed to MethodLogger.
        /// </summary>
        private class ClientProxy : MethodLogger<IBranchCaptureServiceClient>
        { 

            public ClientProxy(IBranchCaptureServiceClient client)
                : base(client, "CE")
            {
                // SOAP faults are rethrown as CommunicationException, so callers such as
                // IsUpdateAvailable handle SOAP and WCF failures the same way. Other exceptions
                // pass through unchanged.
                ProvideException = ex =>
                {
                    if (ex is System.Web.Services.Protocols.SoapException)
                        return new CommunicationException("Error connecting to IBranchCaptureServiceClient", ex);
                    return ex;
                };
            }

            /// <summary>
            /// Runs before each intercepted call and passes control on to the base implementation
            /// afterwards.
            /// </summary>
            protected override object BeforeInvokeImpl(System.Runtime.Remoting.Messaging.IMethodCallMessage method, string name)
            {
                if (method != null && method.Args != null)
                {
                    // Only the first argument is checked. When it is a CaptureEngineRequest with
                    // an empty ClientId, the registered client's id is filled in; if no
                    // registration exists it stays empty, and a non-empty id is never replaced.
                    var cer = (method.Args.FirstOrDefault() as CaptureEngineRequest);
                    if (cer != null && cer.ClientId == Guid.Empty)
                    {
                        cer.ClientId = RegistrationManager.ClientRegistration != null
                                           ? RegistrationManager.ClientRegistration.ClientId
                                           : Guid.Empty;
                    }
                }
                return base.BeforeInvokeImpl(method, name);
            }

            /// <summary>
            /// Calls run without the caller's synchronization context: Mono's web client resumes
            /// on it, and a call made on the UI thread would wait for itself until it timed out.
            /// </summary>
            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                // The current context is saved so the finally block can put it back, even when the
                // call throws.
                var context = System.Threading.SynchronizationContext.Current;
                System.Threading.SynchronizationContext.SetSynchronizationContext(null);
                try
                {
                    return base.Invoke(msg);
                }
                finally
                {
                    System.Threading.SynchronizationContext.SetSynchronizationContext(context);
                }
            }
        }
        

        #endregion
    }


}
