/*
 * Drives a document capture device through a CaptureRun made of groups and items. It opens a run,
 * selects a group, starts the device in a ScanMode, and routes each captured item by mode into
 * new-item, rescan, insert or admin-rescan handling. Items are added to groups on the ThreadHandle
 * thread and analysed through the AnalysisQueue or directly by the ItemAnalyzer, while a
 * pending-item counter decides when AllItemsCompleted fires. Rescan, insert and mark-items swap in
 * a cloned device configuration and save the earlier mode, endorsement flags and sequence so the
 * End and Reset methods can restore them. Submit stamps qualifying images, ends capture, passes
 * the run to the DataRepository and clears it when submission does not fail.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Syrinex.EvvaDex.Extensions;
using Syrinex.Capture;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Client;
using Syrinex.Direct.Client.Device;
using Syrinex.Direct.Client.Properties;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Dll.Configuration;
using Syrinex.Direct.Imaging;
using Syrinex.Direct.Security;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using Syrinex.Imaging;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Windows.Forms;

namespace Syrinex.Direct.Client
{
	/// <summary>
	/// Holds one current run and one selected group at a time. DataRepository, DeviceConfiguration,
	/// GateKeeper, ItemAnalyzer and the cache paths are dereferenced without null checks by most
	/// members, so they must be assigned before capturing starts. Subclasses supply Initialize and
	/// ChangeUserPassword and can override the device factory and the per-mode item handlers.
	/// </summary>
	public abstract class CaptureManagerBase : IDisposable
	{
		/// <summary>
		/// Upper bound on stored capture timestamps for the documents-per-minute estimate;
		/// RecordCapture drops the oldest entries once more than three are held.
		/// </summary>
		private const int RecentCaptureTimesMax = 3;

		/// <summary>
		/// Canonical spellings of field keys. FixFieldKeyCapitalization renames any key of a
		/// virtual item that matches one of these ignoring case but differs in case, so "amount"
		/// becomes "Amount".
		/// </summary>
		private static string[] _knownFields = new string[]
													   {
														   "Amount", "MicrAuxOnUs", "MicrOnUsA", "MicrOnUsB", "MicrOnUsC", "MerchantAddress1",
														   "MerchantAddress2", "MerchantAddress3", "MerchantCity", "MerchantState",
														   "MerchantCountryCode", "MerchantContactName", "MerchantContactPhone",
														   "MerchantContactFax", "LocationAddress1", "LocationAddress2", "LocationAddress3",
														   "LocationCity", "LocationState", "LocationCountryCode", "LocationContactName",
														   "LocationContactPhone", "LocationContactFax", "FormattedAmount", "MicrAccount", "Account",
														   "ItemTypeName", "RoutingNumber","MerchantName"
													   };

		/// <summary>
		/// Public folder suffixes, each ending in a backslash so that further folder or file names
		/// can be appended directly.
		/// </summary>
		public const string PathSuffix = @"Syrinex\Direct\";
		public const string CommonPathSuffix = @"Example Vendor\Direct\";
		public const string DataPathSuffix = @"Data\";
		/// <summary>
		/// Capture times, oldest first: RecordCapture appends to it, UpdateDpm reads it and
		/// ResetDpm empties it.
		/// </summary>
		private ArrayList _recentCaptureTimes = new ArrayList();
		/// <summary>
		/// Id of the run item being rescanned; Guid.Empty outside a rescan. ProcessRescanItem reads
		/// it once and clears it whether or not the item is found.
		/// </summary>
		private Guid _rescanId = Guid.Empty;
		/// <summary>
		/// Id of the item an inserted document goes in front of; set by BeginItemInsert, looked up
		/// by ProcessInsertItem and cleared by ResetItemInsert.
		/// </summary>
		private Guid _insertPrevId = Guid.Empty;
		private ScanMode _mode;
		private CaptureRun _run;
		private CaptureGroup _selectedGroup;
		private bool _asyncAnalysis = true;
		protected Syrinex.Direct.Client.Device.CaptureDeviceBase _device;
		private int _dpm;
		/// <summary>
		/// Mode to return to when a rescan or insert ends. The InnerMode setter overwrites it on
		/// every assignment, so the Begin methods write it again after their nested calls.
		/// </summary>
		private ScanMode _previousMode;
		/// <summary>
		/// Endorsement settings saved before mark-items or rescan change them; EndMarkItems and
		/// ResetItemRescan copy them back onto the device configuration.
		/// </summary>
		private BOFDEndorsementType _prevBOFDEndorsementType;
		private bool _prevRearEndorsement;
		private string _localCachePath = String.Empty;
		/// <summary>
		/// Device sequence saved when an insert begins, so ResetItemInsert can return the device to
		/// its normal numbering afterwards.
		/// </summary>
		private double _currentSequenceNumber;
		/// <summary>
		/// Items captured but not yet completed. It is changed with Interlocked from capture,
		/// analysis and device threads; AllItemsCompleted depends on it reaching zero.
		/// </summary>
		private int _pendingItemCount;
		private bool _cacheCurrentRunId;
		private string _userCachePath = null;
		private string _localConfigDirectory;
		private string _localDataCachePath;
		private string _commonDataCachePath;
		private string _commonCachePath;
		private double _sequencePrefix;
		private DirectClientApplication _sourceApplication;
		private DataRepositoryBase _dataRepository;
		private ItemAnalyzerBase _itemAnalyzer;
		private Syrinex.Direct.Configuration.DeviceConfiguration _deviceConfiguration;
		private GateKeeperBase _gateKeeper;
		private AmountLimits _amountLimits;
		private InheritableOptions _inheritableOptions;
		/// <summary>
		/// Created on first use by the AnalysisQueue property and disposed in Dispose; protected so
		/// subclasses can supply their own queue.
		/// </summary>
		protected AnalysisQueue analysisQueue;
		private DateTime _processingDate = DateTime.Now;
		private Guid _merchantId;
		private IntelKeyChecker _intelKeyChecker;
		private ICurrentRunIdFile _currentRunIdFile;
		/// <summary>
		/// Takes the value of the static default when the instance is created; Clear restores that
		/// default later.
		/// </summary>
		private string _workTypeName = DefaultWorkTypeName;
		private static string _defaultWorkTypeName = "CaptureAPI";
		private bool _deleteXCaptureItemXML = true;
		private string _dataProtectionEntropy = String.Empty;
		/// <summary>
		/// Static, so the setting is shared by every manager; AddVirtualItem copies it onto each
		/// new virtual item.
		/// </summary>
		private static bool _enableDataProtection = true;

		#region Events

		public event ItemCapturedEventHandler ItemRescanned;
		public event ItemCapturedEventHandler ItemCaptured;
		public event Utility.CaptureItemEventHandler ItemCompleted;
		public event Device.DeviceStateChangedEventHandler DeviceStateChanged;
		public event Utility.CaptureRunEventHandler CaptureRunChanged;
		public event Device.CaptureExceptionEventHandler CaptureExceptionOccured;
		public event EventHandler AllItemsCompleted;
		public event EventHandler ModeChanged;
		public event Utility.CaptureItemEventHandler ItemInserted;
		public event Utility.ItemInsertConfirmationEventHandler ItemInsertConfirmation;
		public event Utility.ItemApprovalEventHandler ItemInsertApproval;

		#endregion

		#region Protected Members

		protected delegate int AddItemDelegate(CaptureItemBase item);
		protected delegate void InsertItemDelegate(int idx, CaptureItemBase item);
		private delegate void ParseItemLowSpeedDelegate(CaptureItemBase item);

		/// <summary>
		/// Lets ParseItemLowSpeed call ItemAnalyzer.UpdateStatus through ThreadHandle.Invoke when
		/// it runs off the ThreadHandle thread.
		/// </summary>
		private delegate void SetItemFieldsDelegate(PhysicalItem item);

		/// <summary>
		/// Lets ProcessRescanItem run UpdateRescanItem through ThreadHandle.Invoke from a device
		/// thread.
		/// </summary>
		protected delegate void UpdateRescanItemDelegate(PhysicalItem origItem, PhysicalItem rescanItem);

		#endregion

		#region Constructors
		protected CaptureManagerBase() { }
		#endregion

		#region Public Properties

		/// <summary>
		/// Implemented by each concrete manager; InitializeManager forwards here and ignores the
		/// returned UserInfo.
		/// </summary>
		public abstract UserInfo Initialize(string username, string pwd);
		public abstract PasswordChangeInfo ChangeUserPassword(string userName, string oldPwd, string newPwd);

		/// <summary>
		/// Checks the credentials without initializing the manager (the Scan application signs in
		/// first and calls InitializeManager afterwards). A failed status throws the same
		/// ApplicationException text that Initialize uses.
		/// </summary>
		public virtual UserInfo GetUserInfo(string username, string pwd)
		{
			// GateKeeper must be assigned first. Any status other than Successful becomes an
			// ApplicationException whose text comes from GetUserStatusExceptionText.
			UserInfo userInfo = GateKeeper.ValidateCredentials(username, pwd);
			if (userInfo.Status != UserStatus.Successful)
				throw new ApplicationException(GetUserStatusExceptionText(userInfo.Status));
			return userInfo;
		}

		public virtual void InitializeManager(string username, string pwd)
		{
			// The returned UserInfo is discarded; an override can sign in another way.
			Initialize(username, pwd);
		}

		/// <summary>
		/// The e-mail address kept for the user on the server; a manager without a server connection
		/// has none.
		/// </summary>
		public virtual string GetEmail(string username)
		{
			return string.Empty;
		}

		/// <summary>
		/// Asks the server to notify the user's address of a password change; a manager without a
		/// server connection has nobody to ask.
		/// </summary>
		public virtual void AddEmailNotificationForResetAndChangePword(string username, string newPassword, string email)
		{
		}

		public virtual Guid MerchantId
		{
			get { return this._merchantId; }
			set { this._merchantId = value; }
		}

		public IntelKeyChecker IntelKeyCheck
		{
			get { return this._intelKeyChecker; }
			set { this._intelKeyChecker = value; }
		}

		public string WorkTypeName
		{
			get { return _workTypeName; }
			set { _workTypeName = value; }
		}

		public static string DefaultWorkTypeName
		{
			get { return _defaultWorkTypeName; }
			set { _defaultWorkTypeName = value; }
		}

		public virtual Syrinex.Direct.Configuration.DeviceConfiguration DeviceConfiguration
		{
			get { return _deviceConfiguration; }
			set
			{
				_deviceConfiguration = value;
			}
		}

		public DateTime ProcessingDate
		{
			get { return _processingDate; }
			set
			{
				// Also writes the static CaptureRun.CurrentProcessingDate, so the date is shared
				// through that static member and not held only by this manager.
				_processingDate = value;
				CaptureRun.CurrentProcessingDate = value;
			}
		}

		public DirectClientApplication OriginApplication
		{
			get { return _sourceApplication; }
			set { _sourceApplication = value; }
		}

		public DataRepositoryBase DataRepository
		{
			get { return _dataRepository; }
			set { _dataRepository = value; }
		}

		public ItemAnalyzerBase ItemAnalyzer
		{
			get { return _itemAnalyzer; }
			set
			{
				_itemAnalyzer = value;
				if (_itemAnalyzer != null)
				{
					// Connects analysis completion to OnItemCompleted, which reparses the item,
					// raises ItemCompleted and releases the item from the pending count.
					ItemAnalyzer.ItemAnalysisCompleted += CaptureManagerBase_ItemAnalysisCompleted;
				}
			}
		}

		public string LocalDataCachePath
		{
			// Validation happens through ThrowIfNotValidFolderPath on each read, not when the
			// value is assigned, so a bad path shows up where it is first used.
			get { return _localDataCachePath.ThrowIfNotValidFolderPath(); }
			set { _localDataCachePath = value; }
		}

		public string CommonDataCachePath
		{
			get { return _commonDataCachePath.ThrowIfNotValidFolderPath(); }
			set { _commonDataCachePath = value; }
		}

		public double SequencePrefix
		{
			get { return _sequencePrefix; }
			set { _sequencePrefix = value; }
		}

		public GateKeeperBase GateKeeper
		{
			get { return _gateKeeper; }
			set { _gateKeeper = value; }
		}

		public bool CacheCurrentRunId
		{
			get { return _cacheCurrentRunId; }
			set { _cacheCurrentRunId = value; }
		}

		public bool HasPendingAnalysis
		{
			// CompareExchange with equal comparand and value is an atomic read; the counter is
			// returned unchanged and seen consistently across threads.
			get { return Interlocked.CompareExchange(ref this._pendingItemCount, 0, 0) != 0; }
		}

		public ScanMode ScanMode
		{
			get { return _mode; }
		}

		public ScanMode PreviousScanMode
		{
			get { return _previousMode; }
			set { _previousMode = value; }
		}

		public bool Capturing
		{
			// True only with a device present and the mode NewCapture or AdminRescan; rescan,
			// insert and mark-items modes count as not capturing, so Clear and Dispose do not call
			// EndCapture in those modes.
			get { return IsDeviceInitialized && (InnerMode == ScanMode.NewCapture || InnerMode == ScanMode.AdminRescan); }
		}

		public int Dpm
		{
			get
			{
				// Recomputed from the stored timestamps on every read, so the value falls as time
				// passes without new captures.
				UpdateDpm();
				return _dpm;
			}
		}

		public CaptureDeviceBase Device
		{
			get
			{
				// The first read creates and initializes the device. InitializeDevice assigns
				// _device before initialization, so on failure the field is reset to null here,
				// the exception is rethrown, and the next read tries again.
				if (_device == null)
				{
					try
					{
						InitializeDevice();
						CaptureDevice dev = _device as CaptureDevice;
						if (dev != null)
						{
							// Only the concrete CaptureDevice type carries DeleteXCaptureItemXML;
							// other device types skip this step.
							dev.DeleteXCaptureItemXML = DeleteXCaptureItemXML;
						}
					}
					catch (Exception)
					{
						_device = null;
						throw;
					}
				}
				return _device;
			}
			set
			{
				_device = value;
				if (_device != null)
				{
					// Removing each handler before adding it keeps a single subscription when the
					// same device is assigned again. This setter wires only the state and
					// exception events; ItemCaptured and CapturingChanged are hooked in
					// InitializeDevice.
					_device.DeviceStateChanged -= _device_DeviceStateChanged;
					_device.DeviceStateChanged += _device_DeviceStateChanged;
					_device.CaptureExceptionOccured -= _device_CaptureExceptionOccured;
					_device.CaptureExceptionOccured += _device_CaptureExceptionOccured;
				}
			}
		}

		public bool DeleteXCaptureItemXML
		{
			get { return _deleteXCaptureItemXML; }
			set { _deleteXCaptureItemXML = value; }
		}

		public CaptureDeviceState DeviceState
		{
			get
			{
				// Checks the field first, because reading Device would otherwise create and
				// initialize a device just to report Unknown.
				if (!IsDeviceInitialized)
					return CaptureDeviceState.Unknown;
				return Device.DeviceState;
			}
		}

		public CaptureRun Run
		{
			get { return _run; }
			set
			{
				// Order: the subclass hook sees the incoming run before the field changes, then
				// listeners and the run-id file are updated, then the repository registers the
				// run. A registration failure is only logged, and setting null also passes null to
				// RegisterRun.
				BeforeCaptureRunChanged(value);
				_run = value;
				OnCaptureRunChanged(new Utility.CaptureRunEventArgs(_run));

				try
				{

					DataRepository.RegisterRun(_run);
				}
				catch (Exception ex)
				{
					Auditor.LogError(ex);
				}
			}
		}

		protected virtual void BeforeCaptureRunChanged(CaptureRun run)
		{
		}

		public CaptureGroup SelectedGroup
		{
			get { return _selectedGroup; }
			set
			{
				if (value != null)
				{
					Auditor.LogMessage("Syrinex.Direct.Client.CaptureManagerBase Set SelectedGroup: " + value.Id.ToString());
					// Assigning a non-null group needs a non-null Run that contains it; null is
					// accepted at any time to clear the selection.
					if (!Run.Contains(value))
						throw new ArgumentException("SelectedGroup must be a Group contained within the current CaptureRun.", "SelectedGroup");
				}
				_selectedGroup = value;
			}
		}

		public bool AsyncAnalysis
		{
			get { return _asyncAnalysis; }
			set { _asyncAnalysis = value; }
		}

		public bool IsDeviceInitialized
		{
			// Reads the field, never the Device property, so the check can never start device
			// creation.
			get { return _device != null; }
		}

		public string LocalCachePath
		{
			get { return _localCachePath; }
			set
			{
				// Unlike LocalDataCachePath, this path is validated when it is assigned.
				value = value.ThrowIfNotValidFolderPath();
				_localCachePath = value;
			}
		}

		public virtual string CommonCachePath
		{
			get { return _commonCachePath; }
			set { _commonCachePath = value; }
		}

		public string UserCacheDirectory
		{
			get
			{
				// Only null counts as unset; any other value, even an empty string, is returned
				// instead of LocalCachePath.
				if (_userCachePath != null)
				{
					return _userCachePath;
				}
				else
				{
					return LocalCachePath;
				}
			}
			set { _userCachePath = value; }
		}

		public string ConfigDirectory
		{
			get { return _localConfigDirectory; }
			set { _localConfigDirectory = value; }
		}

		protected Guid RescanId
		{
			get { return _rescanId; }
			set { _rescanId = value; }
		}

		public ScanMode Mode
		{
			get { return InnerMode; }
		}

		protected ScanMode InnerMode
		{
			get { return _mode; }
			set
			{
				// Every assignment saves the old mode in _previousMode and pushes the new one to
				// the device; touching Device here creates a device if none exists yet. Nested
				// EndCapture and BeginCapture calls assign this too, which is why BeginItemRescan
				// and BeginItemInsert save _mode themselves and restore _previousMode at the end.
				_previousMode = _mode;
				_mode = value;
				Device.Mode = value;
			}
		}

		public AmountLimits AmountLimits
		{
			get { return _amountLimits; }
			set { _amountLimits = value; }
		}

		public InheritableOptions InheritableOptions
		{
			get { return _inheritableOptions; }
			set { _inheritableOptions = value; }
		}

		private AnalysisQueue AnalysisQueue
		{
			get
			{
				// Created with this manager as owner on first use.
				if (analysisQueue == null)
				{
					analysisQueue = new AnalysisQueue(this);
				}

				return analysisQueue;
			}
		}

		public string DataProtectionEntropy
		{
			get { return _dataProtectionEntropy; }
			set { _dataProtectionEntropy = value; }
		}

		public static bool EnableDataProtection
		{
			get { return _enableDataProtection; }
			set { _enableDataProtection = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Same as setting Run but without BeforeCaptureRunChanged and without registering the run
		/// in the DataRepository; listeners, the device and the run-id file are still updated.
		/// </summary>
		public void SetRunNoRegister(CaptureRun run)
		{
			_run = run;
			OnCaptureRunChanged(new Utility.CaptureRunEventArgs(_run));
		}

		/// <summary>
		/// Reparses the item on the device, then updates its analysis status while item events are
		/// suspended and resumes them with throwNow true. Only XCaptureStatusException is caught
		/// and logged; any other exception reaches the caller, such as item_PropertyChanged, which
		/// then shows a message box.
		/// </summary>
		public virtual void ParseItemLowSpeed(CaptureItemBase item)
		{
			try
			{
				DateTime before = DateTime.Now;
				Auditor.LogMessage("Enter Device.ParseItemLowSpeed", "Debug");
				Device.ParseItemLowSpeed(item);
				Auditor.LogMessageVerbose("Device.ParseItemLowSpeed (ms) : " + (DateTime.Now - before).TotalMilliseconds);
				item.SuspendEvents();
				if (item is PhysicalItem)
				{
					// UpdateStatus is marshalled to the ThreadHandle thread when this runs on a
					// worker, for example after analysis completion.
					if (ThreadHandle.InvokeRequired())
					{
						SetItemFieldsDelegate d =
							new SetItemFieldsDelegate(ItemAnalyzer.UpdateStatus);
						ThreadHandle.Invoke(d, new object[] { item });
					}
					else
					{
						ItemAnalyzer.UpdateStatus((PhysicalItem)item);
					}
				}
				before = DateTime.Now;
				ResumeEventsSafe(item, true);
				Auditor.LogMessageVerbose("item.ResumeEvents(); (ms) : " + (DateTime.Now - before).TotalMilliseconds);
			}
			catch (XCaptureStatusException ex)
			{
				Auditor.LogError(ex);
				Auditor.LogMessageVerbose(
					ex.ToString());
			}
		}

		/// <summary>
		/// A null item is ignored; otherwise events resume on the ThreadHandle thread, marshalled
		/// there if needed.
		/// </summary>
		public static void ResumeEventsSafe(CaptureItemBase item, bool throwNow)
		{
			if (item != null)
			{
				if (ThreadHandle.InvokeRequired())
				{
					ThreadHandle.Invoke(new ThreadStart(delegate
					{
						item.ResumeEvents(throwNow);
					}));
				}
				else
				{
					item.ResumeEvents(throwNow);
				}
			}
		}
		
		/// <summary>
		/// A null run does nothing. Otherwise the run is registered, then the run and every item
		/// are marked cancelled, and each item's duplicate history is removed on the device, which
		/// may create the device. Finally the repository cache is flushed.
		/// </summary>
		public void CancelCaptureRun(CaptureRun run)
		{
			if (run == null)
				return;

			DataRepository.RegisterRun(run);

			run.Cancelled = true;
			foreach (CaptureItemBase item in run.Items)
			{
				item.Cancelled = true;
				RemoveItemDuplicateHistory(item.Id);
			}

			DataRepository.Cache.Flush();
		}

		public int GetDeviceStatus()
		{
			// The device status enum is returned as its integer value; reading Device may create
			// the device first.
			return (int)Device.GetDeviceStatus();
		}

		/// <summary>
		/// Obtain the latest "runid" from the file that was written to it. 
		/// The method used currently for serializing the Guid is XmlSerializer.  
		/// So if this is ever changed then we need to flip the way we deserialize the Guid.  
		/// </summary>
		/// <param name="cachePath">This is the LocalCachePath.</param>
		/// <param name="fileName">This is the filename that contains the last known Guid for the last Run that the device was used to captured.</param>
		/// <returns></returns>
		public static Guid GetLastKnownRunId(string cachePath, string fileName)
		{
			// Any failure, a malformed file included, yields Guid.Empty. Only errors whose base
			// exception text mentions FileNotFoundException go unlogged, which covers the file
			// disappearing between the Exists check and the open.
			Guid retVal = Guid.Empty;
			try
			{
				string filePath = Path.Combine(cachePath, fileName);
				if (File.Exists(filePath))
				{
					using (var fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(Guid));
						retVal = (Guid)serializer.Deserialize(fileStream);
					}
				}
				else
				{
					return Guid.Empty;
				}
			}
			catch (Exception ex)
			{
				if (!ex.GetBaseException().ToString().Contains("System.IO.FileNotFoundException")) //File Not Found.  This is ok.
				{
					Auditor.LogError(ex);
				}
				retVal = Guid.Empty;
			}
			return retVal;
		}

		public virtual ICurrentRunIdFile RunIdFile
		{
			get
			{
				// Created on LocalCachePath the first time it is needed; changing LocalCachePath
				// later does not affect an instance that already exists.
				return _currentRunIdFile ?? (_currentRunIdFile = new CurrentRunIdFile(LocalCachePath));
			}
			set
			{
				_currentRunIdFile = value;
			}
		}

		public virtual Transaction AddTransaction()
		{
			Auditor.LogMessage("Enter CaptureManagerBase.AddTransaction()", "Debug");
			// Delegates with an empty constraint name, so SetSymbols sends no ConstraintName
			// symbol for this transaction.
			var retVal = AddTransaction(String.Empty);
			Auditor.LogMessage("Exit CaptureManagerBase.AddTransaction()", "Debug");
			return retVal;
		}

		public virtual Transaction AddTransaction(string captureGroupConstraintName)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.AddTransaction(...)", "Debug");
			// A run is created when none exists; the new transaction then becomes SelectedGroup,
			// so following captures land in it.
			if (Run == null)
				CreateRun();
			Transaction tran = new Transaction();
			tran.ConstraintName = captureGroupConstraintName;
			tran.Origin = OriginApplication;
			Run.Groups.Add(tran);
			SelectedGroup = tran;
			Auditor.LogMessage("Exit CaptureManagerBase.AddTransaction(...)", "Debug");
			return tran;
		}

		public virtual SubmissionResult Submit()
		{
			Auditor.LogMessage("Enter CaptureManagerBase.Submit()");
			// Stamps are applied to the image files before capture stops and the run is submitted.
			// The run and group are cleared only when the result is neither Failed nor
			// FailedNoRetry, so a failed run stays current for another try.
			ApplyVirtualTellerStamp();
			EndCapture();

			var submissionResult = DataRepository.Submit(Run);

			if (submissionResult != SubmissionResult.Failed && submissionResult != SubmissionResult.FailedNoRetry)
			{
				try
				{
					// Clearing Run rewrites the run-id file, so an IOException there is logged as
					// a warning and does not change the submission result already obtained.
					Run = null;
					SelectedGroup = null;
				}
				catch (IOException ex)
				{
					Auditor.LogEvent(new ApplicationException("Error clearing current run.", ex).ToString(), EventLogEntryType.Warning);
				}
			}
			
			Auditor.LogMessage(String.Format("Exit CaptureManagerBase.Submit() : {0}", submissionResult));
			return submissionResult;
		}

		public virtual void BeginCapture()
		{
			Auditor.LogMessage("Enter CaptureManagerBase.BeginCapture()", "Debug");
			// Default session: auto sequencing and sequence caching both on.
			BeginCapture(true, true);
			Auditor.LogMessage("Exit CaptureManagerBase.BeginCapture()", "Debug");
		}

		public virtual void BeginCapture(bool autoSequence, bool sequenceCaching)
		{
			// Copies the device's current rear-endorsement flag into the manager's configuration
			// before that configuration replaces the device's, so the flag carries over into the
			// new session.
			DeviceConfiguration.RearEndorsement =
				Device.Configuration.RearEndorsement;
			BeginCapture(autoSequence, sequenceCaching, DeviceConfiguration);
		}

		public virtual void BeginCapture(bool autoSequence, bool sequenceCaching, Syrinex.Direct.Configuration.DeviceConfiguration deviceConfig)
		{
			// SelectedGroup is read before the Run check below, so it must already be set; a
			// cancelled group is refused before any state changes.
			if (SelectedGroup.Cancelled)
				throw new ApplicationException(String.Format("Cannot capture to a cancelled group.\r\nCurrent Run: {0}, Current Group: {1}", _run.Id.ToString(), _selectedGroup.Id.ToString()));

			Auditor.LogMessage(String.Format("Enter BeginCapture( autoSequence:{0} )", autoSequence), "Debug");
			// Each capture session starts its pending-item count from zero.
			_pendingItemCount = 0;
			if (Run == null)
				CreateRun();

			// Only Idle becomes NewCapture; rescan and insert set their own mode before calling
			// here, and that mode is kept.
			if (InnerMode == ScanMode.Idle)
				InnerMode = ScanMode.NewCapture;

			Device.AutoSequence = autoSequence;
			Device.CacheCurrentSequence = sequenceCaching;
			Device.Configuration = deviceConfig;
			
			// Sends the group constraint name, work type and formatted processing date to the
			// device before scanning starts.
			SetSymbols();

			// Runs already tagged CheckOnly or Coupon_Check keep that work type; any other run
			// takes this manager's WorkTypeName.
			if (Run.WorkTypeName != "CheckOnly" && Run.WorkTypeName != "Coupon_Check")
				Run.WorkTypeName = WorkTypeName;

			if (IsDeviceInitialized && Device.Capturing)
			{
				Auditor.LogMessage("Device still in capture mode prior to BeginScanning. Attempting EndCapture.", "Debug");
				EndCapture();
				// After EndCapture the device gets up to four checks, 250 ms apart (about one
				// second in all); if it is still capturing on the fourth check an exception is
				// thrown.
				for (int i = 1; i <= 4; i++)
				{
					System.Threading.Thread.Sleep(250);
					if (Device.Capturing && i == 4)
					{
						throw new ApplicationException("Scanner is already initialized and it is scanning.");
					}
					else if (!Device.Capturing)
					{
						break;
					}
				}//I just want to try it agian in case the EndScanning call took a little bit to get the device back to idle
				// EndCapture left the mode at Idle, so it is set back to NewCapture here, even
				// when a rescan or insert mode had been set before this call.
				InnerMode = ScanMode.NewCapture;
			}
			Device.BeginScanning();
			Auditor.LogMessage(String.Format("Exit BeginCapture( autoSequence:{0} )", autoSequence), "Debug");
		}

		private void SetSymbols()
		{
			if (SelectedGroup != null && !string.IsNullOrEmpty(SelectedGroup.ConstraintName))
			{
				Device.SetSymbol("ConstraintName", SelectedGroup.ConstraintName);
			}
			Device.SetSymbol("WorkType", this.WorkTypeName);
			// Without an EndorsementDateFormat the processing date is sent in MM/dd/yyyy form. A
			// ConstraintName symbol is sent only for a group that has one; an earlier value is not
			// cleared here.
			if (string.IsNullOrEmpty(DeviceConfiguration.EndorsementDateFormat))
			{
				Device.SetSymbol("ProcessingDate", ProcessingDate.ToString("MM/dd/yyyy"));
			}
			else
			{
				Device.SetSymbol("ProcessingDate", ProcessingDate.ToString(DeviceConfiguration.EndorsementDateFormat));
			}
		}

		private void CreateRun()
		{
			// Assigning Run registers the run and raises the run-changed notifications before
			// Origin is set on it.
			Run = new CaptureRun();
			Run.Origin = OriginApplication;
		}

		public virtual void EndCapture()
		{
			Auditor.LogMessage("Enter CaptureManagerBase.EndCapture()", "Debug");
			// Insert or rescan bookkeeping is reset for the mode being left. For an insert this
			// also restores the device sequence that was saved when the insert began.
			if (InnerMode == ScanMode.ItemInsert)
			{
				ResetItemInsert();
			}
			else if (InnerMode == ScanMode.ItemRescan)
			{
				ResetItemRescan();
			}

			Device.EndScanning();
			// Every end of capture returns to Idle and clears the DPM history, so Dpm reads 0
			// until two new captures arrive.
			InnerMode = ScanMode.Idle;
			ResetDpm();
			Auditor.LogMessage("Exit CaptureManagerBase.EndCapture()", "Debug");
		}

		public bool DeviceHasPaper()
		{
			// Paper is reported only when the device status equals DeviceDoc.
			return (Device.GetDeviceStatus() == XCaptureStatus.DeviceDoc);
		}

		public virtual void BeginMarkItems(string[] text)
		{
			// Mark-items prints endorsement text without keeping numbering, so it may start only
			// from Idle.
			if (InnerMode != ScanMode.Idle)
				throw new InvalidOperationException("Cannot BeginMarkItems if ScanMode is not idle.");

			InnerMode = ScanMode.MarkItems;

			Syrinex.Direct.Configuration.DeviceConfiguration tempConfig = (Syrinex.Direct.Configuration.DeviceConfiguration)Device.Configuration.Clone();
			tempConfig.DownStreamDream = false;
			tempConfig.DupChecking = false;
			// Up to three lines are taken from text; extra elements are ignored and missing ones
			// become empty lines.
			tempConfig.EndorsementLine1 = text.Length > 0 ? text[0] : string.Empty;
			tempConfig.EndorsementLine2 = text.Length > 1 ? text[1] : string.Empty;
			tempConfig.EndorsementLine3 = text.Length > 2 ? text[2] : string.Empty;
			tempConfig.InlineDream = false;
			tempConfig.Iqa = false;
			// Only the rear and BOFD endorsement settings are saved for EndMarkItems; the rest of
			// this clone stays on the device until another configuration is assigned.
			_prevRearEndorsement = tempConfig.RearEndorsement;
			tempConfig.RearEndorsement = true;
			_prevBOFDEndorsementType = tempConfig.BOFDEndorsement;
			tempConfig.BOFDEndorsement = BOFDEndorsementType.None;
			// Increment 0 keeps the sequence number from advancing while marking. Duplicate
			// checks, IQA, both dream options and BOFD endorsement are off and rear endorsement is
			// forced on.
			tempConfig.SequenceConfiguration.Increment = 0;

			Device.AutoSequence = false;
			Device.CacheCurrentSequence = false;
			Device.Configuration = tempConfig;

			Device.BeginScanning();
		}

		public void EndMarkItems()
		{
			// Capture ends first; the saved endorsement flags are then written onto the device's
			// current configuration, which is the mark-items clone.
			EndCapture();
			Device.Configuration.BOFDEndorsement = _prevBOFDEndorsementType;
			Device.Configuration.RearEndorsement = _prevRearEndorsement;
		}

		public virtual void Clear()
		{
			Auditor.LogMessage("Enter CaptureManagerBase.Clear()", "Debug");
			// EndCapture is called only when Capturing is true, that is in NewCapture or
			// AdminRescan with a device present.
			if (Capturing)
				EndCapture();
			Run = null;
			SelectedGroup = null;
			// Restores the static default, undoing any work type set for the cleared run.
			WorkTypeName = DefaultWorkTypeName;
			SetCurrentRun(null);
			Auditor.LogMessage("Exit CaptureManagerBase.Clear()", "Debug");
		}

		private void SetCurrentRun(CaptureRun run)
		{
			// Guid.Empty is written when there is no run.
			RunIdFile.SetCurrentRun(run != null ? run.Id : Guid.Empty);
		}

		public void BeginItemRescan(Guid id)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.ItemRescan(Guid id=" + id + ")", "Debug");
			// A run must exist and contain the id; both are checked before anything changes.
			if (Run == null)
				throw new InvalidOperationException("CaptureRun must be instantiated prior to calling Rescan.");

			if (!Run.Items.Contains(id))
				throw new ArgumentException("Item ID not found in CaptureRun. Item must exist in CaptureRun to perform a Rescan");

			ScanMode tempMode = this._mode;
			// Errors from ending the current session are ignored so the rescan can still start.
			try { EndCapture(); }
			catch { /* ignore errors */}

			_rescanId = id;
			InnerMode = ScanMode.ItemRescan;

			// The clone disables duplicate checking and clears rear, payee and front endorsement
			// lines, so the rescanned document gets no endorsement printing and no duplicate
			// check; the rear flag is saved for ResetItemRescan.
			Syrinex.Direct.Configuration.DeviceConfiguration tempConfig = (Syrinex.Direct.Configuration.DeviceConfiguration)Device.Configuration.Clone();
			_prevRearEndorsement = tempConfig.RearEndorsement;
			tempConfig.DupChecking = false;
			tempConfig.RearEndorsement = false;
			tempConfig.PayeeEndorsementLine1 = string.Empty;
			tempConfig.PayeeEndorsementLine2 = string.Empty;
			tempConfig.PayeeEndorsementLine3 = string.Empty;
			tempConfig.PayeeEndorsementLine4 = string.Empty;
			tempConfig.EndorsementLine1 = string.Empty;
			tempConfig.EndorsementLine2 = string.Empty;
			tempConfig.EndorsementLine3 = string.Empty;

			// Auto sequencing and sequence caching are off for the rescan session.
			BeginCapture(false, false, tempConfig);

			// The mode saved before the rescan is written last, because EndCapture and the
			// InnerMode assignments in between overwrite _previousMode.
			_previousMode = tempMode;
			Auditor.LogMessage("Exit CaptureManagerBase.ItemRescan(Guid id=" + id + ")", "Debug");
		}

		public void CancelItemRescan()
		{
			// Clears the raw MICR and sequence that ItemRescanRequested set on the device, then
			// leaves rescan mode.
			Device.SetRescanProperties(String.Empty, 0);
			EndItemRescan();
		}

		protected virtual void EndItemRescan()
		{
			// Read before EndCapture, whose switch to Idle would overwrite _previousMode; the
			// saved mode is restored afterwards.
			ScanMode tempMode = _previousMode;
			EndCapture();
			InnerMode = tempMode;
			ResetItemRescan();
		}

		/// <summary>
		/// Also restores the rear-endorsement flag that BeginItemRescan saved.
		/// </summary>
		protected void ResetItemRescan()
		{
			RescanId = Guid.Empty;
			Device.Configuration.RearEndorsement = _prevRearEndorsement;
		}

		#region Insert Methods

		/// <summary>
		/// Sequence for a document placed in front of currentItem, found by its run index. With
		/// stripDeviceId the device id part is removed through Device.StripDeviceId, giving the
		/// bare counter BeginItemInsert needs.
		/// </summary>
		public double GetInsertSequence(CaptureItemBase currentItem, double seqIncrement, bool stripDeviceId)
		{
			double retVal = GetInsertSequence(Run.Items.IndexOf(currentItem), seqIncrement);
			if (stripDeviceId)
			{
				retVal = Device.StripDeviceId(retVal);
			}

			return retVal;
		}

		/// <summary>
		/// Lets listeners approve or refuse an insert through the args they receive.
		/// </summary>
		public void OnItemInsertApproval(ItemApprovalEventArgs args)
		{
			if (ItemInsertApproval != null)
			{
				ItemInsertApproval(this, args);
			}
		}

		public void BeginItemInsert(CaptureItemBase currentItem)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.ItemInsert()", "Debug");
			// A run must exist and contain currentItem.
			if (Run == null)
				throw new InvalidOperationException("CaptureRun must be instantiated prior to calling Insert.");

			if (!Run.Items.Contains(currentItem))
				throw new ArgumentException("Item ID not found in CaptureRun. Item must exist in CaptureRun to perform a Insert");
			
			Syrinex.Direct.Configuration.DeviceConfiguration tempConfig = (Syrinex.Direct.Configuration.DeviceConfiguration)Device.Configuration.Clone();

			// The insert sequence uses the configured increment, read before this clone's
			// increment is changed to 1 below.
			double seq = GetInsertSequence(currentItem,
				tempConfig.SequenceConfiguration.Increment, true);

			// The current mode is saved before EndCapture changes it, and it is written to
			// _previousMode at the end.
			ScanMode tempMode = this._mode;
			EndCapture();

			_insertPrevId = currentItem.Id;

			tempConfig.SequenceConfiguration.Increment = 1;
			// The device's own sequence is saved so ResetItemInsert can restore it; caching is
			// turned off so the insert numbers are not kept.
			_currentSequenceNumber = Device.CurrentSequence;
			Device.CacheCurrentSequence = false;
			//this needs to be -1 from the Actual value we need, because we are going to call BeginCapture with AutoSequence set to true.
			//this causes the very first item being scanned to get the sequence of CurrentSequence + Increment.
			//The method "seq" calculates the actual value that we need to inject.
			Device.CurrentSequence = seq - 1;

			InnerMode = ScanMode.ItemInsert;

			BeginCapture(true, false, tempConfig);

			_previousMode = tempMode;
			Auditor.LogMessage("Exit CaptureManagerBase.ItemInsert()", "Debug");
		}

		public void CancelItemInsert()
		{
			// Cancelling leaves insert mode the same way a completed insert does.
			EndItemInsert();
		}

		protected virtual void EndItemInsert()
		{
			ScanMode tempMode = _previousMode;
			EndCapture();
			InnerMode = tempMode;
			ResetItemInsert();
		}

		protected void ResetItemInsert()
		{
			_insertPrevId = Guid.Empty;
			// Also called from EndCapture when leaving ItemInsert mode, so the saved sequence is
			// written back on either path.
			Device.CurrentSequence = _currentSequenceNumber;
		}

		/// <summary>
		/// Reports whether a free sequence number exists in front of currentItem. Example with
		/// increment 10 and current sequence 1010: the search starts at 1001; with a previous item
		/// at 1003 it moves to 1004, which differs from 1010, so true. With a previous item at 1009
		/// it walks up to 1010, so false. The first item has no loop and is false only when the
		/// increment is 1.
		/// </summary>
		public bool CanInsertBefore(CaptureItemBase currentItem)
		{
			Syrinex.Direct.Configuration.DeviceConfiguration tempConfig = (Syrinex.Direct.Configuration.DeviceConfiguration)Device.Configuration.Clone();

			double firstSeq = currentItem.CaptureSequence;
			double seq = firstSeq - tempConfig.SequenceConfiguration.Increment + 1;
			int itemIndex = Run.Items.IndexOf(currentItem);
			if (itemIndex > 0) //There's an item before this one....
			{
				for (; seq <= Run.Items[itemIndex - 1].CaptureSequence && seq < firstSeq; seq++)
				{ }
			}

			if (seq == firstSeq)
				return false;
			return true;
		}

		#endregion

		public VirtualItem AddVirtualItem(string itemTypeName, Currency amount, StringDictionary dictionary)
		{
			// Index -1 appends the item to the selected group.
			return AddVirtualItem(itemTypeName, amount, dictionary, -1);
		}

		public virtual VirtualItem AddVirtualItem(string itemTypeName, Currency amount, StringDictionary dictionary, int idx)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.AddVirtualItem(...)", "Debug");
			// Creation validates the run state and picks the sequence; the protection settings are
			// then copied onto the item before its files are encrypted.
			VirtualItem retVal = CreateVirtualItem(itemTypeName, amount, dictionary, idx);
			retVal.EnableDataProtection = EnableDataProtection;
			retVal.DataProtectionEntropy = DataProtectionEntropy;

			//if data protection is enabled then encrypt the files
			if (EnableDataProtection == true)
			{
				string filePath = "";
				// The cast needs the item's ImageProvider to be a LocalFileImageProvider; each
				// ImageType that has an existing file is encrypted in place.
				LocalFileImageProvider imageProvider = (LocalFileImageProvider)retVal.ImageProvider;
				MerchantDataProtection merchDataProtection = new MerchantDataProtection(retVal.DataProtectionEntropy);

				foreach (ImageType imgType in Enum.GetValues(typeof(ImageType)))
				{
					filePath = imageProvider.GetPath(imgType, retVal);
					if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
						merchDataProtection.EncryptFile(filePath);
				}
			}

			Run.WorkTypeName = WorkTypeName;
			// A valid index places the item in front of the run item at that run-wide index,
			// inside that item's own group, which may not be the selected group. Otherwise AddItem
			// appends it to the selected group and subscribes item_PropertyChanged; the insert
			// branch does not subscribe it.
			if (idx >= 0 && idx < Run.Items.Count)
			{
				CaptureItemBase rel = Run.Items[idx];
				int relIdx = rel.ParentGroup.Items.IndexOf(rel);
				rel.ParentGroup.Items.Insert(relIdx, retVal);
			}
			else
			{
				this.AddItem(retVal);
			}
			Auditor.LogMessage("Exit CaptureManagerBase.AddVirtualItem(...)", "Debug");
			return retVal;
		}

		public virtual VirtualItem CreateVirtualItem(string itemTypeName, Currency amount, StringDictionary dictionary)
		{
			// Index -1 takes the device's next sequence, as for a plain append.
			return CreateVirtualItem(itemTypeName, amount, dictionary, -1);
		}

		public PhysicalItem ConvertToPhysicalItem(VirtualItem vItem)
		{
			// Only the properties listed below are copied to the new PhysicalItem; anything not
			// listed is left at the new item's defaults.
			PhysicalItem retVal = new PhysicalItem();
			retVal.Amount = vItem.Amount;
			retVal.AmountType = vItem.AmountType;
			retVal.BackBitonalBytes = vItem.BackBitonalBytes;
			retVal.BackGrayscaleBytes = vItem.BackGrayscaleBytes;
			retVal.Cancelled = vItem.Cancelled;
			retVal.CaptureSequence = vItem.CaptureSequence;
			retVal.Created = vItem.Created;
			retVal.CustomFields = vItem.CustomFields;
			retVal.Fields = vItem.Fields;
			retVal.FormattedAmount = vItem.FormattedAmount;
			retVal.FrontBitonalBytes = vItem.FrontBitonalBytes;
			retVal.FrontGrayscaleBytes = vItem.FrontGrayscaleBytes;
			retVal.Id = vItem.Id;
			retVal.ImageProvider = vItem.ImageProvider;
			retVal.ItemTypeName = vItem.ItemTypeName;
			retVal.Level = vItem.Level;
			retVal.Origin = vItem.Origin;
			retVal.RawMicr = vItem.RawMicr;
			retVal.Stage = vItem.Stage;
			retVal.TransmissionGuid = vItem.TransmissionGuid;
			retVal.UserEdited = vItem.UserEdited;

			return retVal;
		}

		/// <summary>
		/// Index 0 gives the first item's sequence minus the increment plus 1; any other index
		/// gives the previous item's sequence plus 1. Example: a first item at 1010 with increment
		/// 10 gives 1001, and a previous item at 1003 gives 1004. A negative index throws.
		/// </summary>
		public double GetInsertSequence(int itemIndex, double increment)
		{
			if (itemIndex < 0) throw new ArgumentException("Index must be greater than 0.", "itemIndex");

			double retVal = -1;
			double seq = -1;

			if (itemIndex == 0)
			{
				seq = Run.Items[itemIndex].CaptureSequence - increment;
			}
			else
			{
				seq = Run.Items[itemIndex - 1].CaptureSequence;
			}

			retVal = seq + 1;

			return retVal;
		}

		public virtual VirtualItem CreateVirtualItem(string itemTypeName, Currency amount, StringDictionary dictionary, int idx)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.CreateVirtualItem(...)", "Debug");
			// Both a run and a selected group are required; an idx greater than the item count
			// throws, while idx equal to the count is allowed.
			if (Run == null || SelectedGroup == null)
				throw new InvalidOperationException("Neither Run or SelectedGroup can be null.");

			if (Run.Items.Count < idx)
				throw new ArgumentException("Value of parameter is greater than collection size", "idx");

			// The first item of a run pushes the manager's configuration to the device.
			if (Run.Items.Count == 0)
				Device.Configuration = DeviceConfiguration;

			VirtualItem retVal;

			double seq = -1;
			double increment = DeviceConfiguration.SequenceConfiguration.Increment;
			// Three cases. An idx inside the run gives an insert sequence. An idx equal to a
			// non-zero count gives the last item's sequence plus 1. Otherwise, with idx -1 or an
			// empty run, the dictionary gets the device's next sequence with the device id
			// appended, and -1 is passed to GenerateVirtualItem.
			if (idx >= 0 && Run.Items.Count > idx)
			{
				seq = GetInsertSequence(idx, increment);
				dictionary["CaptureSequence"] = seq.ToString();
			}
			else if (idx > 0)
			{
				seq = Run.Items[Run.Items.Count - 1].CaptureSequence + 1;
				dictionary["CaptureSequence"] = seq.ToString();
			}
			else
			{
				dictionary["CaptureSequence"] = Device.AppendDeviceId(Device.CurrentSequence + increment).ToString();
			}

			SetSymbols();

			retVal = Device.GenerateVirtualItem(itemTypeName, amount, dictionary, seq);
			retVal.Origin = OriginApplication;
			// Key case is normalised before the UserName field is written, so a lower-case
			// duplicate of a known key does not remain.
			FixFieldKeyCapitalization(retVal);
			// The UserName field is written only when that key is registered in
			// CaptureFieldDictionary.
			if (CaptureFieldDictionary.AvailableKeys[CaptureField.UserName] != null)
			{
				retVal.Fields[CaptureField.UserName] = GateKeeper.Username;
			}
			// Writes back the increment read on entry, so the configuration ends with that value
			// even if generation changed it.
			DeviceConfiguration.SequenceConfiguration.Increment = increment;
			Auditor.LogMessage("Exit CaptureManagerBase.CreateVirtualItem(...)", "Debug");
			return retVal;
		}

		public virtual bool RemoveItemDuplicateHistory(System.Guid itemId)
		{
			try
			{
				// The Device getter can create and initialize a device here; if that throws, the
				// error is logged and false is returned.
				if (Device == null)
					return false;
			}
			catch (Exception ex)
			{
				Auditor.LogError((ex));
				return false;
			}
			return Device.RemoveItemDuplicateHistory(itemId);
		}

		/// <summary>
		/// This method writes the CaptureRun xml to the specified file.
		/// </summary>
		/// <param name="run">The CaptureRun to Serialize.</param>
		/// <param name="fileName">The name of the file to write.</param>
		public void WriteCaptureRunXml(CaptureRun run, string fileName)
		{
			// FileMode.Create replaces an existing file of that name.
			using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{
				WriteCaptureRunXml(run, fs);
			}
		}

		/// <summary>
		/// This method writes the CaptureRun xml to the specified stream.
		/// </summary>
		/// <param name="run">The CaptureRun to Serialize.</param>
		/// <param name="stream">The Stream to write to.</param>
		public void WriteCaptureRunXml(CaptureRun run, Stream stream)
		{
			XmlSerializer s = new XmlSerializer(typeof(CaptureRun));

			s.Serialize(stream, run);
		}

		/// <summary>
		/// This method approves or denys a SuspendedItem that is being created on check.
		/// </summary>
		/// <param name="approve">Yes or No</param>
		public void ApproveSuspendedItem(bool approve)
		{
			// Uses the field, not the lazy Device property, so a device must already exist.
			_device.ApproveSuspendedItem(approve);
		}

		public void SetSymbols(CaptureFieldDictionary dict)
		{
			// All symbols are cleared first, so the device ends up with exactly the dictionary's
			// entries.
			Device.ClearSymbols();
			foreach (string key in dict.Keys)
			{
				Device.SetSymbol(key, dict[key]);
			}
		}

		public virtual void StartCarProcess()
		{

		}

		public string GetUserStatusExceptionText(UserStatus status)
		{
			// Any status not listed, including unknown ones, maps to "Invalid User".
			return (status == UserStatus.InvalidUser) ? "Invalid User" :
				(status == UserStatus.InvalidInstitution) ? "Invalid Institution" :
				(status == UserStatus.LockedUser) ? "Locked User" :
				"Invalid User";
		}

		public void OnItemEdited(Utility.CaptureItemEventArgs e)
		{
			// Acts only with risk review enabled, a physical item, and both values non-null and
			// different.
			if (this != null && this.DeviceConfiguration != null && this.DeviceConfiguration.IsRiskReviewEnabled && e.Item is PhysicalItem)
			{
				PhysicalItem item = (PhysicalItem) e.Item;
				if (e.CurrentValue != null && e.PreviousValue != null && e.CurrentValue != e.PreviousValue)
				{
					// Risk review runs on a background task; ContinueWith runs the status update
					// once that task ends, whether or not it threw.
					Task.Factory.StartNew(() => {
						PerformRiskReviewAnalysis(item);
					}).ContinueWith((a) => {
						ItemAnalyzer.UpdateStatus(item);
					});
				}
			}
		}

		#endregion

		#region Private Methods

		private void _device_ItemCaptured(object sender, CaptureEventArgs e)
		{
			// The item is processed first and its time recorded afterwards for the DPM estimate.
			Auditor.LogMessage("Enter CaptureManagerBase._device_ItemCaptured(...)", "Debug");
			OnItemCaptured(e);
			RecordCapture();
			Auditor.LogMessage("Exit CaptureManagerBase._device_ItemCaptured(...)", "Debug");
		}

		private void _device_DeviceStateChanged(object sender, DeviceStateChangedEventArgs e)
		{
			Auditor.LogMessage("Enter CaptureManagerBase._device_DeviceStateChanged(...)", "Debug");
			OnDeviceStateChanged(e);
			Auditor.LogMessage("Exit CaptureManagerBase._device_DeviceStateChanged(...)", "Debug");
		}

		private void _device_CaptureExceptionOccured(object sender, CaptureExceptionEventArgs e)
		{
			Auditor.LogMessage("Enter CaptureManagerBase._device_CaptureExceptionOccured(...)", "Debug");
			OnCaptureExceptionOccured(e);
			Auditor.LogMessage("Exit CaptureManagerBase._device_CaptureExceptionOccured(...)", "Debug");
		}

		private void _device_CapturingChanged(object sender, CapturingChangedEventArgs e)
		{
			Auditor.LogMessageVerbose("Enter CaptureManagerBase._device_CapturingChanged(...)");
			// The device reports each capturing change. Without ScanAttempted one item is counted
			// as pending; with it one is released, which can raise AllItemsCompleted.
			if (e.ScanAttempted)
				DecrementPendingItemCountAndFireCompleted();
			else
				Interlocked.Increment(ref _pendingItemCount);
			Auditor.LogMessageVerbose("Enter CaptureManagerBase._device_CapturingChanged(...)");
		}

		protected virtual void OnDeviceStateChanged(DeviceStateChangedEventArgs e)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.OnDeviceStateChanged(...)", "Debug");
			// A disabled device clears the DPM history so the rate restarts at 0.
			if (e.CurrentDeviceState == CaptureDeviceState.Disabled)
			{
				ResetDpm();
			}
			if (DeviceStateChanged != null)
			{
				DeviceStateChanged(this, e);
			}
			Auditor.LogMessage("Exit CaptureManagerBase.OnDeviceStateChanged(...)", "Debug");
		}

		protected virtual void OnCaptureExceptionOccured(CaptureExceptionEventArgs e)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.OnCaptureExceptionOccured(...)", "Debug");
			// A registration error stops capture when running and deinitializes the device, so the
			// next Device read builds a new one; listeners are still notified afterwards.
			if (e.Status == XCaptureStatus.ErrorRegistration.ToString())
			{
				if (Capturing)
				{
					EndCapture();
				}
				DeinitializeDevice();
			}
			if (CaptureExceptionOccured != null)
			{
				CaptureExceptionOccured(this, e);
			}
			Auditor.LogMessage("Exit CaptureManagerBase.OnCaptureExceptionOccured(...)", "Debug");
		}

		protected virtual void OnItemCaptured(CaptureEventArgs e)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.OnItemCaptured(...)", "Debug");
			// Cancelled items are ignored entirely: not added, not analysed, not counted.
			if (!e.Item.Cancelled)
			{
				// User, origin and mode are stamped on the ThreadHandle thread before routing.
				if (ThreadHandle.InvokeRequired())
				{
					ThreadHandle.Invoke(new System.Action(() => SetItemFields(e.Item)));
				}
				else
				{
					SetItemFields(e.Item);
				}

				switch (InnerMode)
				{
					case ScanMode.ItemRescan:
						// When no original is found the scan is kept as a new item; by then
						// ProcessRescanItem has already ended rescan mode.
						if (!ProcessRescanItem(e.Item))
						{
							ProcessNewItem(e.Item);
						}
						break;

					case ScanMode.ItemInsert:
						ProcessInsertItem(e.Item);
						break;

					case ScanMode.NewCapture:
						ProcessNewItem(e.Item);
						break;

					case ScanMode.AdminRescan:
						ProcessAdminRescanItem(e.Item);
						break;

					// Idle, MarkItems and other modes are treated like new captures, so those
					// documents are added to the selected group as well.
					default:
						ProcessNewItem(e.Item);
						break;
				}
				Trace.WriteLine("Processed Item with Sequence - " + e.Item.CaptureSequence, "Information");
			}
			Auditor.LogMessage("Exit CaptureManagerBase.OnItemCaptured(...)", "Debug");
		}

		private void SetItemFields(PhysicalItem item)
		{
			if (CaptureFieldDictionary.AvailableKeys[CaptureField.UserName] != null)
			{
				item.Fields[CaptureField.UserName] = GateKeeper.Username;
			}
			item.Origin = OriginApplication;
			// Records the stored mode as an int on the item.
			item.ScanMode = (int)ScanMode;
		}

		protected virtual void SubscribeToEventsOnRunChanged(CaptureRun run)
		{
			// Subscribes to whatever Run holds now; the run argument itself is not read, and
			// handlers on an earlier run are not removed here.
			Run.ItemRemoved += Run_ItemRemoved;
			Run.ItemUpdated += Run_ItemUpdated;
			Run.GroupRemoved += Run_GroupRemoved;
		}

		protected virtual void OnCaptureRunChanged(Utility.CaptureRunEventArgs e)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.OnCaptureRunChanged(...)", "Debug");

			if (Run != null)
			{
				SubscribeToEventsOnRunChanged(Run);
			}

			// Only an existing device receives the new run; a device created later gets Run
			// through GetNewDevice.
			if (IsDeviceInitialized)
				Device.Run = Run;

			// Clears the file and then writes the current id; with no run both writes store
			// Guid.Empty.
			SetCurrentRun(null);
			SetCurrentRun(Run);

			if (CaptureRunChanged != null)
				CaptureRunChanged(this, e);

			Auditor.LogMessage("Exit CaptureManagerBase.OnCaptureRunChanged(...)", "Debug");
		}

		public virtual void ItemRescanRequested(object sender, CaptureItemEventArgs e)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.RescanRequested(...)", "Debug");

			// Rescan is started only from NewCapture or Idle, and only for an item with a
			// non-empty id.
			if (InnerMode == ScanMode.NewCapture || InnerMode == ScanMode.Idle)
			{
				if (e.Item != null && e.Item.Id != Guid.Empty)
				{
					// Raw MICR and sequence are set on the device before rescan mode begins;
					// CancelItemRescan clears them again.
					Device.SetRescanProperties(e.Item.RawMicr, e.Item.CaptureSequence);
					BeginItemRescan(e.Item.Id);
				}
			}
			Auditor.LogMessage("Exit CaptureManagerBase.RescanRequested(...)", "Debug");
		}

		public void ItemInsertRequested(object sender, CaptureItemEventArgs e)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.InsertRequested(...)", "Debug");
			// Insert is started only from NewCapture or Idle, and only for an item with a
			// non-empty id.
			if (InnerMode == ScanMode.NewCapture || InnerMode == ScanMode.Idle)
			{
				if (e.Item != null && e.Item.Id != Guid.Empty)
				{
					BeginItemInsert(e.Item);
				}
			}
			Auditor.LogMessage("Exit CaptureManagerBase.InsertRequested(...)", "Debug");
		}

		public void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			DateTime before = DateTime.Now;
			// A user edit triggers a low-speed reparse; any failure is shown in a message box and
			// logged rather than thrown.
			if (e.PropertyName == CaptureItemBase.UserEditedPropertyName && sender is CaptureItemBase)
			{
				CaptureItemBase item = (CaptureItemBase)sender;
				try
				{
					ParseItemLowSpeed(item);
				}
				catch (Exception ex)
				{
					MessageBox.Show(Resources.MessageCannotParseLowSpeed, Resources.TitleParseLowSpeedError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					Auditor.LogError(ex);
				}
			}
			else if (e.PropertyName == CaptureItemBase.CancelledPropertyName && sender is CaptureItemBase)
			{
				CaptureItemBase item = (CaptureItemBase)sender;
				// Only cancelling removes duplicate history; clearing the flag again does nothing
				// here.
				if (item.Cancelled)
					RemoveItemDuplicateHistory(item.Id);
			}
		}

		private void CaptureManagerBase_ItemAnalysisCompleted(object sender, Utility.CaptureItemEventArgs e)
		{
			Auditor.LogMessage("Enter CaptureManagerBase_ItemAnalysisCompleted", "Debug");
			// May run on the analyzer's thread; OnItemCompleted marshals its own UI work.
			OnItemCompleted(e);
			Auditor.LogMessage("Exit CaptureManagerBase_ItemAnalysisCompleted", "Debug");
		}

		protected virtual void Run_ItemRemoved(object sender, ListChangedEventArgs e)
		{
			try
			{
				// Other event-argument types are ignored; reading Device can create the device.
				if (e is Utility.CaptureListChangedEventArgs && Device != null)
				{
					Utility.CaptureListChangedEventArgs cE = (Utility.CaptureListChangedEventArgs)e;
					RemoveItemDuplicateHistory(cE.Item.Id);
				}
			}
			catch (XCaptureStatusException ex)
			{
				Auditor.LogError(ex);
				Auditor.LogMessageVerbose(
					   ex.ToString());
			}
		}

		protected virtual void Run_ItemUpdated(object sender, ListChangedEventArgs e)
		{
			try
			{
				if (e is Utility.CaptureListChangedEventArgs && Device != null)
				{
					Utility.CaptureListChangedEventArgs cE = (Utility.CaptureListChangedEventArgs)e;
					// Only updates that leave the item cancelled remove its duplicate history.
					if (cE.Item.Cancelled)
						RemoveItemDuplicateHistory(cE.Item.Id);
				}
			}
			catch (XCaptureStatusException ex)
			{
				Auditor.LogError(ex);
				Auditor.LogMessageVerbose(
					   ex.ToString());
			}
		}

		/// <summary>
		/// When the selected group is removed, the group before it is selected, or the last group
		/// when the removed one was first or the index is out of range. Removing the last remaining
		/// group leaves no group selected.
		/// </summary>
		private void Run_GroupRemoved(object sender, ListChangedEventArgs e)
		{
			// Example: groups A, B, C with B selected; removing B (old index 1) selects A.
			// Removing A while it is selected (old index 0) selects C. When a group other than the
			// selected one is removed, nothing changes.
			if (-1 == Run.Groups.IndexOf(SelectedGroup))
			{
				int newIndex = e.OldIndex - 1;
				if (e.OldIndex > 0 && newIndex < Run.Groups.Count)
				{
					SelectedGroup = Run.Groups[newIndex];
				}
				else
				{
					SelectedGroup = Run.Groups.Count > 0 ? Run.Groups[Run.Groups.Count - 1] : null;
				}
			}
		}

		protected virtual bool ProcessRescanItem(PhysicalItem rescanItem)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.ProcessRescanItem(...)", "Debug");
			bool retVal = false;
			PhysicalItem item = null;
			if (Run != null)
			{
				// RescanId is cleared whether or not the item is found, so a second scan in the
				// same session is not treated as a rescan.
				int idx = Run.Items.IndexOf(RescanId);
				RescanId = Guid.Empty;
				if (idx >= 0)
				{
					if (Run.Items[idx] is PhysicalItem)
					{
						item = (PhysicalItem)Run.Items[idx];
						if (ThreadHandle.InvokeRequired())
						{
							UpdateRescanItemDelegate d =
								new UpdateRescanItemDelegate(UpdateRescanItem);
							ThreadHandle.Invoke(d, new object[] { item, rescanItem });
						}
						else
						{
							UpdateRescanItem(item, rescanItem);
						}
						retVal = true;
					}
				}
			}
			// Rescan mode always ends here. False is returned when there is no run, the id is
			// missing or the item is not physical, and OnItemCaptured then adds the scan as a new
			// item.
			EndItemRescan();

			// ItemRescanned is raised after rescan mode has ended, carrying the original item now
			// holding the new images.
			if (retVal && ItemRescanned != null)
				ItemRescanned(this, new CaptureEventArgs(item));

			Auditor.LogMessage("Exit CaptureManagerBase.ProcessRescanItem(...)", "Debug");
			return retVal;
		}

		protected virtual void ProcessInsertItem(PhysicalItem insertItem)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.ProcessInsertItem(...)", "Debug");
			bool retVal = false;
			// If the previous item is gone, the scanned item is not added and insert mode ends.
			int idx = Run.Items.IndexOf(_insertPrevId);
			CaptureItemBase beforeInsert = idx >= 0 ? Run.Items[idx] : null;
			if (beforeInsert != null)
			{
				CaptureGroup group = beforeInsert.ParentGroup;
				// The previous item's index inside its own group is used, so the insert lands
				// directly in front of it in that group.
				int seqIdx = group.Items.IndexOf(beforeInsert);
				if (seqIdx >= 0) //Sequence found
				{
					// A type the group does not accept is kept but renamed to the Error item type.
					if (!group.CanAdd(insertItem.ItemTypeName))
						insertItem.ItemTypeName = CaptureItemType.Error.Name;
					InsertItem(seqIdx, insertItem, group);
					// Insert mode ends, restoring the mode and device sequence, before the capture
					// and insert events are raised.
					EndItemInsert();
					retVal = true;

					if (ItemCaptured != null)
						ItemCaptured(this, new CaptureEventArgs(insertItem));

					if (ItemInserted != null)
						ItemInserted(this, new CaptureItemEventArgs(insertItem));

					// Inserted items skip the AnalysisQueue; analysis is started directly. The
					// pending count is taken back down in OnItemCompleted.
					Interlocked.Increment(ref _pendingItemCount);
					PerformAnalysis(insertItem);
				}
			}
			if (!retVal)
			{
				EndItemInsert();
			}

			Auditor.LogMessage("Exit CaptureManagerBase.ProcessInsertItem(...)", "Debug");
		}

		protected virtual void ProcessNewItem(PhysicalItem item)
		{
			if (item != null)
			{
				Auditor.LogMessage(String.Format("Enter CaptureManagerBase.ProcessNewItem({0})", item.Id), "Debug");
			}
			else
			{
				Auditor.LogMessage("Enter CaptureManagerBase.ProcessNewItem(...)", "Debug");
			}

			// Both a run and a selected group are required; a null item passes the logging above
			// but fails at the CanAdd check.
			if (Run == null || SelectedGroup == null)
				throw new InvalidOperationException("CaptureRun and SelectedGroup must both be non-null.");

			if (!SelectedGroup.CanAdd(item.ItemTypeName))
				item.ItemTypeName = CaptureItemType.Error.Name;

			// Starts true and is cleared only after enqueueing, so any exception from AddItem, the
			// ItemCaptured handlers or Enqueue releases the count again in finally and cannot
			// block AllItemsCompleted.
			bool exceptionOccurred = true;

			try
			{
				Interlocked.Increment(ref _pendingItemCount);
				// Set only for courtesy amounts above the soft item limit. With a soft limit of
				// 500, 600 gives true and 500 gives false.
				item.AmountLimitExceeded = AmountLimits != null
					&& item.Amount != null
					&& item.AmountType == AmountType.CourtesyAmount
					&& item.Amount > AmountLimits.ItemLimit.Soft;
				AddItem(item);

				if (ItemCaptured != null)
					ItemCaptured(this, new CaptureEventArgs(item));

				// The queue analyses the item later; its count is released in OnItemCompleted.
				AnalysisQueue.Enqueue(item);
				exceptionOccurred = false;
			}
			finally
			{
				if (exceptionOccurred == true)
				{
					DecrementPendingItemCountAndFireCompleted();
				}
			}
			Auditor.LogMessage("Exit CaptureManagerBase.ProcessNewItem(...)", "Debug");
		}

		public void PerformAnalysisThread(object item)
		{
			// WaitCallback adapter for the thread pool; the state object must be a PhysicalItem.
			PerformAnalysis((PhysicalItem)item);
		}

		protected virtual void ProcessAdminRescanItem(PhysicalItem item)
		{
			Auditor.LogMessage("Enter CaptureManagerBase.ProcessAdminRescanItem(...)", "Debug");
			// An admin rescan clears the enterprise duplicate flag and sets analysis back to
			// Pending before the item is added and analysed again on a thread-pool thread.
			item.Analysis.EnterpriseDuplicate = new EnterpriseDuplicateResults { IsDuplicate = false };
			item.Analysis.Status = AnalysisStatus.Pending;

			if (!SelectedGroup.CanAdd(item.ItemTypeName))
				item.ItemTypeName = CaptureItemType.Error.Name;

			AddItem(item);

			if (ItemCaptured != null)
				ItemCaptured(this, new CaptureEventArgs(item));

			Interlocked.Increment(ref _pendingItemCount);
			ThreadPool.QueueUserWorkItem(new WaitCallback(PerformAnalysisThread), item);
			Auditor.LogMessage("Exit CaptureManagerBase.ProcessAdminRescanItem(...)", "Debug");
		}

		protected virtual void PerformAnalysis(PhysicalItem item)
		{
			if (item == null)
			{
				Auditor.LogMessage("Enter CaptureManagerBase.PerformAnalysis null item", "Debug");
				return;
			}
			Auditor.LogMessage("Enter CaptureManagerBase.PerformAnalysis: " + item.Id.ToString(), "Debug");
			try
			{
				Auditor.LogMessage("CaptureManagerBase.PerformAnalysis _pendingItemCount = " + _pendingItemCount, "Debug");

				// Async analysis passes the run along; sync analysis blocks this thread. Risk
				// review and a status update then follow on a background task.
				if (AsyncAnalysis)
				{
					ItemAnalyzer.PerformItemAnalysisAsync(Run, item);
				}
				else
				{
					ItemAnalyzer.PerformItemAnalysis(item);
				}
				Task.Factory.StartNew(() => {
					PerformRiskReviewAnalysis(item);
				}).ContinueWith((a) => {
					ItemAnalyzer.UpdateStatus(item);
				});
			}
			catch (Exception ex)
			{
				// If starting analysis throws, the status is still updated and the error is
				// logged; releasing the pending count depends on the analyzer raising
				// ItemAnalysisCompleted.
				ItemAnalyzer.UpdateStatus(item);
				Auditor.LogError(ex);
			}
			Auditor.LogMessage("Exit CaptureManagerBase.PerformAnalysis: " + item.Id.ToString(), "Debug");
		}

		public virtual void DeinitializeDevice()
		{
			// After this the field is null, so the next Device read creates and initializes a
			// fresh device.
			if (_device != null)
			{
				_device.Deinitialize();
				_device = null;
			}
		}

		public virtual void InitializeDevice()
		{
			InitializeDevice(true, DeviceConfiguration);
		}

		protected virtual CaptureDeviceBase GetNewDevice(CaptureRun run, Syrinex.Direct.Configuration.DeviceConfiguration deviceConfig, bool useCommonCachePaths)
		{
			// The device data cache is the "Data" subfolder of either the common or the local
			// cache path; the user cache directory is passed unless common paths are requested.
			string cachePath = useCommonCachePaths ? CommonCachePath : LocalCachePath;
			cachePath = Path.Combine(cachePath, "Data");

			CaptureDeviceBase dev =
				new CaptureDevice(run, deviceConfig, cachePath, ConfigDirectory, useCommonCachePaths ? CommonCachePath : UserCacheDirectory);

			return dev;
		}

		public void InitializeDevice(bool autoSequence, Syrinex.Direct.Configuration.DeviceConfiguration deviceConfig, bool useCommonCachePaths)
		{
			// Cloned so the caller's configuration is not changed; disabling auto sequencing also
			// turns rear endorsement off.
			Syrinex.Direct.Configuration.DeviceConfiguration tempConfig = (Syrinex.Direct.Configuration.DeviceConfiguration)deviceConfig.Clone();
			if (!autoSequence)
				tempConfig.RearEndorsement = false;

			_device = GetNewDevice(Run, tempConfig, useCommonCachePaths);

			// Both the device id and the sequence prefix take SequencePrefix.
			_device.DeviceId = SequencePrefix;
			_device.SequencePrefix = SequencePrefix;

			// Handlers are attached before Initialize, so events raised during initialization
			// already reach this manager.
			_device.ItemCaptured += _device_ItemCaptured;
			_device.DeviceStateChanged += _device_DeviceStateChanged;
			_device.CaptureExceptionOccured += _device_CaptureExceptionOccured;
			_device.CapturingChanged += _device_CapturingChanged;
			DateTime before = DateTime.Now;
			_device.Initialize();
		}

		protected virtual void InitializeDevice(bool autoSequence, Syrinex.Direct.Configuration.DeviceConfiguration deviceConfig)
		{
			InitializeDevice(autoSequence, deviceConfig, false);
		}

		protected virtual void AddItem(CaptureItemBase item)
		{
			// The group add runs on the ThreadHandle thread; the property-change subscription then
			// happens on the calling thread.
			if (ThreadHandle.InvokeRequired())
			{
				ThreadHandle.Invoke(new System.Action(() => SelectedGroup.Items.Add(item)));
			}
			else
			{
				SelectedGroup.Items.Add(item);
			}

			item.PropertyChanged += item_PropertyChanged;
		}

		protected void InsertItem(int idx, CaptureItemBase item, CaptureGroup group)
		{
			if (ThreadHandle.InvokeRequired())
			{
				// Calls itself again on the ThreadHandle thread, where the direct branch performs
				// the insert.
				ThreadHandle.Invoke(new System.Action(() => InsertItem(idx, item, group)));
			}
			else
			{
				group.Items.Insert(idx, item);
			}

			item.PropertyChanged += item_PropertyChanged;
		}

		protected virtual void OnItemCompleted(Utility.CaptureItemEventArgs e)
		{
			if (e.Item is PhysicalItem)
			{
				PhysicalItem item = (PhysicalItem)e.Item;
				// A low-speed reparse and error mapping happen only when recognition returned at
				// least one field.
				if (item.Analysis != null && item.Analysis.RecognitionResults != null && item.Analysis.RecognitionResults.Fields.Count > 0)
				{
					ParseItemLowSpeed(item);
					MapEltalinAnywhereFailuresToCaptureErrors(item);
				}
			}
			if (ItemCompleted != null)
			{
				ItemCompleted(this, e);
			}
			Auditor.LogMessage("Item Completed", "Debug");
			// Last step, after listeners ran; reaching zero here can raise AllItemsCompleted.
			DecrementPendingItemCountAndFireCompleted();
		}

		private void MapEltalinAnywhereFailuresToCaptureErrors(PhysicalItem item)
		{
			List<CaptureError> captureErrorNames = null;

			// Does nothing when no error codes are registered.
			if (CaptureError.AvailableErrorCodes != null)
			{
				captureErrorNames = CaptureError.AvailableErrorCodes.OfType<CaptureError>().ToList();
			}

			if (captureErrorNames == null)
			{
				return;
			}

			foreach (var field in item.Analysis.RecognitionResults.Fields)
			{
				// A failed field adds a capture error only when its name matches a registered
				// error code ignoring case and that error is not already on the item.
				if (!field.Passed && !item.Analysis.CaptureErrors.Contains(field.Name) && captureErrorNames.FirstOrDefault(e => e.Name.Equals(field.Name, StringComparison.OrdinalIgnoreCase)) != null)
				{
					item.Analysis.AddCaptureError(field.Name);
				}
			}
		}

		/// <summary>
		/// Hook with no default work; OnItemEdited and PerformAnalysis call it on a background
		/// task.
		/// </summary>
		public virtual void PerformRiskReviewAnalysis(PhysicalItem item)
		{
		}

		private void DecrementPendingItemCountAndFireCompleted()
		{
			// Fires only when the count reaches exactly zero, a device exists and it is not
			// capturing, so completion is held back while scanning continues.
			if (Interlocked.Decrement(ref _pendingItemCount) == 0 && _device != null && !_device.Capturing)
			{
				OnAllItemsCompleted();
			}
			Auditor.LogMessage("FireAllItemsCompletedIfNoPendingItems _pendingItemCount = " + _pendingItemCount, "Debug");
		}

		protected void OnAllItemsCompleted()
		{
			if (AllItemsCompleted != null)
			{
				Auditor.LogMessage("::::::::::OnAllItemsCompleted::::::::::::::::::::::::::::::::::::::::::::::::::" , "Debug");
				AllItemsCompleted(this, EventArgs.Empty);
			}
		}

		protected void OnModeChanged()
		{
			if (ModeChanged != null)
			{
				ModeChanged(this, EventArgs.Empty);
			}
		}

		private void FixFieldKeyCapitalization(VirtualItem item)
		{
			// Keys are copied into an array first because the loop adds and removes entries in
			// item.Fields.
			string[] originalKeys = new string[item.Fields.Count];
			item.Fields.Keys.CopyTo(originalKeys, 0);
			foreach (string originalKey in originalKeys)
			{
				foreach (string knownField in _knownFields)
				{
					// Exact-case matches are left alone; a key differing only in case is replaced
					// by the canonical spelling.
					if (originalKey.Equals(
							knownField,
							StringComparison.CurrentCultureIgnoreCase)
						&& !originalKey.Equals(
								knownField,
								StringComparison.CurrentCulture)
							)
					{
						// An empty value is dropped; either way the wrong-case key is removed, so
						// "amount" holding "12.00" becomes "Amount" holding "12.00".
						if (item.Fields[originalKey] != String.Empty)
						{
							item.Fields[knownField] = item.Fields[originalKey];
						}
						item.Fields.Remove(originalKey);
						break;
					}
				}
			}
		}

		private void UpdateRescanItem(PhysicalItem origItem, PhysicalItem rescanItem)
		{
			// The rescan images replace the original's images before its analysis results are
			// reconciled.
			UpdateItemImages(origItem, rescanItem, false);

			if (origItem.Analysis != null && rescanItem.Analysis != null)
			{
				// check to see whether we need to enter passed Iqa results for
				// items that entered review with only failed Iqa errors
				if (origItem.Analysis.Status == AnalysisStatus.Error ||
					origItem.Analysis.Status == AnalysisStatus.Suspended)
				{
					// An original in Error or Suspended only because of failed IQA goes back to
					// Pending when the rescan passes IQA.
					if (OnlyFailedIqa(origItem))
					{
						if (rescanItem.Analysis.IqaResults != null && rescanItem.Analysis.IqaResults.Passed)
						{
							origItem.Analysis.Status = AnalysisStatus.Pending;
						}
					}
				}

				// check to see whether we keep remain in suspended state if only Iqa fails on rescan
				if (origItem.Analysis.Status == AnalysisStatus.Suspended &&
					rescanItem.Analysis.IqaResults != null && rescanItem.Analysis.IqaResults.Passed == false)
				{
					origItem.Analysis.Status = AnalysisStatus.Error;
				}

				// The rescan's IQA results replace the original's, then the status is recomputed
				// from them.
				origItem.Analysis.IqaResults = rescanItem.Analysis.IqaResults;
				ItemAnalyzer.UpdateStatus(origItem);

			}
			// Marks the new images as uncropped and to be replaced.
			origItem.ImageStage = ProcessingStage.Uncropped;
			origItem.ReplaceImage = true;
		}

		protected void UpdateItemImages(CaptureItemBase origItem, CaptureItemBase rescanItem, bool removeRescanItem)
		{
			// update the front, back images
			if ((origItem.ImageProvider is ImageFileProviderBase) &&
					(rescanItem.ImageProvider is ImageFileProviderBase)
				)
			{
				// Both items must use file-based providers; otherwise no image changes.
				ImageFileProviderBase rescanProvider = (ImageFileProviderBase)rescanItem.ImageProvider;
				ImageFileProviderBase origProvider = (ImageFileProviderBase)origItem.ImageProvider;
				origProvider.AttachImageFile(
					ImageType.FrontGrayscale,
					origItem,
					Path.Combine(LocalDataCachePath, rescanProvider.GetFileName(ImageType.FrontGrayscale, rescanItem)));
				origProvider.AttachImageFile(
					ImageType.FrontBitonal,
					origItem,
					Path.Combine(LocalDataCachePath, rescanProvider.GetFileName(ImageType.FrontBitonal, rescanItem)));

				// Back images are attached only when the capture type includes the Back flag; an
				// IOException there is logged so the front images stay attached.
				if ((DeviceConfiguration.CaptureType & CaptureImageType.Back) == CaptureImageType.Back)
				{
					try
					{
					origProvider.AttachImageFile(
						ImageType.BackGrayscale,
						origItem,
						Path.Combine(LocalDataCachePath, rescanProvider.GetFileName(ImageType.BackGrayscale, rescanItem)));
					origProvider.AttachImageFile(
						ImageType.BackBitonal,
						origItem,
						Path.Combine(LocalDataCachePath, rescanProvider.GetFileName(ImageType.BackBitonal, rescanItem)));
					}
					catch (IOException ex)
					{
						Auditor.LogError(ex);
					}
				}

				if (removeRescanItem)
				{
					// Deletion failures are logged and not thrown.
					try
					{
						File.Delete(Path.Combine(LocalDataCachePath,
							rescanProvider.GetFileName(ImageType.FrontGrayscale, rescanItem)));
						File.Delete(Path.Combine(LocalDataCachePath,
							rescanProvider.GetFileName(ImageType.FrontGrayscale, rescanItem)));
						File.Delete(Path.Combine(LocalDataCachePath,
							rescanProvider.GetFileName(ImageType.FrontGrayscale, rescanItem)));
						File.Delete(Path.Combine(LocalDataCachePath,
							rescanProvider.GetFileName(ImageType.FrontGrayscale, rescanItem)));
					}
					catch (Exception ex)
					{
						Auditor.LogError(ex);
					}
				}
			}
		}

		private bool OnlyFailedIqa(PhysicalItem item)
		{
			// True only when IQA failed and there are no capture errors, no duplicate flag and no
			// failed recognition; missing recognition results count as not failed.
			if ((item == null) || (item.Analysis == null) || item.Analysis.IqaResults.Passed)
			{
				return false;
			}
			if (item.Analysis.CaptureErrors != null && item.Analysis.CaptureErrors.Count > 0)
			{
				return false;
			}
			if (item.Analysis.IsDuplicate)
			{
				return false;
			}
			if (item.Analysis.RecognitionResults != null && item.Analysis.RecognitionResults.Passed == false)
			{
				return false;
			}
			return true;
		}

		private void RecordCapture()
		{
			// Keeps the three latest capture times, dropping the oldest first.
			_recentCaptureTimes.Add(DateTime.Now);
			while (_recentCaptureTimes.Count > RecentCaptureTimesMax)
			{
				_recentCaptureTimes.RemoveAt(0);
			}
		}

		private void UpdateDpm()
		{
			// Fewer than two captures give 0. Otherwise the rate is all stored captures divided by
			// the minutes since the oldest one, truncated: three captures with the oldest 30 s ago
			// give 3 / 0.5 = 6.
			if ((_recentCaptureTimes == null) || _recentCaptureTimes.Count < 2)
			{
				_dpm = 0;
				return;
			}

			DateTime oldestTime = (DateTime)_recentCaptureTimes[0];
			TimeSpan diff = DateTime.Now - oldestTime;
			double minutesElapsed = diff.TotalMinutes;
			double numberOfCaptures = _recentCaptureTimes.Count;
			_dpm = (int)(numberOfCaptures / minutesElapsed);
		}

		private void ResetDpm()
		{
			if (_recentCaptureTimes != null)
			{
				_recentCaptureTimes.Clear();
			}
		}

		private void ApplyVirtualTellerStamp()
		{
			if (this.Run != null)
			{
				// The run directory comes from a LocalFileImageProvider built on the current run;
				// only physical items are considered.
				LocalFileImageProvider provider = new LocalFileImageProvider(this.Run);

				foreach (CaptureItemBase item in this.Run.Items)
				{
					PhysicalItem pitem = null;
					if (item is PhysicalItem)
					{
						pitem = (PhysicalItem)item;
						ApplyVirtualTellerStampToItem(pitem, provider.GetRunDirectory());
					}
				}
			}
		}

		private void ApplyVirtualTellerStampToItem(PhysicalItem item, string directory)
		{
			// Stamps only VirtualTeller items whose RoutingNumber equals that fixed value, and
			// only when the configuration enables the stamp.
			if (item.Origin == DirectClientApplication.VirtualTeller &&
				item.GetFieldValue("RoutingNumber") == "000090007" && this.DeviceConfiguration.EnableVirtualTellerStamp)
			{
				// File names come from the item id: "{id}f.tif" is grayFile, "{id}f.jpg" is
				// grayTempFile, and "{id}.bmp" is a scratch bitmap deleted at the end.
				string grayFile = Path.Combine(directory,
						string.Format("{0}f.tif", item.Id)),
					grayTempFile = Path.Combine(directory,
						string.Format("{0}f.jpg", item.Id)),
					bmpTempFile = Path.Combine(directory,
						string.Format("{0}.bmp", item.Id));

				// The stamp values sit in static VirtualTellerStamp properties, set again for each
				// item before it is stamped.
				VirtualTellerStamp.PaidAmount = item.Amount.ToString();
				VirtualTellerStamp.InstitutionName = DeviceConfiguration.InstitutionName;
				VirtualTellerStamp.InstitutionCity = DeviceConfiguration.InstitutionCity;
				VirtualTellerStamp.InstitutionState = DeviceConfiguration.InstitutionState;
				VirtualTellerStamp.InstitutionTR = DeviceConfiguration.InstitutionTR;
				VirtualTellerStamp.DateOfPayment = Run.ProcessingDate.ToString("MM/dd/yy");
				VirtualTellerStamp.CashDrawerNumber = item.GetFieldValue("CashDrawer");

				//merchant data protection section (begin)
				Bitmap stampedImage = null;
				Bitmap stampedGrayImage = null;

				// Protected files are decrypted into memory, stamped, written back and encrypted
				// again; this path returns here and skips the plain path below.
				if (item.EnableDataProtection == true)
				{
					Image bmp = null;
					Image bmpGray = null;
					MerchantDataProtection merchDataProtection = null;
					//decrypt the ?f.tif (bitonal) and ?f.jpg (grayscale) files
					try
					{
						merchDataProtection = new MerchantDataProtection(item.DataProtectionEntropy);
						bmp = Image.FromStream(new MemoryStream(merchDataProtection.DecryptFile(grayFile)));
						bmpGray = Image.FromStream(new MemoryStream(merchDataProtection.DecryptFile(grayTempFile)));
						if (bmp != null)
						{
							using (bmp)
							{
								using (stampedImage = VirtualTellerStamp.ApplyStamp(bmp))
								{
									// The stamped tif is saved as a bitmap and converted back to
									// bitonal over grayFile.
									stampedImage.Save(bmpTempFile, ImageFormat.Bmp);
									Syrinex.Imaging.ImageUtility.BitmapToBitonal(bmpTempFile, grayFile);
								}
							}
						}
						if (bmpGray != null)
						{
							using (bmpGray)
							{
								using (stampedGrayImage = VirtualTellerStamp.ApplyStamp(bmpGray))
								{
									stampedGrayImage.Save(grayTempFile, ImageFormat.Jpeg);
								}
							}
						}
						//now encrypt back to ?f.tif and ?f.jpg files
						merchDataProtection = new MerchantDataProtection(item.DataProtectionEntropy);
						merchDataProtection.EncryptFile(grayFile);
						merchDataProtection.EncryptFile(grayTempFile);
					}
					catch (Exception ex)
					{
						Auditor.LogError(
							new ApplicationException(
								"Unable to apply Virtual Teller Stamp, see inner Exception for more information.",
								ex));
					}
					finally
					{
						if (stampedImage != null)
							stampedImage.Dispose();

						if (stampedGrayImage != null)
							stampedGrayImage.Dispose();

						if (bmp != null)
							bmp.Dispose();

						if (bmpGray != null)
							bmpGray.Dispose();

						// The scratch bitmap is deleted whether or not stamping succeeded.
						File.Delete(bmpTempFile);
					}
					return;
				}
				//merchant data protection section (end)

				//if the data protection is off...
				try
				{
					// Each source image is disposed before it is overwritten, because an image
					// opened with Image.FromFile keeps its file locked until it is disposed.
					using (Image sourceImage = Image.FromFile(grayFile))
					{
						stampedImage = VirtualTellerStamp.ApplyStamp(sourceImage);
					}

					stampedImage.Save(bmpTempFile, ImageFormat.Bmp);
					Syrinex.Imaging.ImageUtility.BitmapToBitonal(bmpTempFile, grayFile);

					using (Image sourceImage = Image.FromFile(grayTempFile))
					{
						stampedGrayImage = VirtualTellerStamp.ApplyStamp(sourceImage);
					}

					// The stamped grayscale image is saved over the same jpg it was read from.
					stampedGrayImage.Save(grayTempFile, ImageFormat.Jpeg);
				}
				catch (Exception ex)
				{
					Auditor.LogError(
						new ApplicationException(
							"Unable to apply Virtual Teller Stamp, see inner Exception for more information.",
							ex));
				}
				finally
				{
					if (stampedImage != null)
						stampedImage.Dispose();

					if (stampedGrayImage != null)
						stampedGrayImage.Dispose();

					File.Delete(bmpTempFile);
				}
			}
		}
		#endregion

		#region IDisposable Implementation
		public virtual void Dispose()
		{
			// Order: the repository cache is flushed first, then capture stops if running, then
			// the device is released and the analysis queue disposed.
			if (DataRepository != null)
			{
				DataRepository.Cache.Flush();
			}
			if (Capturing)
			{
				EndCapture();
			}

			DeinitializeDevice();

			if (analysisQueue != null)
			{
				analysisQueue.Dispose();
			}
		}
		#endregion
	}
}
