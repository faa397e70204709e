/*
 * Signs a branch user in and wires the capture session. Initialize validates the credentials and
 * then builds, in order, the engine adapter, the configuration, the cache-backed data repository
 * with its offline queue, the item analyzer and the registration. Most other members forward to
 * Adapter, GateKeeper or PrivilegeManager, so they need a successful Initialize first.
 * PasteRequested reorders captured items and reports the outcome through PasteCompleted. Dispose
 * also disposes the analyzer.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using Syrinex.Direct.Branch.ClientService;
using Syrinex.Direct.Client;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Imaging;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// The branch client's capture manager: signs the user in against the capture engine and joins
    /// the engine adapter, the per-user configuration, the run repository (with the client agent as
    /// its offline queue), the item analyzer and the client registration.
    /// </summary>
    public class BranchManager : CaptureManagerBase
    {
        public BranchManager()
        {
            // Initialize copies this value onto the adapter, so it has to be set before sign-in.
            OriginApplication = DirectClientApplication.BRANCH;
        }

        public event EventHandler VirtualItemCompleted;
        public event CaptureItemCutPasteEventHandler PasteCompleted;

        public BranchClientInstallSettings InstallSettings { get; set; }
        public bool AutoParseTransactions { get; set; }
        public Image SplashImage { get; set; }
        public CaptureEngineAdapter Adapter { get; private set; }
        public BranchUser User { get; private set; }
        public IBranchPrivilegeManager PrivilegeManager { get; private set; }
        public BranchConfigurationRepository Configs { get; private set; }

        /// <summary>
        /// Hides the base property with a typed view. The getter casts whatever the base holds, so
        /// it returns null before Initialize and throws if a different repository type was
        /// assigned.
        /// </summary>
        public new BranchDataRepository DataRepository
        {
            get { return (BranchDataRepository)base.DataRepository; }
            set { base.DataRepository = value; }
        }

        public BranchClientRegistration ClientRegistration
        {
            // Returns the value stored at the end of Initialize, which is null when this client
            // has no registration.
            get { return RegistrationManager.ClientRegistration; }
        }

        /// <summary>Where support extractions are written: Support under the configuration folder.</summary>
        public string SupportDirectory
        {
            // CreateDirectory returns the existing folder or creates a missing one, so every read
            // touches the file system.
            get { return Directory.CreateDirectory(Path.Combine(InstallSettings.ConfigurationPath, "Support")).FullName; }
        }

        /// <summary>
        /// Validates the user with the engine (or the offline credential cache), then loads the
        /// user's configuration, the repositories, the analyzer and the cached registration. A
        /// refused user throws ApplicationException with the status text.
        /// </summary>
        public override UserInfo Initialize(string username, string pwd)
        {
            // Each sign-in builds a new adapter and replaces the one from an earlier call.
            Adapter = CaptureEngineAdapter.FromInstallSettings(InstallSettings);
            Adapter.Username = username;
            Adapter.Password = pwd;
            Adapter.OriginApplication = OriginApplication;
            var gateKeeper = new BranchGateKeeper(Adapter) { CacheDirectory = InstallSettings.ConfigurationPath };
            // GateKeeper is stored before validation, so ChangeUserPassword later uses this same
            // gatekeeper.
            GateKeeper = gateKeeper;
            UserInfo info = gateKeeper.ValidateCredentials(username, pwd);
            // A refused user throws here, after Adapter and GateKeeper were replaced but before
            // User, PrivilegeManager and Configs change.
            if (info.Status != UserStatus.Successful)
                throw new ApplicationException(GetUserStatusExceptionText(info.Status));
            Adapter.User = info;
            User = new BranchUser { Name = username, Password = pwd, Info = info };
            PrivilegeManager = new BranchPrivilegeManager(User, this);

            Configs = new BranchConfigurationRepository(Adapter, InstallSettings);
            // BranchConfig is read only after PopulateConfigurations has filled it.
            Configs.PopulateConfigurations();
            BranchConfiguration branch = Configs.BranchConfig;
            BranchClientSettings settings = branch.BranchProfile.BranchClientSettings;
            Adapter.NoSslPort = branch.BranchProfile.CaptureEngineConfiguration.NoSslPort;
            Adapter.MaxConnections = settings.CaptureEngineConnections;
            // The setting is in milliseconds; for example, 30000 gives a 30-second timeout.
            Adapter.Timeout = TimeSpan.FromMilliseconds(settings.CaptureEngineConnectionTimeout);
            Adapter.UseVirtualConnection = settings.UseVirtualConnection;
            ConfigDirectory = InstallSettings.ConfigurationPath;
            // The chained assignment points all four cache paths at the single DataCachePath.
            LocalCachePath = LocalDataCachePath = CommonDataCachePath = CommonCachePath = InstallSettings.DataCachePath;
            ImageFileProviderBase.DefaultDirectory = InstallSettings.DataCachePath;
            // The client agent makes the same call with the same DirectConfig when it starts.
            ClientUploadManager.SetStatics(branch.DirectConfig);

            DataProtectionEntropy = "DATA_PROTECTION_ENTROPY_PLACEHOLDER";
            var cache = new ClientCacheManager
            {
                CachePath = InstallSettings.DataCachePath,
                EnableDataProtection = branch.DeviceConfiguration.EnableDataProtection,
                // The agent's ClientUploadRepository reads the same cache with this entropy.
                DataProtectionEntropy = "<CACHE_DATA_PROTECTION_ENTROPY>",
                CacheLifeDays = settings.CacheDurationDays,
                AllowOfflineRunSubmit = settings.AllowOfflineRunSubmit
            };
            // The repository wraps the cache built above and receives the client settings before
            // it is published.
            var repository = new BranchDataRepository(Adapter, cache);
            repository.SetConfig(settings);
            DataRepository = repository;
            repository.OfflineRepository = new SafeRepositoryFactory().Create(this);
            // This runs after the adapter is configured, so the analyzer shares that adapter and
            // copies its timeout.
            ItemAnalyzer = new CaptureEngineItemAnalyzer(branch.DeviceConfiguration, Adapter, new BackgroundDispatcher())
            {
                ClientSettings = settings,
                Timeout = Adapter.Timeout
            };

            DeviceConfiguration = ConfigurationConverter.ToDeviceConfiguration(branch.DeviceConfiguration, null, branch.IqaConfiguration);
            var registration = new RegistrationManager(this);
            // IsRegistered is checked first, so a missing registration gives null instead of a
            // read.
            RegistrationManager.ClientRegistration = registration.IsRegistered() ? registration.ReadRegistration() : null;
            return info;
        }

        public override PasswordChangeInfo ChangeUserPassword(string userName, string oldPwd, string newPwd)
        {
            PasswordChangeInfo info = GateKeeper.ChangeUserPassword(userName, oldPwd, newPwd);
            // The stored password is updated only on a confirmed change and only after a sign-in,
            // so User keeps working credentials.
            if (info.PasswordChangeState == PasswordChangeState.Changed && User != null)
                User.Password = newPwd;
            return info;
        }

        public override string GetEmail(string username)
        {
            // The username argument is not used; the adapter's signed-in user applies.
            return Adapter.GetEmail();
        }

        public override void AddEmailNotificationForResetAndChangePword(string username, string newPassword, string email)
        {
            Adapter.AddEmailNotificationForResetAndChangePword(newPassword, email);
        }

        /// <summary>True when the user holds the privilege or a second user approves it now.</summary>
        public bool CheckUserPrivilege(string privilege)
        {
            // Passes null as the second argument.
            return PrivilegeManager.CheckUserPrivilege(privilege, null);
        }

        public bool IsPrivilegeAvailableToUser(string privilege)
        {
            return PrivilegeManager.IsPrivilegeAvailableToUser(privilege);
        }

        public bool IsConnectionAvailable()
        {
            return Adapter.TryPing();
        }

        public bool IsUpdateAvailable()
        {
            return Adapter.IsUpdateAvailable();
        }

        public MessageSubmissionStatus SubmitMessage(ApprovalAuditMessage message)
        {
            return DataRepository.SubmitMessage(message);
        }

        public override VirtualItem AddVirtualItem(string itemTypeName, Syrinex.EvvaDex.Currency amount, StringDictionary dictionary, int idx)
        {
            VirtualItem item = base.AddVirtualItem(itemTypeName, amount, dictionary, idx);
            // Raised only after the base call returns; if it throws, the event does not fire.
            VirtualItemCompleted?.Invoke(this, EventArgs.Empty);
            return item;
        }

        /// <summary>
        /// Moves the cut item in front of the paste target (to the end without one), taking the
        /// sequence that an insert there would take, and reports the paste.
        /// </summary>
        public void PasteRequested(object sender, CaptureItemCutPasteEventArgs e)
        {
            // The clone is taken before the list changes, so the reported arguments keep every
            // field except Type.
            var done = (CaptureItemCutPasteEventArgs)e.Clone();
            try
            {
                // Removing the item first makes IndexOf match the final positions: for [A,B,C]
                // with A cut and pasted before C, the list becomes [B,C], idx is 1 and the result
                // is [B,A,C]; with no target, idx is 2 and A is appended.
                e.Items.Remove(e.CutItem);
                int idx = e.PasteBeforeItem == null ? e.Items.Count : e.Items.IndexOf(e.PasteBeforeItem);
                // The sequence is recomputed only when the list is the current run's Items
                // (compared by reference) and is not empty after the removal.
                if (Run != null && e.Items == Run.Items && e.Items.Count > 0)
                    e.CutItem.CaptureSequence = GetInsertSequence(idx, DeviceConfiguration.SequenceConfiguration.Increment);
                e.Items.Insert(idx, e.CutItem);
                done.Type = CaptureItemCutPasteEventType.PasteCompleted;
            }
            catch (Exception ex)
            {
                Auditor.LogError(ex);
                // Any failure is logged, and the event still fires, with the error type.
                done.Type = CaptureItemCutPasteEventType.PasteError;
            }
            // This is raised outside the try, so an exception in a handler reaches the caller.
            PasteCompleted?.Invoke(this, done);
        }

        /// <summary>Also stops the analyzer this manager started, so no result of its run reaches a closed window.</summary>
        public override void Dispose()
        {
            // The base is disposed first; the analyzer is then disposed only if it implements
            // IDisposable.
            base.Dispose();
            (ItemAnalyzer as IDisposable)?.Dispose();
        }
    }
}
