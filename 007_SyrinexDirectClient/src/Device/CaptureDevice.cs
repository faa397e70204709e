/*
 * Wraps the capture library's ControlCenter as a capture device. Initialize builds and starts it
 * from the app settings and the device configuration, and Deinitialize disposes it. Each
 * OnDoCapture pass reapplies the configuration and runs one feed while the hopper has paper, and
 * ControlCenter_NewItem turns each new library item into an item of the current run. _suspended,
 * read and set under _sync by the feed methods, holds the feed open after a duplicate until
 * ApproveSuspendedItem or StopFeed clears it. Virtual items and low-speed parsing go through the
 * same ControlCenter and converter, and the status and duplicate-history queries return Null,
 * empty or false until Initialize has succeeded.
 */
namespace Syrinex.Direct.Client.Device {
    using System;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using Syrinex.Capture;
    using Syrinex.Direct.Configuration;
    using Syrinex.Direct.Utility;
    using Syrinex.EvvaDex;

    /// <summary>
    /// The scanner the capture manager creates: the capture library that 003's ControlCenter drives.
    /// Each pass of the scanning thread feeds what the hopper holds; items land in the data
    /// directory and are handed on as PhysicalItems of the run. With the app setting
    /// UseVirtualDevice the virtual device library is loaded, which takes its items from
    /// VirtualInputFilePath and draws their images from the VirtualCaptureTemplateBack template.
    /// </summary>
    public class CaptureDevice : CaptureDeviceBase {
        /// <summary>
        /// Serialises Initialize, Deinitialize, the feed pass, StopFeed and ApproveSuspendedItem,
        /// so a feed never runs while the ControlCenter is being created, disposed or resumed on
        /// another thread.
        /// </summary>
        private readonly object _sync = new object();
        private readonly String _dataDirectory;
        /// <summary>
        /// Null means not initialized; it is assigned only after DeviceStartUp succeeds, so
        /// Initialized never reports a half-started device.
        /// </summary>
        private ControlCenter _cc;
        private CaptureRun _run;
        /// <summary>
        /// Held here as well as on the ControlCenter so that a value set before Initialize still
        /// reaches the ControlCenter created later.
        /// </summary>
        private Boolean _deleteXCaptureItemXML = true;
        /// <summary>
        /// True while a duplicate holds the feed open; OnDoCapture skips its passes until this is
        /// cleared.
        /// </summary>
        private Boolean _suspended;

        public CaptureDevice(CaptureRun run, DeviceConfiguration cfg, String cachePath, String configDir, String userCache) {
            _run = run;
            // The data directory ends with a separator: ControlCenter and the item converter
            // append file names to it.
            _dataDirectory = cachePath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            ConfigDirectory = configDir;
            UserCacheDirectory = userCache;
            Configuration = cfg;
        }

        public Boolean DeleteXCaptureItemXML {
            get { return _deleteXCaptureItemXML; }
            set {
                // Stored even when there is no device, so Initialize can copy it; with a live
                // device it is forwarded at once.
                _deleteXCaptureItemXML = value;
                if (_cc != null) {
                    _cc.DeleteXCaptureItemXML = value;
                }
            }
        }

        public String DataDirectory {
            get { return _dataDirectory; }
        }

        public override Boolean Initialized {
            get { return _cc != null; }
        }

        public override CaptureRun Run {
            get { return _run; }
            set { _run = value; }
        }

