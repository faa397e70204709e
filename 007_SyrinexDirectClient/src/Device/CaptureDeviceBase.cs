namespace Syrinex.Direct.Client.Device {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Threading;
    using Syrinex.EvvaDex.Extensions;
    using Syrinex.Capture;
    using Syrinex.Direct.Configuration;
    using Syrinex.Direct.Utility;
    using Syrinex.Imaging;

    /// <summary>
    /// CaptureDeviceBase is the generic base class for all devices used to scan checks.
    /// </summary>
    [ComVisible(false)]
    public abstract class CaptureDeviceBase : IDisposable {
        /// <summary>
        /// Shared text for derived devices to report an initialization failure.
        /// </summary>
        public const String DeviceInitErrorText = "Unable to initialize device.";

        private double _deviceId = 0;
        private Boolean _autoSequence = true;

        private DeviceConfiguration _config = null;

        private double _sequencePrefix;

        /// <summary>
        /// Int32 rather than Boolean so it can be read through Interlocked; 1 means capturing.
        /// </summary>
        protected Int32 _capturing = 0;

        /// <summary>
        /// Zero doubles as "not loaded yet", making CurrentSequence reload from the cache file.
        /// </summary>
        private double _currentSequence;

        private CaptureDeviceState _deviceState = CaptureDeviceState.Disabled;

        private String _userCacheDirectory;
        private String _ConfigDirectory;

        private Boolean _cacheCurrentSequence = true;

        protected ScanMode _mode;

        protected double _rescanSequence;

        private ScanningThread _thread;

        /// <summary>
        /// Stored in ConfigDirectory, so ConfigDirectory must be set before CurrentSequence is read
        /// or written.
        /// </summary>
        public const String CurrentSequenceFileName = "CurrentSequence.bin";

        /// <summary>
        /// If true, then the current device implementation is the working and ready for use.
        /// </summary>
        public abstract Boolean Initialized { get; }
        public abstract CaptureRun Run { get; set; }
        public abstract Boolean RemoveItemDuplicateHistory(Guid id);
        public abstract void Initialize();

        public abstract void Deinitialize();

        /// <summary>
        /// Builds an X9 item based on the given data for offline processing.
        /// </summary>
        public abstract VirtualItem GenerateVirtualItem(
            String itemTypeName, Syrinex.EvvaDex.Currency amount,
            System.Collections.Specialized.StringDictionary dictionary);

        public abstract VirtualItem GenerateVirtualItem(
            String itemTypeName, Syrinex.EvvaDex.Currency amount,
            System.Collections.Specialized.StringDictionary dictionary, Double sequence);

        /// <summary>
        /// Implement any low-speed item parsing that needs to occur. Virtuals may need to
        /// generate X9 archive record, CPU devices may need to transform the tiffs, etc.
        /// </summary>
        public abstract void ParseItemLowSpeed(CaptureItemBase item);

        public abstract XCaptureStatus GetDeviceStatus();
        /// <summary>
        /// Get the ID of the processed item that matches the MICR line given.
        /// </summary>
        public abstract String GetDuplicateHistoryItemId(String micr);

        public abstract String GetDuplicateHistoryItemDataDirectory(String micr);


        public abstract Boolean DeviceDuplicateHistoryReset();
        public abstract Int32 SetSymbol(String fieldName, String fieldValue);

        /// <summary>
        /// Sets the original MICR and rescan sequence, to be used
        /// by applicable device impl's for rescans (eg Kofax)
        /// </summary>
        /// <param name="origMICR">original MICR for rescan item</param>
        /// <param name="rescanSequence">original sequence number for rescan item</param>
        public abstract void SetRescanProperties(String origMICR, Double rescanSequence);

        /// <summary>
        /// Sets the flag for using admin rescan hardware settings
        /// </summary>
        /// <param name="adminRescan">flag</param>
        public abstract void SetAdminRescan(Boolean adminRescan);
        public abstract void UpdateAccount(String account);
        public abstract void UpdateAccountDescription(String accountDescription);
        public abstract void ClearSymbols();
        public abstract void ApproveSuspendedItem(Boolean approve);


        /// <summary>
        /// Notification that the user submitted the batch
        /// from the UI
        /// </summary>
        public abstract void SubmitCalled();

        /// <summary>
        /// Asks the device for its state; a disconnected device answers with its error.
        /// </summary>
        public virtual XCaptureStatus EnumerateDevice(Syrinex.Direct.DepositGateway.Configuration.Scanner scanner) {
            return GetDeviceStatus();
        }

        /// <summary>
        /// Closes the device and opens it again; true when it is initialized afterwards.
        /// </summary>
        public virtual bool InitializeDevice(Syrinex.Direct.DepositGateway.Configuration.Scanner scanner) {
            Deinitialize();
            Initialize();
            return Initialized;
        }

        /// <summary>
        /// This is the delegate user to capture a single item from the device in the capture event loop attached to the
        /// Scanning Thread. It should use 100% of the device resources, and block during continual access of the device
        /// required to get a full item (or bad item).
        /// </summary>
        protected abstract void OnDoCapture();

        protected abstract void StopFeed();

        private event ItemCapturedEventHandler _itemCaptured;
        private event DeviceStateChangedEventHandler _deviceStateChanged;
        private event CaptureExceptionEventHandler _captureException;
        public event BeforeProcessNewXCaptureItem OnNewXitem;

        #region Constructors for Base Class

        /// <summary>
        /// Constructor for the CaptureDeviceBase Object
        /// </summary>
        protected CaptureDeviceBase() {
        }

        #endregion

        #region Class Properties

        /// <summary>
        /// Gets or sets the directory where the application will store images, calibration settings, and run configs.
        /// </summary>
        /// <value>A valid directory path.</value>
        /// <exception cref="ArgumentNullException"><paramref name="value"/> is <see langword="null"/>.</exception>
        /// <exception cref="DirectoryNotFoundException">The specified <paramref name="value"/> does not exist or could not be found.</exception>
        /// <exception cref="ArgumentException"><paramref name="value"/> is not a valid Windows directory path.</exception>
        public String UserCacheDirectory {
            get {
                return _userCacheDirectory;
            }

            set {
                // Rejects null or invalid paths up front so later Path.Combine calls see a usable
                // folder.
                _userCacheDirectory = value.ThrowIfNotValidFolderPath();
            }
        }

        public String ConfigDirectory {
            get {
                return _ConfigDirectory;
            }

            set {
                _ConfigDirectory = value.ThrowIfNotValidFolderPath();
            }
        }

        /// <summary>
        /// Gets or sets the prefix that is decorated onto the capture sequence to uniquely id the item to the device.
        /// Typically this prefix is a padded fraction (prefix = 0.03 --> seq is xx03000000.00).
        /// </summary>
        public double SequencePrefix {
            get {
                return _sequencePrefix;
            }

            set {
                _sequencePrefix = value;
            }
        }

        /// <summary>
        /// Gets or sets the current capture sequence. The cached value is loaded when no sequence is set yet,
        /// and a new value is written back to the cache when <see cref="CacheCurrentSequence"/> is true.
        /// </summary>
        public double CurrentSequence {
            get {
                //If the sequence has not been loaded and it has a cached sequence value.
                if (_currentSequence == 0d) {
                    // A genuine sequence of 0 is indistinguishable from "not loaded", so every
                    // read while it is 0 hits the file again.
                    this.LoadCurrentSequence();
                }

                return _currentSequence;
            }

            set {
                _currentSequence = value;

                //this should cache the current sequence generator back to the cache file.
                if (CacheCurrentSequence) {
                    // Writes synchronously on every set; file errors propagate to the setter's
                    // caller, including the capture thread via OnItemCaptured.
                    this.SaveCurrentSequence();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="DeviceConfiguration"/> object controlling the current device's settings.
        /// </summary>
        /// <value>A <see cref="DeviceConfiguration"/> object.</value>
        public DeviceConfiguration Configuration {
            get {
                return _config;
            }

            set {
                _config = value;
                // Derived classes react here; the new value is already stored when the hook runs.
                this.OnConfigurationChanged();
            }
        }

        /// <summary>
        /// Gets a property indicating whether the underlying device is scanning or not.
        /// </summary>
        public Boolean Capturing {
            get {
                // Compare-exchange of 1 with 1 never changes the field; it is used only as an
                // atomic read.
                return (Interlocked.CompareExchange(ref _capturing, 1, 1) == 1) ? true : false;
            }
        }

        /// <summary>
        /// Gets a value indicating the current state of the device.
        /// </summary>
        public CaptureDeviceState DeviceState {
            get { return _deviceState; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to automatically handle sequencing or not.
        /// </summary>
        public Boolean AutoSequence {
            get {
                return _autoSequence;
            }

            set {
                _autoSequence = value;
            }
        }

        /// <summary>
        /// Gets or sets the numeric identifier for the current device.
        /// </summary>
        public Double DeviceId {
            get {
                return _deviceId;
            }

            set {
                _deviceId = value;
            }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether to store sequence information in a cache directory.
        /// </summary>
        public Boolean CacheCurrentSequence {
            get {
                return this._cacheCurrentSequence;
            }

            set {
                this._cacheCurrentSequence = value;
            }
        }

        public ScanMode Mode {
            get { return _mode; }
            set { _mode = value; }
        }


        /// <summary>
        /// Gets a value indicating whether this instance is scanning thread done.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is scanning thread done; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsScanningThreadDone {
            get {
                // No thread was ever started, so there is nothing to wait for.
                if (_thread == null) {
                    return true;
                }

                return _thread.Done;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the device is currently scanning.
        /// </summary>
        /// <value>
        /// <c>true</c> if scanning; otherwise, <c>false</c>.
        /// </value>
        public Boolean Running {
            get {
                if (_thread == null) {
                    return false;
                }

                return _thread.Running;
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Identifies a <see cref="ItemCapturedEventHandler" /> that is raised when a new (and successfully validated) item is captured. This event
        /// is raised on a "non-UI" background thread so consumers of the event are responsible to marshall the event off that thread.
        /// </summary>
        public event ItemCapturedEventHandler ItemCaptured {
            add {
                _itemCaptured += value;
            }

            remove {
                _itemCaptured -= value;
            }
        }

        public event DeviceStateChangedEventHandler DeviceStateChanged {
            add {
                this._deviceStateChanged += value;
            }

            remove {
                this._deviceStateChanged -= value;
            }
        }

        public event CaptureExceptionEventHandler CaptureExceptionOccured {
            add {
                this._captureException += value;
            }

            remove {
                this._captureException -= value;
            }
        }

        /// <summary>
        /// Event raised whenever a capture event loop completes.
        /// </summary>
        public event EventHandler<CapturingChangedEventArgs> CapturingChanged;

        protected void OnCapturingChanged(bool scanAttempted) {
            if (this.CapturingChanged != null) {
                this.CapturingChanged(this, new CapturingChangedEventArgs(scanAttempted));
            }
        }

        #endregion

        #region Scanning Thread Definition

        /// <summary>
        /// Calling Start on this spawns a thread which continuously calls virtual void OnDoCapture; otherwise, it provides
        /// little/no functionality.
        /// </summary>
        class ScanningThread {
            /// <summary>
            /// Done and Running are plain fields shared across threads without locks or volatile.
            /// </summary>
            CaptureDeviceBase Device;
            Thread _scanningThread;
            public Boolean Running;
            public Boolean Done;

            public ScanningThread(CaptureDeviceBase device) {
                this.Device = device;
            }

            /// <summary>
            /// Override this to change the base functionality of the scanning event
            /// </summary>
            protected virtual void PerformCapturing() {
                Auditor.LogMessage("Enter CaptureDeviceBase.ScanningThread()", "Debug");
                // Loops until EndScanning or a failure clears Running; a capture in progress
                // always finishes first.
                while (Running) {
                    try {
                        this.Device.OnDoCapture();
                    }
                    catch (Exception e) {
                        Trace.WriteLine(e.ToString(), "Debug");
                        // Any exception ends the loop, reports a communication failure and
                        // deinitializes the device, so scanning needs BeginScanning again.
                        this.Running = false;
                        this.Device.OnCaptureException(this, new XCaptureExceptionEventArgs(XCaptureStatus.CommunicationFailure));
                        this.Device.Deinitialize();
                    }
                    // One-second pause between captures, also after a failure, before Running is
                    // rechecked.
                    Thread.Sleep(1000);
                }
                Auditor.LogMessageVerbose("StopFeed from PerformCapturing");
                // Feed is stopped on the scanning thread after the loop exits; Done is set only
                // after that, so IsScanningThreadDone means the feed has stopped.
                Device.StopFeed();
                Done = true;
                Auditor.LogMessage("Exit CaptureDeviceBase.ScanningThread()", "Debug");
            }

            public void Start() {
                Running = true;
                _scanningThread = new Thread(new ThreadStart(PerformCapturing));
                _scanningThread.Start();
            }
        }

        #endregion

        #region Class Operations

        #region MonitorEvent Methods
        /// <summary>
        /// BeginScanning starts a thread that repeatedly captures items from the device.
        /// </summary>
        public virtual void BeginScanning() {
            Auditor.LogMessage("Enter CaptureDeviceBase.BeginScanning()", "Debug");
            // Guards only on Capturing, which derived classes set; a running thread with Capturing
            // still 0 is replaced without being stopped.
            if (Capturing) {
                throw new ApplicationException("Scanner is already initialized and it is scanning.");
            }

            _thread = new ScanningThread(this);
            _thread.Start();
            Auditor.LogMessage("Exit CaptureDeviceBase.BeginScanning()", "Debug");
        }

        /// <summary>
        /// EndScanning tells the scanning thread to stop once its current capture completes.
        /// </summary>
        public virtual void EndScanning() {
            Auditor.LogMessage("Enter CaptureDeviceBase.EndScanning()", "Debug");
            if (_thread != null) {
                // Only signals the loop; it returns before the thread ends, so poll
                // IsScanningThreadDone to wait.
                _thread.Running = false;
            }
            Auditor.LogMessage("Exit CaptureDeviceBase.EndScanning()", "Debug");
        }
        #endregion

        protected virtual void OnBeforeNewXCaptureItem(XCaptureItem xItem) {
            XCaptureItemEventArgs args = new XCaptureItemEventArgs(xItem);

            if (OnNewXitem != null) {
                OnNewXitem.Invoke(this, args);
            }
        }

        public virtual PhysicalItem GetProcessedItem(Guid id, String micr, double seq, Dictionary<ImageType, byte[]> images) {
            return null;
        }

        /// <summary>
        /// Raised whenever the <see cref="Configuration"/> property is set.
        /// </summary>
        protected virtual void OnConfigurationChanged() {
        }



        /// <summary>
        /// Safely sets device state making sure device state changed event is raised.
        /// </summary>
        /// <param name="newState">New state to set.</param>
        protected void SetDeviceState(CaptureDeviceState newState) {
            Auditor.LogMessage("Enter CaptureDeviceBase.SetDeviceState(...)", "Debug");
            // Same-state sets are ignored, so handlers only see real transitions.
            if (newState == _deviceState) {
                return;
            }

            CaptureDeviceState oldState = _deviceState;
            _deviceState = newState;
            OnDeviceStateChanged(oldState, _deviceState);
            Auditor.LogMessage("Exit CaptureDeviceBase.SetDeviceState(...)", "Debug");
        }

        /// <summary>
        /// Raises event used to notify consumers that a new item was captured.
        /// Derived classes should call this handler when an item has been captured.
        /// </summary>
        /// <param name="item">The representation of physical item that was captured.</param>
        protected void OnItemCaptured(PhysicalItem item) {
            Auditor.LogMessage("Enter CaptureDeviceBase.OnItemCaptured(...)", "Debug");
            // With no subscriber, neither the sequence nor the item is updated.
            if (_itemCaptured != null) {
                // The raw sequence is cached before the device id is added, so the cache never
                // holds the prefixed value.
                this.CurrentSequence = ((CaptureItemBase)item).CaptureSequence;
                ((CaptureItemBase)item).CaptureSequence = this.AppendDeviceId(((CaptureItemBase)item).CaptureSequence);

                _itemCaptured(this, new CaptureEventArgs(item));
            }
            Auditor.LogMessage("Exit CaptureDeviceBase.OnItemCaptured(...)", "Debug");
        }


        /// <summary>
        /// Writes the current sequence to the cache file in the configuration directory.
        /// </summary>
        protected void SaveCurrentSequence() {
            //create the current sequence file, good for any type of capture device
            String sCurrentSeqFile = Path.Combine(this.ConfigDirectory, CurrentSequenceFileName);
            // FileMode.Create truncates any previous file, so the file holds only the latest
            // value.
            using (FileStream fs = new FileStream(sCurrentSeqFile, FileMode.Create, FileAccess.Write)) {
                BinaryFormatter bfSerialize = new BinaryFormatter();
                bfSerialize.Serialize(fs, _currentSequence);
            }
        }

        /// <summary>
        /// Retrieves cached sequence information that may exist from a previous scan.
        /// </summary>
        protected void LoadCurrentSequence() {
            // Reading the sequence needs ConfigDirectory set; otherwise the path check throws.
            String sCurrentSeqFile = Path.Combine(this.ConfigDirectory, CurrentSequenceFileName).ThrowIfNotValidFilePath();

            if (File.Exists(sCurrentSeqFile)) {
                try {
                    BinaryFormatter bfDeserialize = new BinaryFormatter();
                    // Restricts deserialization to Double; any other type in the file throws
                    // SerializationException and the file is deleted.
                    bfDeserialize.Binder = new CurrentSequenceBinder();
                    using (FileStream fs = new FileStream(sCurrentSeqFile, FileMode.Open, FileAccess.Read)) {
                        Double dCurSeqNum = (Double)bfDeserialize.Deserialize(fs);
                        //make sure the value stored is a multiple of ten
                        Double dRoundErrorSeq = dCurSeqNum % 10.0;
                        if (dRoundErrorSeq != 0.0) {
                            //set to the next (rounded) 10's value if it is not already.
                            dCurSeqNum += 10.0 - dRoundErrorSeq;
                        }
                        _currentSequence = dCurSeqNum;
                    }
                }
                catch (SerializationException ex) {
                    Auditor.LogEvent(ex.Message, EventLogEntryType.Warning);
                    try {
                        //delete the offending file.
                        File.Delete(sCurrentSeqFile);
                    }
                    catch (Exception e) {
                        Auditor.LogError(e);
                        // A failed delete is logged and rethrown, since the bad file would fail
                        // every later load.
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Only lets the sequence cache file resolve to a <see cref="Double"/>.
        /// </summary>
        private sealed class CurrentSequenceBinder : SerializationBinder {
            public override Type BindToType(String assemblyName, String typeName) {
                if (typeName == typeof(Double).FullName) {
                    return typeof(Double);
                }

                throw new SerializationException("Unexpected type in current sequence file: " + typeName);
            }
        }


        #region Event Helpers

        private void OnDeviceStateChanged(CaptureDeviceState previousState, CaptureDeviceState currentState) {
            Auditor.LogMessage("Enter CaptureDeviceBase.OnDeviceStateChanged(...)", "Debug");
            if (_deviceStateChanged != null) {
                _deviceStateChanged(this, new DeviceStateChangedEventArgs(previousState, currentState));
            }
            Auditor.LogMessage("Exit CaptureDeviceBase.OnDeviceStateChanged(...)", "Debug");
        }

        protected void OnCaptureException(Object sender, XCaptureExceptionEventArgs e) {
            Auditor.LogMessage("Enter CaptureDeviceBase.OnCaptureException(...)", "Debug");
            if (_captureException != null) {
                // "F" format gives the enum name, which CaptureExceptionEventArgs parses back to a
                // localized message.
                _captureException(this, new CaptureExceptionEventArgs(e.Status.ToString("F")));
            }
            Auditor.LogMessage("Exit CaptureDeviceBase.OnCaptureException(...)", "Debug");
        }

        #endregion



        #region Appending and Stripping Device Ids

        public virtual void UpdatePayeeEndorsement(string line1, string line2, string line3, string line4) {
        }

        /// <summary>
        /// Inverse of StripDeviceId; both depend on Configuration and its SequenceConfiguration
        /// being set.
        /// </summary>
        public Double AppendDeviceId(Double baseSeq) {
            Double iNewSeq = (Double)this.GetPaddedDeviceId() + baseSeq;
            return iNewSeq;
        }

        public double StripDeviceId(Double baseSeq) {
            Double iNewSeq = (Double)((Double)baseSeq - this.GetPaddedDeviceId());
            return iNewSeq;
        }

        protected double GetPaddedDeviceId() {
            int iSequenceLen = this.Configuration.SequenceConfiguration.SequenceLength;

            // Shifts the prefix fraction left by the sequence length, e.g. 0.03 × 10^10 =
            // 300000000; done in floating point, so values may not be exact.
            Double nPaddedID = SequencePrefix * Math.Pow(10, iSequenceLen);

            return nPaddedID;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Performs the required cleanup before on the underlying device.
        /// </summary>
        public void Dispose() {
            // Only deinitializes the device; it does not stop a running scanning thread.
            this.Deinitialize();
        }

        #endregion

        #endregion
    }
}
