/*
 * Periodically uploads cached capture runs from a branch client to the engine and reports their
 * status. Each timer tick stops the timer and validates the adapter's credentials, which may
 * rotate a service user's password and write it into the config file. It then builds one
 * ProcessState per data folder: the base install folder plus each isolation subfolder found under
 * both the configuration and data cache paths. These states go to a worker queue bounded by a
 * thread count, and each worker holds a static lock while it uploads ReadyForEngine runs and
 * passes every cached run through the processor list. The timer is re-armed one interval after
 * each tick ends.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Syrinex.Direct.Client;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Imaging;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Utility;
using Syrinex.Imaging;
using System.Reflection;
using System.IO;

namespace Syrinex.Direct.Branch.ClientService
{
  /// <summary>
  /// Owns the timer and the state every ProcessState built by GetWork reads: the adapter with its
  /// credentials, the client liveness map and the temporary storage list.
  /// </summary>
  public class ClientUploadManager
  {
    #region Properties

    public ICredentialProvider CredentialsProvider { get; set; }

    public TemporaryStorageList TempStorageList { get; set; }

    /// <summary>
    /// Last activity time per client id; IsApiClientAlive treats a missing key or DateTime.MinValue
    /// as not alive.
    /// </summary>
    public Dictionary<Guid, DateTime> Clients { get; set; }

    public BranchClientInstallSettings InstallSettings { get; set; }

    public IEngineAdapter Adapter { get; set; }

    public IClientAgentConfiguration Config { get; set; }

    public bool EncryptData { get; set; }

    /// <summary>
    /// When true, GetWork registers folders that have no registration file, and ProcessAllRuns uses
    /// only the stand-alone processor.
    /// </summary>
    public bool StandAloneMode { get; set; }


    private bool _enableHealthCheck = true;
    /// <summary>
    /// Copied into each ProcessState; the default of true adds ClientHealthCheckProcessor whenever
    /// the manager is not in stand-alone mode.
    /// </summary>
    public bool EnableHealthCheck
    {
      get
      {
        return _enableHealthCheck;
      }
      set
      {
        _enableHealthCheck = value;
      }
    }

    private bool _enablePwdPolicy = true;

    /// <summary>
    /// When false, VerifyPasswordStatus returns at once and VerifyAndCreateServiceUser returns true
    /// without validating anything.
    /// </summary>
    public bool EnablePwdPolicy
    {
      get
      {
        return _enablePwdPolicy;
      }
      set
      {
        _enablePwdPolicy = value;
      }
    }

    #endregion

    private Timer _timer;
    /// <summary>
    /// Privilege required both for password rotation and for creating a service user.
    /// </summary>
    private const string ClientUploadServicePrivilege = "Client Upload Service_ClientUploadServiceUser";
    /// <summary>
    /// Matched case-insensitively inside the user name to mark a service user, and appended to
    /// generated service user names.
    /// </summary>
    private const string ServiceUser = "Service User";
    /// <summary>
    /// Only used to log the first ReStart call.
    /// </summary>
    private bool initialized;
    /// <summary>
    /// Gates ProcessReadyForEngineRuns; it starts enabled and is read and written here only through
    /// its locked accessors.
    /// </summary>
    private SyncronizedProperty<bool> _PendingRunUploadEnabled = new SyncronizedProperty<bool>(true);
    /// <summary>
    /// Held while a folder's runs are worked on, so another thread cannot move the shared
    /// ImageFileProviderBase.DefaultDirectory to its own folder meanwhile.
    /// </summary>
    private static readonly object DefaultDirectoryLock = new object();
    /// <summary>
    /// Path of this process's own .config file, which UpdateCredentialInConfig rewrites.
    /// </summary>
    private string ClientUploadServiceConfigPath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

    /// <summary>
    /// Only the repository's Adapter is kept. The timer is created unarmed, so nothing runs until
    /// Start is called.
    /// </summary>
    public ClientUploadManager(IClientAgentConfiguration config, IBranchDataRepository dataRepository, BranchClientInstallSettings installSettings, bool isEncrpyted)
    {
      Config = config;
      Adapter = dataRepository.Adapter;
      InstallSettings = installSettings;
      EncryptData = isEncrpyted;
      this._timer = new Timer(this.OnTimerTick);
      Clients = new Dictionary<Guid, DateTime>();
    }

    public void EnableOfflineUpload(bool enabled)
    {
      _PendingRunUploadEnabled.SetWhileLocked(enabled);
    }

    public void Start()
    {
      Trace("Initializing Upload timer to begin in 60 seconds...");
      // First tick after 60 seconds; OnTimerTick re-arms the timer itself after every tick in any
      // case.
      _timer.Change(TimeSpan.FromSeconds(60), Config.Interval);
    }

    /// <summary>
    /// Called from OnTimerTick's finally block, so the next tick is due a full Interval after the
    /// current one finished. A long pass delays later ticks rather than overlapping them.
    /// </summary>
    public void ReStart()
    {
      if (!initialized)
      {
        Trace("Delay init for timer completed....");
        initialized = true;
      }
      _timer.Change(Config.Interval, Config.Interval);
    }

    public void Stop()
    {
      // A value of -1 for both due time and period disables the timer.
      _timer.Change(-1, -1);
    }

    /// <summary>
    /// The liveness window is RunDelay, with a floor of 600 seconds. Example: a RunDelay of 5
    /// minutes (300 s) uses 600 s, so a client last active 480 s ago is alive and one last active
    /// 660 s ago is not. A RunDelay of 20 minutes widens the window to 1200 s.
    /// </summary>
    private bool IsApiClientAlive(Guid clientId)
    {
      if (!Clients.ContainsKey(clientId))
      {
        Trace(string.Format("Client [{0}] never active.", clientId));
        return false;
      }

      var lastActivated = Clients[clientId];
      if (lastActivated == DateTime.MinValue)
      {
        return false;
      }

      TimeSpan liveness = DateTime.Now.Subtract(lastActivated);
      Trace(String.Format("{0, -20}{1}", "LastActive:", liveness));
      const int FreeAPIDelay = 600;
      double researchDelay = Config.RunDelay.TotalSeconds > FreeAPIDelay ? Config.RunDelay.TotalSeconds : FreeAPIDelay;
      return liveness.TotalSeconds < researchDelay;
    }

    /// <summary>
    /// When both the adapter and install settings exist, the check goes through BranchGateKeeper,
    /// which caches in AgentCred.bin under the configuration folder. Otherwise the adapter
    /// validates directly. Either path calls VerifyPasswordStatus, which may rotate the password
    /// and call Validate again. Returns true only for UserStatus.Validated.
    /// </summary>
    private bool Validate()
    {
      Trace("Validating Credentials...");
      BranchUser user;
      if (Adapter != null && InstallSettings != null)
      {
        user = new BranchUser { Name = Adapter.Username, Password = Adapter.Password };
        BranchGateKeeper gateKeeper = new BranchGateKeeper(Adapter)
        {
          CacheDirectory = InstallSettings.ConfigurationPath,
          CacheFileName = "AgentCred.bin",
          CacheLifeHours = 0
        };

        user.Info = gateKeeper.ValidateCredentials(user.Name, user.Password);
        Trace(String.Format("{0, -20}{1}", "Credentials:", user.Info.Status));
        VerifyPasswordStatus(user.Info);
        return user.Info.Status == UserStatus.Validated;
      }
      user = new BranchUser { Name = Adapter.Username, Password = Adapter.Password };
      user.Info = Adapter.ValidateCredentials(user.Name, user.Password, string.Empty,
        string.Empty);
      VerifyPasswordStatus(user.Info);
      Trace(String.Format("{0, -20}{1}", "Credentials:", user.Info.Status));
      return user.Info.Status == UserStatus.Validated;
    }

    /// <summary>
    /// Rotation needs all of these: the policy enabled, a user name containing ServiceUser, and
    /// ClientUploadServicePrivilege. Only the Expire and Warning states trigger it. Any exception
    /// during rotation is traced and logged but not rethrown.
    /// </summary>
    private void VerifyPasswordStatus(UserInfo userInfo)
    {
      if (!EnablePwdPolicy)
      {
        return;
      }

      if (userInfo != null)
      {
        // The fresh info is stored first so that the privilege check below reads it. When it is
        // null, the previously stored User is checked instead.
        Adapter.User = userInfo;
      }

      if (Adapter.Username.IndexOf(ServiceUser, StringComparison.OrdinalIgnoreCase) < 0)
      {
        return;
      }

      if (!Adapter.User.Privileges.Contains(ClientUploadServicePrivilege))
      {
        return;
      }

      switch (userInfo.PasswordState)
      {
        case PasswordState.Expire:
        case PasswordState.Warning:
          try
          {
            // The returned value goes through GetDecryptedPassword before it becomes the adapter's
            // password. The config is then updated and credentials revalidated so that
            // Adapter.User reflects the new password.
            string pwd = Adapter.ChangeUserPasswordEnhanced(Adapter.Username, Adapter.Password);
            Adapter.Password = EncryptDecryptPassword.GetDecryptedPassword(Adapter.Username, pwd);
            UpdateCredentialInConfig();
            Validate();
          }
          catch (Exception ex)
          {
            Trace(String.Format("Change password failed for user {0}", Adapter.Username));
            Auditor.LogError(ex);
          } 
          break;
      }
    }

    /// <summary>
    /// A protected credentialsConfig section is unprotected for the write and protected again
    /// afterwards, so it keeps its original protection state. Failures are traced and rethrown to
    /// the caller.
    /// </summary>
    private void UpdateCredentialInConfig()
    {
      try
      {
        //check for encrpytion in client service
        const string section = "credentialsConfig";
        const string user = "Credentials";
        bool isEncrpted = ProtectConfiguration.IsConfigEncrypted(ClientUploadServiceConfigPath, section);
        if (isEncrpted)
        {
          ProtectConfiguration.UnprotectConfigFile(ClientUploadServiceConfigPath, section);
        }
        // Stored under the key Credentials as "username,password".
        ConfigHelper.UpdateConfig(section, user, string.Format("{0},{1}", Adapter.Username, Adapter.Password));
        
        if (isEncrpted)
        {
          ProtectConfiguration.ProtectConfigFile(ClientUploadServiceConfigPath, section);
        }
      }
      catch (Exception ex)
      {
        Trace(String.Format("Failed to update credentials in config for user {0}", Adapter.Username));
        Trace(ex.ToString());
        throw;
      }
    }

    /// <summary>
    /// When the current user holds the privilege but is not a service user, this creates a new
    /// service user and switches both the adapter and the config to it. It throws when the
    /// privilege is missing, and returns true in all other cases.
    /// </summary>
    public bool VerifyAndCreateServiceUser()
    {
      if (!EnablePwdPolicy)
      {
        return true; ;
      }

      Validate();
      if (Adapter.User != null && Adapter.User.Privileges != null && Adapter.User.Privileges.Contains(ClientUploadServicePrivilege))
      {
        if (Adapter.Username.IndexOf(ServiceUser, StringComparison.OrdinalIgnoreCase) < 0)
        {
          string machineName = Environment.MachineName;
          string sGuid = Guid.NewGuid().ToString();
          // Machine name, then the last 10 characters of a new GUID, then " Service User".
          // Example: "BRANCH01" and "...4e5f6a7b8c" give "BRANCH014e5f6a7b8c Service User".
          string userName = String.Format("{0}{1} {2}", machineName, sGuid.Substring(sGuid.Length - 10), ServiceUser);
          string password = string.Empty;
          try
          {
            password = Adapter.GeneratePassword(UserScope.SvcManaged);
          }
          catch (Exception e)
          {
            Trace(e.ToString());
            Trace(String.Format("Failed to generate password for user {0}", userName));
            throw;
          }

          try
          {
            // An empty or blank generated password counts as failure before any user is created.
            if (string.IsNullOrWhiteSpace(password))
              throw new ApplicationException(String.Format("Failed to generate password for user {0}", userName));

            Adapter.CreateUser(userName, password, string.Empty);
            Adapter.Username = userName;
            Adapter.Password = password;
            // Validation runs before the config write so Adapter.User already holds the new user's
            // info; the config then keeps the new credentials for later starts.
            Validate();
            UpdateCredentialInConfig();
          }
          catch (Exception e)
          {
            Trace(e.ToString());
            Trace(String.Format("User creation failed for user {0}", userName));
            throw;
          }
        }
      }
      else
      {
        throw new ApplicationException(String.Format(
          "{0} user does not have required privileges to proceed forward.", Adapter.Username));
      }
      return true;
    }

    /// <summary>
    /// Scanner id passed when a folder registers itself in stand-alone mode.
    /// </summary>
    private const string VirtualScannerId = "0BDBA071-8605-4D47-9C07-E7E7571FC2B7";
    /// <summary>
    /// Branch configuration is loaded once and shared by all folders. The Select runs lazily, so
    /// each folder's registration and run-id lookup happens only as DoWork enumerates it, while
    /// earlier states may already be processing.
    /// </summary>
    private IEnumerable<ProcessState> GetWork()
    {
      BranchConfigurationRepository branchConfig = new BranchConfigurationRepository(Adapter, InstallSettings);
      branchConfig.PopulateConfigurations();
      List<BranchClientInstallSettings> dirs = GetIsolationFolders().ToList();
      dirs.Insert(0, InstallSettings); // DataCachePath and ConfigurationPath are the base folders.

      return dirs.Select(settings =>
      {
        BranchClientRegistrationFileReader registrationReader = new BranchClientRegistrationFileReader(settings);
        BranchClientRegistration registration = null;
        // A registration file takes precedence. In stand-alone mode, a missing file is replaced by
        // registering this machine and writing the result. Otherwise an empty registration is
        // used.
        if (registrationReader.CanRead)
        {
          registration = registrationReader.Read();
        }
        else if (StandAloneMode)
        {
          registration = Adapter.RegisterBranchClient(Environment.MachineName, Guid.Empty, new Guid(VirtualScannerId));
          registrationReader.Write(registration);
        }
        else
        {
          registration = new BranchClientRegistration();
        }

        Guid runId = GetRunId(settings);
        bool apiAlive = IsApiClientAlive(registration.ClientId);
        // A client outside its liveness window gets an empty run id, so its last known run is no
        // longer excluded as the current run by GetCachedRuns or IsResearchRun.
        if (registration != null)
        {
          // update the runId if the Client isn't running
          runId = (apiAlive ? runId : Guid.Empty);
        }
        else
        {
          Trace("Registration is null.");
        }
        
        // Resets these shared static tables before each folder's state is built; SetStatics is
        // what fills them.
        CaptureGroupConstraint.AvailableConstraints = null;
        VirtualItem.AvailableTemplates = null;

        // Each state gets its own repository on that folder's data cache path, with data
        // protection and cache duration taken from the configuration loaded above.
        return new ProcessState
        {
          ClientAlive = apiAlive,
          Configuration = this.Config,
          Repository = new ClientUploadRepository(settings.DataCachePath, Adapter, branchConfig.BranchConfig.DeviceConfiguration.EnableDataProtection, branchConfig.BranchConfig.BranchProfile.BranchClientSettings.CacheDurationDays)
          {
            UploadGrayScale = branchConfig.BranchConfig.BranchProfile.BranchClientSettings.UploadGrayscale,
            SelectiveMICR = branchConfig.BranchConfig.BranchProfile.BranchClientSettings.SelectiveMICR,
          },
          CurrentRunId = runId,
          TempStorageList = TempStorageList,
          ClientRegistration = registration,
          InstallSettings = settings,
          StandAloneMode = StandAloneMode,
          EnableHealthCheck = this.EnableHealthCheck,
        };
      });
    }

    /// <summary>
    /// Does nothing when credentials fail validation. The thread count comes from the
    /// ProcessThreads app setting and defaults to 1. Example: a value of 0 logs an error and runs
    /// with 1 thread. The method blocks until the queue signals that processing is complete.
    /// </summary>
    public void DoWork()
    {
      if (!Validate())
        return;
      const string processThreadsKey = "ProcessThreads";
      int processThreadCount = FrameworkHelpers.TryParse(ConfigurationManager.AppSettings, processThreadsKey, 1);
      if (processThreadCount <= 0)
      {
        Auditor.LogError(new ApplicationException(processThreadsKey + " has been misconfigured.  Must be greater than or equal to 1."));
        processThreadCount = 1;
      }

      SemaphoreThreadedQueue<ProcessState> bgQueue = new SemaphoreThreadedQueue<ProcessState>(ProcessWorkForState, processThreadCount);
      AutoResetEvent complete = new AutoResetEvent(false);
      complete.Reset();
      // The handler is attached before anything is queued, so a completion raised while states are
      // still being enqueued is not missed.
      bgQueue.ProcessingComplete += (s, e) => complete.Set();

      Stopwatch stopWatch = new Stopwatch();
      stopWatch.Reset();
      stopWatch.Start();
      Trace(string.Format("Begin queuing work with {0} thread(s).", processThreadCount));
      foreach (ProcessState state in GetWork())
      {
        bgQueue.Enqueue(state);
      }
      // The timer thread waits here; the timer stays stopped until OnTimerTick's finally block
      // runs.
      complete.WaitOne();
      bgQueue.Dispose();
      stopWatch.Stop();
      Trace(String.Format("Queue empty and disposed. {0} ms.", stopWatch.ElapsedMilliseconds));
    }

    /// <summary>
    /// Runs on a queue worker thread. A folder whose cache path does not exist is skipped entirely.
    /// </summary>
    private void ProcessWorkForState(ProcessState state)
    {
      Trace(string.Format("{1,-20}{0}", state.ClientAlive, "ClientAlive:"));
      Trace(string.Format("{1,-20}{0}", state.CurrentRunId, "CurrentRunId:"));
      Trace(string.Format("{1,-20}{0}", state.ClientRegistration != null ? state.ClientRegistration.ClientId.ToString() : "null", "ClientRegistration:"));
      Trace(string.Format("{1,-20}'{0}'", state.Repository.Cache.CachePath, "CachePath:"));
      Trace(string.Format("{1,-20}{0:0.00}(m)", state.Configuration.RunDelay.TotalMinutes, "ResearchDelay:"));

      if (Directory.Exists(state.Repository.Cache.CachePath))
      {
        // Sets a static default directory, which the runs' image providers read. With more than
        // one thread, the lock keeps it this folder's until its runs are done.
        lock (DefaultDirectoryLock)
        {
          ImageFileProviderBase.DefaultDirectory = state.Repository.Cache.CachePath;
          try
          {
            // An error in the ReadyForEngine upload is traced and does not stop the cached-run
            // processing that follows.
            state.ProcessReadyForEngineRuns(_PendingRunUploadEnabled);
          }
          catch (Exception ex)
          {
            Trace("Error uploading ReadyForEngine runs: " + ex);
          }
          // Still inside the lock, because the processors submit runs whose images are read
          // through the default directory set above.
          CaptureRunProcessor.ProcessAllRuns(state);
        }
      }
    }

    /// <summary>
    /// Reads the last run id recorded under the folder's configuration path, disposing the file
    /// object once read.
    /// </summary>
    private Guid GetRunId(BranchClientInstallSettings installSettings)
    {
      using (CurrentRunIdFile idFile = new CurrentRunIdFile(installSettings.ConfigurationPath))
      {
        return idFile.GetLastKnownRunId();
      }
    }

    /// <summary>
    /// Only subfolder names present under both the configuration path and the data cache path
    /// become isolation folders. Example: config has A and B and data has B and C, so only B is
    /// passed to InstallSettings.Isolate.
    /// </summary>
    private IEnumerable<BranchClientInstallSettings> GetIsolationFolders()
    {
      DirectoryInfo configDir = new DirectoryInfo(this.InstallSettings.ConfigurationPath);
      IEnumerable<string> configDirs = configDir.GetDirectories().Select(d => d.Name);
      DirectoryInfo dataDir = new DirectoryInfo(this.InstallSettings.DataCachePath);
      IEnumerable<string> dataDirs = dataDir.GetDirectories().Select(d => d.Name);

      return configDirs.Join(dataDirs, n => n, n => n, (i, o) => i).Select(isolationDir => this.InstallSettings.Isolate(isolationDir));
    }

    #region TimerProcessed

    /// <summary>
    /// Any exception from DoWork is traced and logged, and the finally block re-arms the timer
    /// whether or not DoWork succeeded.
    /// </summary>
    private void OnTimerTick(object state)
    {
      try
      {

        Stop();
        Trace("==================================================================");
        Trace("ProcessDirectories() =============================================");
        DoWork();
      }
      catch (Exception ex)
      {
        Trace(ex.ToString());
        Auditor.LogError(ex);
      }
      finally
      {
        ReStart();
      }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Writes the prefixed message to both the diagnostics trace listeners and the console.
    /// </summary>
    protected static void Trace(string message)
    {
      var header = "ClientUploadManager::";
      System.Diagnostics.Trace.WriteLine(header + message);
      Console.WriteLine(header + message);
    }

    /// <summary>
    /// Example: the message "x" for run G becomes "[Run:G]: x"; a null run shows Guid.Empty.
    /// </summary>
    protected static void Trace(string message, CaptureRun run)
    {
      Trace(string.Format("[Run:{1}]: {0}", message, run != null ? run.Id : Guid.Empty));
    }

    /// <summary>
    /// Fills the static lookup tables that the capture types read. Templates are appended to any
    /// already present, and the collection is created if it is null.
    /// </summary>
    public static void SetStatics(DirectConfiguration config)
    {
      CaptureFieldDictionary.AvailableKeys = config.CaptureKeys;
      CaptureGroupConstraint.AvailableConstraints = config.GroupConstraints;
      CaptureItemType.AvailableItemTypes = config.ItemTypes;
      CaptureKeyType.AvailableKeyTypes = config.CaptureKeyTypes;
      CaptureError.AvailableErrorCodes = config.CaptureErrorCodes;

      if (VirtualItem.AvailableTemplates == null)
        VirtualItem.AvailableTemplates = new ImageTemplateCollection();
      foreach (ImageTemplate template in config.ImageTemplates)
      {
        VirtualItem.AvailableTemplates.Add(template);
      }
    }

    /// <summary>
    /// Loads branch configuration from the installed settings and sets the adapter's NoSslPort from
    /// it. It then wraps the adapter in a repository, whose Adapter the constructor keeps, and
    /// fills the static tables. The manager is returned with its timer not yet started.
    /// </summary>
    public static ClientUploadManager FromAdapter(IEngineAdapter adapter)
    {
      BranchClientInstallSettings settings = BranchConfigurationRepository.ReadInstallSettings();
      var branchConfig = new BranchConfigurationRepository(adapter, settings);
      branchConfig.PopulateConfigurations();
      adapter.NoSslPort = branchConfig.BranchConfig.BranchProfile.CaptureEngineConfiguration.NoSslPort;
      ClientUploadRepository repository = new ClientUploadRepository(branchConfig);
      ClientUploadManager manager = new ClientUploadManager(branchConfig.BranchConfig.BranchProfile.BranchClientSettings.AgentSettings, repository, branchConfig.InstalledSettings, branchConfig.BranchConfig.DeviceConfiguration.EnableDataProtection);
      manager.TempStorageList = new TemporaryStorageList(repository.Cache);
      SetStatics(branchConfig.BranchConfig.DirectConfig);
      return manager;
    }

    #endregion

    #region Classes
    /// <summary>
    /// Per-folder bundle handed to one worker, holding the folder's repository, registration and
    /// run id plus copies of the manager's settings.
    /// </summary>
    public class ProcessState
    {
      public bool ClientAlive { get; set; }
      public IBranchDataRepository Repository { get; set; }
      public IClientAgentConfiguration Configuration { get; set; }
      public TemporaryStorageList TempStorageList { get; set; }
      public Guid CurrentRunId { get; set; }
      public BranchClientInstallSettings InstallSettings { get; set; }
      public BranchClientRegistration ClientRegistration { get; set; }
      public bool StandAloneMode { get; set; }
      private bool _enableHealthCheck = true;
      public bool EnableHealthCheck
      {
        get
        {
          return _enableHealthCheck;
        }
        set
        {
          _enableHealthCheck = value;
        }
      }

      public ProcessState()
      {

      }

      public ProcessState(IBranchDataRepository repository, IClientAgentConfiguration config)
      {
        Repository = repository;
        Configuration = config;
      }

      /// <summary>
      /// Runs inside the offline-upload lock and returns at once when upload is disabled. The
      /// filter passes only caches that exist and whose path, with trailing separators trimmed,
      /// equals this folder's data path by case-sensitive comparison. Example: "C:\Data\" matches
      /// "C:\Data".
      /// </summary>
      public void ProcessReadyForEngineRuns(SyncronizedProperty<bool> offlineUpload)
      {
        offlineUpload.GetWhileLocked((bool currentValue) =>
        {
          if (currentValue == false)
            return;
          Trace(String.Format("ProcessReadyForEngineRuns DataCachePath '{0}'.", InstallSettings.DataCachePath));
          Repository.ProcessReadyForEngineRuns(CurrentRunId, TempStorageList, (p => p != null && p.CachePath.TrimEnd(Path.DirectorySeparatorChar) == InstallSettings.DataCachePath.TrimEnd(Path.DirectorySeparatorChar) && p.Exists()), true);
        });
      }
    }

    /// <summary>
    /// Base for per-run handlers that ProcessAllRuns drives, one instance per folder pass.
    /// </summary>
    public abstract class CaptureRunProcessor
    {

      public ProcessState State;

      public CaptureRunProcessor(ProcessState state)
      {
        State = state;
      }

      public bool TryProcessRun(CachedCaptureRun cachedRun)
      {
        try
        {
          // Non-modifiers see every run. A modifier skips runs already marked Handled and reports
          // true for them. Any exception is traced against the run and yields false.
          return !IsModifier || !cachedRun.Handled ? ProcessRun(cachedRun) : true;
        }
        catch (Exception ex)
        {
          Trace("Error Processing Run: " + ex.ToString(), cachedRun.Run);
          return false;
        }
      }

      public abstract bool IsModifier { get; }

      public abstract bool ProcessRun(CachedCaptureRun cachedRun);

      public abstract void Finish();

      /// <summary>
      /// Stand-alone mode yields only the stand-alone processor. Otherwise research comes first, so
      /// a run it submits is already updated when the health check summarizes it.
      /// </summary>
      public static IEnumerable<CaptureRunProcessor> GetProcessors(ProcessState state)
      {
        if (state.StandAloneMode)
          yield return new StandAloneCaptureRunsProcessor(state);
        else
        {
          yield return new ResearchRunsProcessor(state);
          if (state.EnableHealthCheck)
            yield return new ClientHealthCheckProcessor(state);
        }
      }

      /// <summary>
      /// Yields runs lazily. Listed files that no longer exist are skipped. A backup is restored
      /// only when the run is not the client's current run, so a run still in use is left as read.
      /// </summary>
      public static IEnumerable<CachedCaptureRun> GetCachedRuns(ProcessState state)
      {
        List<string> cachedPaths = state.Repository.Cache.RetrieveCachedRunFiles(DateTime.MinValue);
        foreach (string path in cachedPaths)
        {
          if (!File.Exists(path))
            continue;
          CaptureRun run = state.Repository.Cache.GetCaptureRun(path);
          // try recover status if the Client quit unexpectedly
          if (state.Repository.Cache.HasBackup(run) && run.Id != state.CurrentRunId)
          {
            state.Repository.Cache.RestoreBackup(run);
            run = state.Repository.Cache.GetCaptureRun(path);
          }

          if (run != null)
            yield return new CachedCaptureRun(run, path);
        }
      }

      /// <summary>
      /// Processors are materialized once so the same instances accumulate results across all runs.
      /// Each run passes through every processor in order, and then every Finish is called, even
      /// when an earlier one throws.
      /// </summary>
      public static void ProcessAllRuns(ProcessState state)
      {
        List<CaptureRunProcessor> processors = GetProcessors(state).ToList();
        foreach (CachedCaptureRun cachedRun in GetCachedRuns(state))
        {
          if (cachedRun.Run != null)
            Trace(string.Format("Stage: {0}, Status: {1}, Cancelled: {2}, ItemCount: {3}, Worktype: {4}, BranchName: {5}",
              cachedRun.Run.Stage, cachedRun.Run.Status, cachedRun.Run.Cancelled, cachedRun.Run.AllItemsCount,
              cachedRun.Run.WorkTypeName, cachedRun.Run.BranchName),
              cachedRun.Run);
          foreach (CaptureRunProcessor processor in processors)
          {
            processor.TryProcessRun(cachedRun);
          }
        }
        foreach (CaptureRunProcessor processor in processors)
        {
          try
          {
            processor.Finish();
          }
          catch (Exception ex)
          {
            Trace("Error Finishing Process: " + ex.ToString());
          }
        }
      }
    }

    public class StandAloneCaptureRunsProcessor : CaptureRunProcessor
    {
      /// <summary>
      /// Set once any non-null run reaches ProcessRun; only decides whether Finish logs.
      /// </summary>
      private bool DidStuff;
      public StandAloneCaptureRunsProcessor(ProcessState state)
        : base(state)
      {
      }

      public override bool IsModifier
      {
        get { return false; }
      }

      /// <summary>
      /// Submits only runs that are ReadyForIslandProcessing at the Client stage and marks them
      /// Handled; others are traced. Returns true for any non-null run, eligible or not.
      /// </summary>
      public override bool ProcessRun(CachedCaptureRun cachedRun)
      {
        if (cachedRun.Run == null)
          return false;
        DidStuff = true;
        if (cachedRun.Run.Status == CaptureRunStatus.ReadyForIslandProcessing && cachedRun.Run.Stage == ProcessingStage.Client)
        {
          Trace(String.Format("StandAloneCaptureRun: Identified Open Run at '{0}'", cachedRun.PathToRun), cachedRun.Run);
          SubmitStandAloneCapturRun(cachedRun.Run);
          cachedRun.Handled = true;
        }
        else
        {
          Trace(String.Format("Status '{0}' Stage '{1}' not eligible for StandAloneMode",
            cachedRun.Run.Status, cachedRun.Run.Stage), cachedRun.Run);
        }
        return true;
      }

      public override void Finish()
      {
        if (DidStuff)
        {
          Trace(String.Format("StandAloneCaptureRun: Finished Uploading StandAlone Capture Runs."));
        }
      }

      /// <summary>
      /// An empty work type becomes "None", and the static default branch name is taken from this
      /// run. The run is submitted, then OnSubmit(true) is called, then it is saved, so the saved
      /// copy includes the state change.
      /// </summary>
      public void SubmitStandAloneCapturRun(CaptureRun run)
      {
        if (string.IsNullOrEmpty(run.WorkTypeName))
        {
            run.WorkTypeName = "None";
        }

        CaptureRun.DefaultBranchName = run.BranchName;
        State.Repository.SubmitToEngine(run);
        Trace("StandAloneCaptureRun: Run submitted to Engine.", run);
        run.State.OnSubmit(true);
        State.Repository.Cache.SaveRun(run);
        Trace("StandAloneCaptureRun: Run Saved to Disk.", run);
      }

    }

    public class ResearchRunsProcessor : CaptureRunProcessor
    {
      private bool DidStuff;
      public ResearchRunsProcessor(ProcessState state)
        : base(state)
      {
      }

      public override bool IsModifier
      {
        get { return true; }
      }

      /// <summary>
      /// Always returns true; only a qualifying run is submitted and marked Handled.
      /// </summary>
      public override bool ProcessRun(CachedCaptureRun cachedRun)
      {
        if (IsResearchRun(cachedRun.Run))
        {
          DidStuff = true;
          Trace(String.Format("Research: Identified Open Run at '{0}'", cachedRun.PathToRun), cachedRun.Run);
          SubmitResearchRun(cachedRun.Run);
          cachedRun.Handled = true;
        }
        return true;
      }

      public override void Finish()
      {
        if (DidStuff)
        {
          Trace(String.Format("Research: Finished Uploading Research Runs."));
        }
      }

      public void SubmitResearchRun(CaptureRun run)
      {
        // The work type is overwritten with "Research" before submission, whatever it was.
        run.WorkTypeName = "Research";
        State.Repository.SubmitToEngine(run);
        Trace("Research: Run submitted to Engine.", run);
        run.State.OnSubmit(true);
        State.Repository.Cache.SaveRun(run);
        Trace("Research: Run Saved to Disk.", run);
      }

      /// <summary>
      /// A run qualifies when it is neither in engine nor pending state and has items. It must also
      /// have been created more than RunDelay ago, not be the current run, and contain no
      /// electronic presentment item. Example: with RunDelay 30 minutes, a 3-item run created 45
      /// minutes ago qualifies, while one created 20 minutes ago does not.
      /// </summary>
      public bool IsResearchRun(CaptureRun run)
      {
        if (run == null)
          return false;

        bool result = IsResearchStatusAndStage(run) && run.AllItemsCount > 0
             && DateTime.Now.Subtract(State.Configuration.RunDelay) > run.Created
             && (run.Id != State.CurrentRunId)
             && (!run.Items.ToGenericList().Exists(i => i.ScanMode == CaptureItemScanMode.ElectronicPresentment));
        Trace(String.Format("Research: IsResearchRun(stage:{0} itemCount:{1} elapsed:{2:0.00}(m)) => {3}",
          run.Stage, run.AllItemsCount, (DateTime.Now - run.Created).TotalMinutes, result), run);
        return result;
      }

      public static bool IsResearchStatusAndStage(CaptureRun run)
      {
        return !run.State.IsEngine() && !run.State.IsPending();
      }
    }

    public class ClientHealthCheckProcessor : CaptureRunProcessor
    {
      /// <summary>
      /// Collected across all runs of the pass and sent together in Finish.
      /// </summary>
      public List<CaptureDepositStatus> DepositSummaries = new List<CaptureDepositStatus>();
      /// <summary>
      /// One id per processor instance, so every summary in a pass carries the same id.
      /// </summary>
      private Guid HealthCheckId = Guid.NewGuid();

      public ClientHealthCheckProcessor(ProcessState state)
        : base(state)
      {
      }

      public override bool IsModifier
      {
        get { return false; }
      }

      /// <summary>
      /// The cutoff is today's midnight minus CacheLifeDays. Example: on the 10th with
      /// CacheLifeDays 3, runs with a processing date on or after the 7th are summarized and older
      /// ones are skipped.
      /// </summary>
      public override bool ProcessRun(CachedCaptureRun cachedRun)
      {
        DateTime limitDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)
          .AddDays(-1 * State.Repository.Cache.CacheLifeDays);
        if (cachedRun.Run.ProcessingDate >= limitDate)
        {
          if (State.ClientRegistration != null)
          {
            Trace("HealthCheck: Building HealthCheck", cachedRun.Run);
            var summary = FromCaptureRun(cachedRun.Run);
            if (summary == null) return false;
            DepositSummaries.Add(summary);

            return true;
          }
          else
          {
            Trace("HealthCheck: Null ClientRegistration");
          }
        }
        else
        {
          Trace("HealthCheck: Skipping run", cachedRun.Run);
        }
        return false;
      }

      /// <summary>
      /// Sends one message containing all summaries as XML, even when no summaries were collected.
      /// </summary>
      public override void Finish()
      {
        Trace("HealthCheck: Submitting HealthCheck...");
        HealthCheckMessage message = new HealthCheckMessage();
        message.Destination = ProcessingStage.Engine;
        message.Origin = DirectClientApplication.VirtualScan;
        message.DepositStatusDetails = XmlFactory.ToXmlDoc(DepositSummaries);
        message.ClientId = State.ClientRegistration.ClientId;
        message.IPAddress = TryGetIpAddresss();
        ThrowHelper.ThrowIfNull(State.Repository, "State.Repository");
        State.Repository.SubmitMessage(message);
        Trace("HealthCheck: Submitted HealthCheck");
      }

      /// <summary>
      /// Returns the host's first IPv4 address, or an empty string when the lookup fails or finds
      /// no IPv4 address.
      /// </summary>
      private string TryGetIpAddresss()
      {
        try
        {
          string ipAddress = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList.First(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).ToString();
          return ipAddress;
        }
        catch (Exception ex)
        {
          System.Diagnostics.Trace.WriteLine(ex.ToString(), "Debug");
        }
        return String.Empty;
      }

      /// <summary>
      /// Checks are made in priority order and the first match wins. Example: a cancelled run at
      /// Research stage reports Canceled, and an item-less run reports Deleted before its stage is
      /// considered. Temp-storage membership is checked only after all stage checks.
      /// </summary>
      private DepositStatusType GetDepositStatusType(CaptureRun run)
      {
        if (run.Cancelled)
        {
          return DepositStatusType.Canceled;
        }
        if (run.Items.Count == 0)
        {
          return DepositStatusType.Deleted;
        }
        if (run.Stage == ProcessingStage.Research || run.Stage == ProcessingStage.PostSettlement)
        {
          return DepositStatusType.Settled;
        }
        if (run.Status == CaptureRunStatus.Open)
        {
          return DepositStatusType.Open;
        }
        if (run.Stage == ProcessingStage.Island)
        {
          if (run.Status == CaptureRunStatus.ReadyForIslandProcessing)
          {
            return DepositStatusType.ReadyForIslandProcessing;
          }
          return DepositStatusType.Open;
        }
        if (run.Stage == ProcessingStage.Capture)
        {
          return DepositStatusType.ReadyForEngine;
        }
        if (State.TempStorageList.Contains(run.Id))
        {
          return DepositStatusType.ConditionallySubmitted;
        }
        return DepositStatusType.Submitted;
      }

      /// <summary>
      /// Returns null for runs containing electronic presentment items, which ProcessRun then
      /// reports as not processed. For API-origin runs, a non-empty ApiUserName field replaces the
      /// run's user name.
      /// </summary>
      public CaptureDepositStatus FromCaptureRun(CaptureRun run)
      {
        if (run.Items.ToGenericList().Exists(i => i.ScanMode == CaptureItemScanMode.ElectronicPresentment))
        {
          return null;
        }
        CaptureDepositStatus summary = new CaptureDepositStatus
        {
          DeviceId = State.ClientRegistration.GetConfiguredPrefix().ToString(),
          DepositId = run.Id,
          SubmitId = run.SubmitId,
          DepositItemCount = run.GetAllItems().ToList().Count,
          DepositItemsCancelledOrDeletedCount = run.RemovedItems.Count,
          DepositOrigin = run.Origin,
          DepositProcessingDate = run.ProcessingDate,
          UserName = (run.Origin == DirectClientApplication.Api && !String.IsNullOrEmpty(run.Fields["ApiUserName"])) ? run.Fields["ApiUserName"] : run.UserName,
          DepositStage = DepositStageType.Submitted,
          DepositStatus = GetDepositStatusType(run),
          DepositStatusChangeDate = run.Created,
          DepositCreatedTime = run.Created,
          HealthCheckDate = DateTime.Now,
          HealthCheckId = HealthCheckId,
          SourceName = run.BranchName,
          TransmittedItemCount = 0,
          WorkTypeName = run.WorkTypeName,
          AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
          DepositLastActivated = run.LastActivated.ToUniversalTime(),
        };
        
        // Cancelled items add to the removed count and stay out of the totals; items that are
        // neither debit nor credit are counted in neither total.
        foreach (CaptureItemBase item in run.Items)
        {
          if (item.Cancelled)
          {
            summary.DepositItemsCancelledOrDeletedCount++;
            continue;
          }
          switch (item.AmountType)
          {
            case AmountType.Debit:
              summary.DepositDebitAmount += item.Amount;
              summary.DepositDebitItemCount++;
              break;
            case AmountType.Credit:
              summary.DepositCreditAmount += item.Amount;
              summary.DepositCreditItemCount++;
              break;
          }
        }

        return summary.GetSqlSafeVersion();
      }
    }
    #endregion

  }
}