        public override void Initialize() {
            lock (_sync) {
                // A second call while a device exists does nothing, so Initialize can be called
                // repeatedly.
                if (_cc != null) {
                    return;
                }
                // CreateDirectory does nothing when the directory already exists, so restarts are
                // harmless.
                Directory.CreateDirectory(_dataDirectory);
                Directory.CreateDirectory(ConfigDirectory);
                var cc = new ControlCenter { DeleteXCaptureItemXML = _deleteXCaptureItemXML };
                cc.Config.DataDirectory = _dataDirectory;
                cc.Config.DupCheckingDirectory = UserCacheDirectory;
                cc.Config.ConfigFilesDirectory = ConfigDirectory;
                // Continuous feed is off; OnDoCapture starts and stops each feed itself.
                cc.Config.ContinuousFeed = false;
                cc.Config.VirtualInputFilePath = CaptureDeviceAppSettings.VirtualInputFilePath;
                cc.Config.VirtualDeviceCapture = CaptureDeviceAppSettings.UseVirtualDevice;
                cc.Config.VirtualDeviceCaptureGui = CaptureDeviceAppSettings.VirtualDeviceCaptureGui;
                cc.Config.ICServer = CaptureDeviceAppSettings.ICServer;
                cc.Config.ICDevice = CaptureDeviceAppSettings.ICDeviceId;
                // Clamps before the unsigned cast: a setting of -1 becomes 0 rather than wrapping
                // to 4294967295, and 8080 stays 8080.
                cc.Config.ICPort = (UInt32)Math.Max(0, CaptureDeviceAppSettings.ICPort);
                // The IC link is switched on only when a server name is configured; an empty name
                // disables it.
                cc.Config.ICEnabled = cc.Config.ICServer.Length > 0;
                // Both the front and the back template take the same configured back template.
                cc.VirtualCaptureTemplateFront = cc.VirtualCaptureTemplateBack = CaptureDeviceAppSettings.VirtualCaptureTemplateBack;
                ApplyConfiguration(cc);
                cc.newItemEvent += ControlCenter_NewItem;
                cc.captureExceptionEvent += (sender, e) => OnCaptureException(sender, e);
                // If startup fails, the exception leaves _cc null, so Initialized stays false and
                // a later Initialize tries again from scratch.
                XCaptureStatus status = cc.DeviceStartUp();
                if (status != XCaptureStatus.Success) {
                    throw new XCaptureStatusException(DeviceInitErrorText, status);
                }
                _cc = cc;
            }
            SetDeviceState(CaptureDeviceState.Ready);
        }

        public override void Deinitialize() {
            lock (_sync) {
                if (_cc != null) {
                    _cc.Dispose();
                    _cc = null;
                }
                // Cleared so that a device started again later does not begin in the suspended
                // state.
                _suspended = false;
            }
            SetDeviceState(CaptureDeviceState.Disabled);
        }

        /// <summary>
        /// Feeds the hopper once when it holds paper. A duplicate leaves the feed suspended until
        /// ApproveSuspendedItem; no other pass feeds meanwhile.
        /// </summary>
        protected override void OnDoCapture() {
            lock (_sync) {
                ControlCenter cc = _cc;
                // A pass does nothing with no device, with a duplicate pending, or when the hopper
                // reports no paper.
                if (cc == null || _suspended || cc.DeviceGetStatus() != XCaptureStatus.HasPaper) {
                    return;
                }
                Interlocked.Exchange(ref _capturing, 1);
                OnCapturingChanged(false);
                SetDeviceState(CaptureDeviceState.Feeding);
                try {
                    // Stops a feed still marked as started before the configuration is changed
                    // under it.
                    if (cc.FeedStarted) {
                        cc.DeviceStopFeed();
                    }
                    // The configuration is reapplied on every pass, so edits to Configuration and
                    // the moved CurrentSequence reach the library before the next item.
                    ApplyConfiguration(cc);
                    cc.DeviceUpdateConfigChanges();
                    cc.DeviceStartFeed(AutoSequence);
                    // ControlCenter_NewItem can set _suspended while the feed runs; if a duplicate
                    // did so, the feed is left started so ApproveSuspendedItem can resume it.
                    if (!_suspended) {
                        cc.DeviceStopFeed();
                    }
                }
                finally {
                    Interlocked.Exchange(ref _capturing, 0);
                    // Busy while a duplicate waits for approval, Ready otherwise.
                    SetDeviceState(_suspended ? CaptureDeviceState.Busy : CaptureDeviceState.Ready);
                    OnCapturingChanged(true);
                }
            }
        }

        protected override void StopFeed() {
            lock (_sync) {
                // Clearing the flag first lets the next OnDoCapture pass feed again.
                _suspended = false;
                if (_cc != null) {
                    _cc.DeviceStopFeed();
                }
            }
        }

        private void ControlCenter_NewItem(object sender, XCaptureItemEventArgs e) {
            OnBeforeNewXCaptureItem(e.Item);
            // A duplicate suspends the feed; any other item clears the flag.
            _suspended = e.Item.Duplicate;
            OnItemCaptured(XCaptureItemConverter.CreateNewItem(e.Item, _dataDirectory, Run));
        }

        /// <summary>
        /// Copies the device configuration into the library's settings. The library numbers the
        /// next item CurrentSequence + Increment.
        /// </summary>
        private void ApplyConfiguration(ControlCenter cc) {
            DeviceConfiguration cfg = Configuration;
            if (cfg == null) {
                return;
            }
            // With the virtual device setting on, the virtual library replaces whatever library
            // the configuration names.
            cc.Config.CaptureDeviceLibrary = CaptureDeviceAppSettings.UseVirtualDevice ? ControlCenter.VirtualDeviceLibrary : (cfg.CaptureDeviceLibrary ?? String.Empty);
            cc.Config.Institution = cfg.Institution ?? String.Empty;
            // Negative ids clamp to 0 before the unsigned cast, as for the IC port.
            cc.Config.SortPattern = (UInt32)Math.Max(0, cfg.SortPatternId);
            cc.Config.IQA = cfg.Iqa;
            cc.Config.InlineDREAM = cfg.InlineDream;
            cc.Config.DownStreamDREAM = cfg.DownStreamDream;
            cc.Config.DupChecking = cfg.DupChecking;
            cc.Config.DupCheckingHistorySize = cfg.DupCheckingHistorySize;
            // Bitonal-only capture is chosen exactly when the configured capture type is Bitonal;
            // every other type leaves it off.
            cc.Config.BitonalOnly = cfg.CaptureType == SolneRo.ItemColorDepth.Bitonal;
            cc.Config.RearEndorsement = cfg.RearEndorsement;
            cc.Config.EndorsementLine1 = cfg.EndorsementLine1;
            cc.Config.EndorsementLine2 = cfg.EndorsementLine2;
            cc.Config.EndorsementLine3 = cfg.EndorsementLine3;
            cc.Config.BOFDEndorsementType = (UInt32)cfg.BOFDEndorsementType;
            cc.Config.CaptureProfileName = cfg.CaptureProfileName;
            cc.Config.InstitutionTR = cfg.InstitutionTR;
            cc.Config.InstitutionName = cfg.InstitutionName;
            cc.Config.InstitutionContactPhone = cfg.InstitutionContactPhone;
            cc.Config.MerchantName = cfg.MerchantName;
            cc.Config.MerchantContactPhone = cfg.MerchantContactPhone;
            cc.Config.Account = cfg.Account;
            cc.Config.LocationName = cfg.LocationName;
            cc.Config.LocationContactName = cfg.LocationContactName;
            cc.Config.LocationContactPhone = cfg.LocationContactPhone;
            cc.Config.PayeeEndorsementLine1 = cfg.PayeeEndorsementLine1;
            cc.Config.PayeeEndorsementLine2 = cfg.PayeeEndorsementLine2;
            cc.Config.PayeeEndorsementLine3 = cfg.PayeeEndorsementLine3;
            cc.Config.PayeeEndorsementLine4 = cfg.PayeeEndorsementLine4;
            cc.Config.PayeeEndorsementFontName = cfg.PayeeEndorsementFontName;
            cc.Config.PayeeEndorsementFontSize = cfg.PayeeEndorsementFontSize;
            cc.Config.PayeeEndorsementHorizontalLocation = cfg.PayeeEndorsementHorizontalLocation;
            cc.Config.PayeeEndorsementType = (UInt32)cfg.PayeeEndorsementType;
            cc.Config.SequencePrefix = cfg.SequencePrefix;
            cc.Config.CaptureUserName = cfg.CaptureUserName;
            cc.Config.EnableBlankRearImage = cfg.EnableBlankRearImage;
            CaptureSequenceConfiguration seq = cfg.SequenceConfiguration;
            // With no sequence configuration, the library keeps the sequence settings it already
            // has.
            if (seq != null) {
                cc.Config.SequenceLength = (UInt32)seq.SequenceLength;
                cc.Config.SequenceIncrement = seq.Increment;
                cc.Config.SequenceMax = seq.Max;
                cc.Config.SequenceReset = seq.Reset;
                cc.Config.SequenceWarn = seq.Warn;
                // With CurrentSequence 100 and Increment 1, the library's current value becomes
                // 101.
                cc.Config.SequenceCurrent = CurrentSequence + seq.Increment;
            }
            // The template collection is replaced only when templates are available; otherwise the
            // library keeps its own.
            if (VirtualItem.AvailableTemplates != null) {
                cc.ImageTemplateCollection = VirtualItem.AvailableTemplates;
            }
        }

        public override VirtualItem GenerateVirtualItem(String itemTypeName, Currency amount, StringDictionary dictionary) {
            // -1 marks "no sequence given", which lets the item's sequence move the device's
            // CurrentSequence.
            return GenerateVirtualItem(itemTypeName, amount, dictionary, -1);
        }

        /// <summary>
        /// Draws the item's images from the template of its item type (front) and the
        /// VirtualCaptureTemplateBack template. The item takes dictionary["CaptureSequence"], which
        /// holds the device id; with no sequence given that is the device's next number, so the
        /// device's sequence moves on to it.
        /// </summary>
        public override VirtualItem GenerateVirtualItem(String itemTypeName, Currency amount, StringDictionary dictionary, Double sequence) {
            ControlCenter cc = _cc;
            if (cc == null) {
                throw new InvalidOperationException(DeviceInitErrorText);
            }
            if (VirtualItem.AvailableTemplates != null) {
                cc.ImageTemplateCollection = VirtualItem.AvailableTemplates;
            }
            // An Amount already in the dictionary wins; otherwise the amount's own text is used.
            if (!dictionary.ContainsKey("Amount")) {
                dictionary["Amount"] = amount.ToString();
            }
            XCaptureItem xi = cc.DeviceGetVirtualItem(dictionary, itemTypeName, CaptureDeviceAppSettings.VirtualCaptureTemplateBack, false, dictionary, false);
            var item = new VirtualItem();
            item.ItemTypeName = itemTypeName;
            XCaptureItemConverter.ConvertItem(item, xi, _dataDirectory, Run, true);
            // Set after ConvertItem so the amount passed in overrides anything the conversion
            // produced.
            item.Amount = amount;
            Double captureSequence;
            // A missing key yields null from the StringDictionary, and TryParse then fails; the
            // item then keeps the sequence from the conversion and the device sequence does not
            // move.
            if (Double.TryParse(dictionary["CaptureSequence"], NumberStyles.Float, CultureInfo.CurrentCulture, out captureSequence)) {
                item.CaptureSequence = captureSequence;
                // The device sequence moves only for automatic sequencing with no explicit
                // sequence, and the device id is stripped from the parsed value first.
                if (sequence < 0 && AutoSequence) {
                    CurrentSequence = StripDeviceId(captureSequence);
                }
            }
            return item;
        }

        /// <summary>
        /// Runs the item's current fields through the library again (after an edit) and takes
        /// back what it parses from them.
        /// </summary>
        public override void ParseItemLowSpeed(CaptureItemBase item) {
            ControlCenter cc = _cc;
            if (cc == null) {
                return;
            }
            StringDictionary fields = item.Fields.ToStringDictionary();
            // Overwrites any MICR field with the raw MICR, or with an empty string when there is
            // none.
            fields["MICR"] = item.RawMicr ?? String.Empty;
            XCaptureItem xi = cc.DeviceGetLowSpeedItem(fields);
            XCaptureItemConverter.ConvertItemData(item, xi, false, true);
        }

        public override XCaptureStatus GetDeviceStatus() {
            ControlCenter cc = _cc;
            // Without a device the status is Null instead of a library call.
            return cc == null ? XCaptureStatus.Null : cc.DeviceGetStatus();
        }

        public override Boolean RemoveItemDuplicateHistory(Guid id) {
            // Returns false when there is no device.
            return _cc != null && _cc.DeviceDuplicateHistoryRemoveByGuid(id.ToString());
        }

        public override String GetDuplicateHistoryItemId(String micr) {
            return _cc == null ? String.Empty : _cc.DeviceDuplicateHistoryGetItemID(micr);
        }

        public override String GetDuplicateHistoryItemDataDirectory(String micr) {
            return _cc == null ? String.Empty : _cc.DeviceDuplicateHistoryGetDataDirectory(micr);
        }

        public override Boolean DeviceDuplicateHistoryReset() {
            return _cc != null && _cc.DeviceDuplicateHistoryReset();
        }

        public override Int32 SetSymbol(String fieldName, String fieldValue) {
            return _cc.SetSymbol(fieldName, fieldValue);
        }

        public override void ClearSymbols() {
            _cc.ClearSymbols();
        }

        public override void SetRescanProperties(String origMICR, Double rescanSequence) {
            _rescanSequence = rescanSequence;
            _cc.SetRescanProperties(origMICR);
        }

        public override void SetAdminRescan(Boolean adminRescan) {
            _cc.SetAdminRescan(adminRescan);
        }

        public override void UpdateAccount(String account) {
            _cc.UpdateAccount(account);
        }

        public override void UpdateAccountDescription(String accountDescription) {
            _cc.UpdateAccountDescription(accountDescription);
        }

        /// <summary>
        /// Resumes a feed that a duplicate suspended (approve) or drops the duplicate and resumes.
        /// The items that follow arrive on this thread.
        /// </summary>
        public override void ApproveSuspendedItem(Boolean approve) {
            lock (_sync) {
                // Cleared before the library resumes, so a new duplicate arriving during the call
                // can set it again; if none does, the feed is stopped here.
                _suspended = false;
                _cc.ApproveSuspendedItem(approve);
                if (!_suspended) {
                    _cc.DeviceStopFeed();
                }
            }
        }

        public override void SubmitCalled() {
            if (_cc != null) {
                _cc.SubmitCalled();
            }
        }
    }
}
