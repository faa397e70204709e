/*
 * Keeps the branch form's commands in step, setting whether each is enabled, visible and what its
 * caption says; most commands appear both as explorer-bar items and as toolbar-manager tools. Many
 * of them are also mirrored onto matching buttons of the capture run control. Form code reports a
 * state change through UpdateItemByFormAction, which fans out into Show, Enable, Caption and
 * Expand calls; those set private properties that write straight to the keyed tools and
 * explorer-bar items. ApplyMenuConfig fills the allowShow flags from branch client settings and
 * user privileges, and Show caps most requests with those flags, so it needs to run before items
 * are shown. UpdateViewByRunStatus recomputes submit, capture, reject-repair and item-edit
 * availability from the run's items, while a restartable timer started by SetItemPending holds
 * several of those commands back until it ticks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Syrinex.Direct.Gui.Controls;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Syrinex.Direct.Client;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// Apart from a few flags, counters and the timer, this class stores no menu state of its own:
    /// most enabled, visible and caption values live in the Infragistics tools and explorer-bar
    /// items, and the private getters read them back from there.
    /// </summary>
    public sealed class BranchFormViewController
    {
        /// <summary>
        /// These caption pairs double as state. The AdminRescan texts are swapped by
        /// UpdateItemByFormAction when a rescan starts or ends. The Insert and ReplaceImage pairs
        /// are written by the ActiveInsert and ActiveReplaceImage setters, and those properties'
        /// getters compare the tool caption with the active text, so the caption itself is the
        /// active flag.
        /// </summary>
        private const string AdminRescanText = "Rescan Item(s)";
        private const string AdminRescanWaitingText = "Complete Rescan";
        /// <summary>
        /// ActiveInsert writes and compares these same constants, so editing one string keeps set
        /// and test consistent; a caption written from elsewhere with any other text reads back as
        /// not active.
        /// </summary>
        private const string InsertText = "Insert";
        private const string InsertActiveText = "Cancel Insert";
        private const string ReplaceImageText = "Replace Image";
        private const string ReplaceImageActiveText = "Cancel Replace";

        /// <summary>
        /// Set once in the constructor and used by nearly every member below, so the explorer bar
        /// must hold the "Capture", "Admin" and "TransactionDetails" groups and the toolbar manager
        /// must hold every tool key named in this class.
        /// </summary>
        private UltraExplorerBar _explorerBar;
        private UltraToolbarsManager _toolMgr;
        private BranchManager _manager;
        /// <summary>
        /// The run control carries its own copies of several buttons (remove, override, insert,
        /// replace image, dup review and others); Show and Enable write to it alongside the toolbar
        /// so both surfaces agree.
        /// </summary>
        private CaptureRunControl _runControl;
        /// <summary>
        /// Each allowShow flag is a ceiling on visibility: ApplyMenuConfig sets it to the branch
        /// client setting ANDed with the user's privilege, and Show then ANDs every request for
        /// that item with it. All start false, so before ApplyMenuConfig runs, Show hides each
        /// gated item whatever value is passed.
        /// </summary>
        private bool allowShowAdminRescanItem;
        private bool allowShowReviewRuns;
        private bool allowShowReports;
        private bool allowShowEndOfDay;
        private bool allowShowProcessingDate;
        private bool allowShowSelectBranch;
        private bool allowShowLogoutLogin;
        private bool allowShowSaveImage;
        private bool allowShowOverride;
        private bool allowShowVirtualItem;
        private bool allowShowInsert;
        private bool allowShowReplace;
        private bool allowShowCutPaste;
        private bool allowShowRemove;
        private bool allowShowCapture;
        private bool allowShowSubmit;
        private bool allowShowRejectRepair;
        private bool allowShowDupReview;
        /// <summary>
        /// True only while the Insert or ReplaceImage cases of UpdateItemByFormAction are changing
        /// button captions and active states, and exposed read-only through UpdatingInsertGui and
        /// UpdatingReplaceImageGui; anything reacting to those changes in that window sees true, at
        /// any other time false.
        /// </summary>
        private bool updatingInsertGui = false;
        private bool updatingReplaceImageGui = false;
        /// <summary>
        /// Written by _explorerBar_GroupClick whenever the user clicks the transaction details
        /// group. When a run becomes active or an insert or replace ends, Expand is passed its
        /// negation, so the panel reopens only if the user had not collapsed it.
        /// </summary>
        private bool userCollapsedTransactionDetails = false;
        /// <summary>
        /// Null when SubmitBufferInterval is zero or less or could not be read; then SetItemPending
        /// does nothing and HasRecentlyCapturedItems is always false, so capture and submit are
        /// never held back by a buffer.
        /// </summary>
        private System.Windows.Forms.Timer _itemPendingTimer;
        /// <summary>
        /// Both counters are reset to zero and recounted on each UpdateViewByRunStatus call;
        /// rejectRepairs is published through RejectRepairs and failed is written to the rejects
        /// text box.
        /// </summary>
        private int failed;
        private int rejectRepairs;
        /// <summary>
        /// Raised by the CaptureModeActive setter on every assignment, including one that repeats
        /// the current value.
        /// </summary>
        public event EventHandler CaptureModeActiveChanged;
        
        /// <summary>
        /// Wires two explorer-bar events and builds the timer, but changes no menu state; the form
        /// is expected to drive initial state afterwards through UpdateItemByFormAction, for
        /// example FormInitialize and ApplyMenuConfig.
        /// </summary>
        public BranchFormViewController(UltraExplorerBar explorerBar,
            UltraToolbarsManager toolManager,
            BranchManager mgr, BranchForm mainForm, CaptureRunControl runControl)
        {
            _explorerBar = explorerBar;
            _toolMgr = toolManager;
            _manager = mgr;
            _runControl = runControl;
            MainForm = mainForm;
            // Indexing the group by key here requires a "TransactionDetails" group to exist when
            // the controller is built.
            _explorerBar.Groups["TransactionDetails"].SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.BranchFormViewController_SubObjectPropChanged);
            _explorerBar.GroupClick += new GroupClickEventHandler(_explorerBar_GroupClick);
            // The timer is created here but not started; only SetItemPending starts it.
            InitializeTimer();
        }
        public BranchForm MainForm
        {
            get; set;
        }
        /// <summary>
        /// Restarts the buffer countdown after an item arrives: cancel is disabled at once, and
        /// Stop followed by Start resets the elapsed time, so bursts keep extending the wait. With
        /// an interval of 500 ms and calls at 0 ms and 300 ms, the tick comes at 800 ms, not 500
        /// ms. While the timer runs, HasRecentlyCapturedItems is true and UpdateViewByRunStatus
        /// keeps capture, submit, virtual item, insert and replace image disabled.
        /// </summary>
        public void SetItemPending()
        {
            if (this._itemPendingTimer != null)
            {
                Enable(MenuItem.CaptureCancel, false);
                this._itemPendingTimer.Stop();
                this._itemPendingTimer.Start();
            }
        }
        /// <summary>
        /// Only AdminRescan, Insert, Capture, RejectRepair and ReplaceImage have caption targets;
        /// CaptureCancel and Submit are accepted and ignored, and any other item falls through the
        /// switch with no effect. Capture and AdminRescan captions go to both the explorer item
        /// text and the toolbar caption, the rest to the toolbar only.
        /// </summary>
        public void Caption(MenuItem item, string caption)
        {
            switch (item)
            {
                case MenuItem.AdminRescan:
                    CaptionAdminRescan = caption;
                    break;
                case MenuItem.Insert:
                    CaptionInsert = caption;
                    break;
                case MenuItem.Capture:
                    CaptionCapture = caption;
                    break;
                case MenuItem.CaptureCancel:
                case MenuItem.Submit:
                    break;
                case MenuItem.RejectRepair:
                    CaptionRejectRepair = caption;
                    break;
                case MenuItem.ReplaceImage:
                    CaptionReplaceImage = caption;
                    break;
            }
        }
        /// <summary>
        /// For each gated item the effective visibility is the allowShow flag ANDed with the
        /// requested value, and that single result goes to the toolbar tool, the run control's
        /// matching button and, for admin and capture items, the explorer-bar item. Example: with
        /// allowShowRemove false, Show(Remove, true) sets both the Remove tool and the run
        /// control's remove button invisible. An item with no case throws NotImplementedException,
        /// so a new MenuItem value needs its own case here.
        /// </summary>
        public void Show(MenuItem item, bool visible)
        {
            switch (item)
            {
                case MenuItem.Remove:
                    ShowRemove = allowShowRemove ? visible : false;
                    _runControl.ShowRemoveButton = allowShowRemove ? visible : false;
                    break;
                
                case MenuItem.Override:
                    ShowOverride = allowShowOverride ? visible : false;
                    _runControl.ShowOverrideButton = allowShowOverride ? visible : false;
                    break;
                case MenuItem.ReplaceImage:
                    ShowReplaceImage = allowShowReplace ? visible : false;
                    _runControl.ShowReplaceImageButton = allowShowReplace ? visible : false;
                    break;
                case MenuItem.Insert:
                    ShowInsert = allowShowInsert ? visible : false;
                    _runControl.ShowInsertButton = allowShowInsert ? visible : false;
                    break;
                case MenuItem.DupReview:
                    // DupReview, RejectRepair, VirtualItem and SaveImage have no private Show
                    // property, so the tool's SharedProps.Visible is written directly.
                    _toolMgr.Tools["DupReview"].SharedProps.Visible = allowShowDupReview ? visible : false;
                    _runControl.ShowDupReviewButton = allowShowDupReview ? visible : false;
                    break;
                case MenuItem.RejectRepair:
                    _runControl.ShowRejectRepair = allowShowRejectRepair ? visible : false;
                    _toolMgr.Tools["RejectRepair"].SharedProps.Visible = allowShowRejectRepair ? visible : false;
                    break;
                case MenuItem.VirtualItem:
                    _toolMgr.Tools["VirtualItem"].SharedProps.Visible = allowShowVirtualItem ? visible : false;
                    _runControl.ShowVirtualItemButton = allowShowVirtualItem ? visible : false;
                    break;
                case MenuItem.SaveImage:
                    _toolMgr.Tools["SaveImage"].SharedProps.Visible = allowShowSaveImage ? visible : false;
                    _runControl.ShowSaveImage = allowShowSaveImage ? visible : false;
                    break;
                case MenuItem.LogoutLogin:
                    _toolMgr.Tools["LogoutLogin"].SharedProps.Visible = allowShowLogoutLogin ? visible : false;
                    break;
                // Admin items are shown in two places, the "Admin" explorer group and the toolbar,
                // and both receive the same capped value.
                case MenuItem.AdminRescan:
                    _explorerBar.Groups["Admin"].Items["AdminRescan"].Visible = allowShowAdminRescanItem ? visible : false;
                    _toolMgr.Tools["AdminRescan"].SharedProps.Visible = allowShowAdminRescanItem ? visible : false;
                    break;
                case MenuItem.EndOfDay:
                    _explorerBar.Groups["Admin"].Items["EndOfDay"].Visible = allowShowEndOfDay ? visible : false;
                    _toolMgr.Tools["EndOfDay"].SharedProps.Visible = allowShowEndOfDay ? visible : false;
                    break;
                case MenuItem.ProcessingDate:
                    _explorerBar.Groups["Admin"].Items["ProcessingDate"].Visible = allowShowProcessingDate ? visible : false;
                    _toolMgr.Tools["ProcessingDate"].SharedProps.Visible = allowShowProcessingDate ? visible : false;
                    break;
                case MenuItem.SelectBranch:
                    _toolMgr.Tools["SelectBranch"].SharedProps.Visible = allowShowSelectBranch ? visible : false;
                    break;
                // Cut and Paste share one case, so a call for either sets the visibility of both
                // tools together; the run control's single cut/paste button is written only when
                // its current value differs.
                case MenuItem.Cut:
                case MenuItem.Paste:
                    _toolMgr.Tools["Cut"].SharedProps.Visible = allowShowCutPaste ? visible : false;
                    _toolMgr.Tools["Paste"].SharedProps.Visible = allowShowCutPaste ? visible : false;
                    if (_runControl.ShowCutPasteButton != visible)
                        _runControl.ShowCutPasteButton = visible;
                    break;
                // ChangePassword, CaptureCancel and Register have no allowShow flag; the caller's
                // value is used as is, and ApplyMenuConfig passes the privilege or setting result
                // straight in for them.
                case MenuItem.ChangePassword:
                    _toolMgr.Tools["ChangePassword"].SharedProps.Visible = visible;
                    break;
                case MenuItem.Capture:
                    _explorerBar.Groups["Capture"].Items["Capture"].Visible = allowShowCapture ? visible : false;
                    _toolMgr.Tools["Capture"].SharedProps.Visible = allowShowCapture ? visible : false;
                    break;
                case MenuItem.Submit:
                    _explorerBar.Groups["Capture"].Items["Submit"].Visible = allowShowSubmit ? visible : false;
                    _toolMgr.Tools["Submit"].SharedProps.Visible = allowShowSubmit ? visible : false;
                    break;
                case MenuItem.CaptureCancel:
                    _explorerBar.Groups["Capture"].Items["Cancel"].Visible = visible;
                    _toolMgr.Tools["Cancel"].SharedProps.Visible = visible;
                    break;
                case MenuItem.Register:
                    _toolMgr.Tools["Register"].SharedProps.Visible = visible;
                    break;
                // ReviewRuns and Reports are accepted so ApplyMenuConfig can call Show for them
                // without the default case throwing; the call has no effect on any control.
                case MenuItem.ReviewRuns:
                case MenuItem.Reports:
                    break;
                default:
                    throw new NotImplementedException(item.ToString());
            }

        }

        /// <summary>
        /// Maps each item to its private Enable property; items that also live on the run control
        /// set its matching button too. Unlike Show, no allowShow flag is consulted, so enabling a
        /// hidden item leaves it hidden. Items with no case, such as ActivateMessages, fall through
        /// silently, and the zoom, rotate, image and About items are accepted and ignored.
        /// </summary>
        public void Enable(MenuItem item, bool enable)
        {
            switch (item)
            {
                case MenuItem.Capture:
                    EnableCapture = enable;
                    break;
                case MenuItem.AdminRescan:
                    EnableAdminRescan = enable;
                    break;
                case MenuItem.CaptureCancel:
                    EnableCancel = enable;
                    break;
                case MenuItem.RejectRepair:
                    EnableRejectRepair = enable;
                    break;
                case MenuItem.Submit:
                    EnableSubmit = enable;
                    break;
                case MenuItem.ReviewRuns:
                    EnableReviewRuns = enable;
                    break;
                case MenuItem.Reports:
                    EnableReports = enable;
                    break;
                case MenuItem.EndOfDay:
                    EnableEndOfDay = enable;
                    break;
                case MenuItem.ProcessingDate:
                    EnableProcessingDate = enable;
                    break;
                case MenuItem.SelectBranch:
                    EnableSelectBranch = enable;
                    break;
                case MenuItem.LogoutLogin:
                    EnableLogoutLogin = enable;
                    break;
                // TransactionDetails here enables the ShowAll and ShowUnbalanced view tools, not
                // the TransactionDetails tool or group.
                case MenuItem.TransactionDetails:
                    EnableTransactionViewOptions = enable;
                    break;
                case MenuItem.NextTransaction:
                    EnableNextTransaction = enable;
                    break;
                case MenuItem.PreviousTransaction:
                    EnablePreviousTransaction = enable;
                    break;
                case MenuItem.Override:
                    EnableOverride = enable;
                    _runControl.EnableOverrideButton = enable;
                    break;
                case MenuItem.VirtualItem:
                    EnableVirtualItem = enable;
                    _runControl.EnableVirtualItemButton = enable;
                    break;
                case MenuItem.Insert:
                    EnableInsert = enable;
                    _runControl.EnableInsertButton = enable;
                    break;
                case MenuItem.ReplaceImage:
                    EnableReplaceImage = enable;
                    _runControl.EnableReplaceImageButton = enable;
                    break;
                // Cut and Paste act only on the toolbar tools; the run control's shared cut/paste
                // button is reached only through CutPasteButton.
                case MenuItem.Cut:
                    EnableCut = enable;
                    break;
                case MenuItem.Paste:
                    EnablePaste = enable;
                    break;
                case MenuItem.CutPasteButton:
                    _runControl.EnableCutPasteButton = enable;
                    break;
                case MenuItem.Remove:
                    EnableRemove = enable;
                    _runControl.EnableRemoveButton = enable;
                    break;
                case MenuItem.DupReview:
                    EnableDupReview = enable;
                    _runControl.EnableDupReviewButton = enable;
                    break;
                // Disabling the filter also disables the run control's filter drop-down, so the
                // grid filter cannot be changed from either place.
                case MenuItem.GridFilterItems:
                    EnableGridFilterItems = enable;
                    _runControl.EnableFilterDropdown = enable;
                    break;
                case MenuItem.ReInitializeScanner:
                    EnableReInitScanner = enable;
                    break;
                case MenuItem.Register:
                    EnableRegisterMenuItem = enable;
                    break;
                case MenuItem.ChangePassword:
                    EnableChangePassword = enable;
                    break;
                case MenuItem.ZoomIn:
                case MenuItem.ZoomOut:
                case MenuItem.Refresh:
                case MenuItem.RotateClockwise:
                case MenuItem.RotateCounterClockwise:
                case MenuItem.TurnImage:
                case MenuItem.SaveImage:
                case MenuItem.Grayscale:
                case MenuItem.About:
                    break;
            }
        }
        /// <summary>
        /// Only the Capture caption can be read back, from the explorer item text; every other item
        /// returns an empty string rather than throwing.
        /// </summary>
        public string GetItemCaption(MenuItem item)
        {
            if (item == MenuItem.Capture)
            {
                return CaptionCapture;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Group switches write the group-level tools, and for some groups the explorer group. The
        /// Transaction group is enabled only when the manager auto-parses transactions: with
        /// AutoParseTransactions false, Enable(Transaction, true) still sets it disabled. The
        /// single &amp; on two bools gives the same result as &amp;&amp; here. Other group values
        /// fall through with no effect.
        /// </summary>
        public void Enable(MenuGroup group, bool enable)
        {
            switch (group)
            {
                case MenuGroup.Capture:
                    EnableCaptureGroup = enable;
                    break;
                case MenuGroup.Admin:
                    EnableAdminGroups = enable;
                    break;
                case MenuGroup.Transaction:
                    EnableTransactionGroup = _manager.AutoParseTransactions & enable;
                    break;
                case MenuGroup.Image:
                    EnableImageGroup = enable;
                    break;
                case MenuGroup.Items:
                    EnableItemGroup = enable;
                    break;
            }
        }

        /// <summary>
        /// Only the Transaction group can be expanded or collapsed; the toggle tool's caption is
        /// flipped to match, so expand true shows "Hide Details" and false shows "Show Details".
        /// </summary>
        public void Expand(MenuGroup group, bool expand)
        {
            switch (group)
            {
                case MenuGroup.Transaction:
                    ExpandGroupTransaction = expand;
                    CaptionMenuItemTransactionDetails = (!expand ? "Show Details" : "Hide Details");
                    break;
            }
        }

        /// <summary>
        /// Central dispatcher: the form reports what happened and this method applies the matching
        /// set of Show, Enable, Caption and Expand calls. Within a case the order matters where a
        /// later call overrides an earlier one, as in AdminRescanActive, where the Items group is
        /// enabled first and its members are then narrowed. Unlisted actions change nothing.
        /// </summary>
        public void UpdateItemByFormAction(FormAction action)
        {
            switch (action)
            {
                case FormAction.BeginRejectRepair:
                    UpdateGUIForRejectRepairStatus(true);
                    break;
                case FormAction.EndRejectRepair:
                    UpdateGUIForRejectRepairStatus(false);
                    break;
                case FormAction.ApplyMenuConfig:
                    ApplyMenuConfig();
                    break;
                // Back to the idle capture state after a cancel: the rescan caption is restored,
                // capture and rescan are reopened, and submit is closed because no run remains to
                // submit.
                case FormAction.CaptureCancel:
                    Caption(MenuItem.AdminRescan, AdminRescanText);
                    Enable(MenuItem.Capture, true);
                    Enable(MenuItem.AdminRescan, true);
                    Enable(MenuItem.Submit, false);
                    break;
                // Start-up state: the group calls disable the Items, Transaction and Image groups,
                // and Enable(Items, false) also disables the grid filter tools through
                // EnableItemGroup.
                case FormAction.FormInitialize:
                    //default state on menu
                    Enable(MenuItem.EndOfDay, true);
                    Enable(MenuItem.AdminRescan, true);
                    Enable(MenuItem.Capture, true);
                    Enable(MenuItem.RejectRepair, false);
                    Enable(MenuItem.CaptureCancel, false);
                    Enable(MenuItem.VirtualItem, false);
                    Enable(MenuItem.Submit, false);
                    Enable(MenuGroup.Items, false);
                    Enable(MenuGroup.Transaction, false);
                    Enable(MenuGroup.Image, false);
                    break;
                // UpdateByCaptureStatus(true) goes first and opens the item and image tools. The
                // lines after it then override individual entries: the Transaction group needs the
                // AllItems filter and auto-parse, cut follows the run control's CutEnabled, paste
                // starts disabled, and dup review is set to the run control's current enable
                // state, which writes that same value back to both tool and button.
                case FormAction.CaptureRunActive:
                    UpdateByCaptureStatus(true);
                    Enable(MenuGroup.Transaction, (_runControl.Filter == ItemGridFilter.AllItems) && true);
                    // Reopens transaction details unless the user last collapsed them by clicking
                    // the group.
                    Expand(MenuGroup.Transaction, !userCollapsedTransactionDetails);
                    Enable(MenuItem.Cut, _runControl.CutEnabled);
                    Enable(MenuItem.Paste, false);
                    Enable(MenuItem.DupReview, _runControl.EnableDupReviewButton);
                    Enable(MenuItem.Register, false);
                    break;
                // Reverses the active-run state. The Transaction group is both disabled and
                // collapsed, and the collapse also sets the toggle caption to "Show Details";
                // userCollapsedTransactionDetails is left as it was, so the user's preference
                // survives into the next run.
                case FormAction.CaptureRunNotActive:
                    UpdateByCaptureStatus(false);
                    Enable(MenuGroup.Transaction, false);
                    Expand(MenuGroup.Transaction, false);
                    Enable(MenuItem.RejectRepair, false);
                    Enable(MenuItem.Register, true);
                    break;
                // During an admin rescan, navigation, admin and submit commands are closed, the
                // image and item groups are opened, and the capture-mode flag is raised so the run
                // control behaves as in capture. The AdminRescanActive property itself is not set
                // by this case.
                case FormAction.AdminRescanActive:
                    Caption(MenuItem.AdminRescan, AdminRescanWaitingText);
                    Enable(MenuItem.Capture, false);
                    Enable(MenuItem.Submit, false);
                    Enable(MenuItem.ReviewRuns, false);
                    Enable(MenuItem.Reports, false);
                    Enable(MenuItem.EndOfDay, false);
                    Enable(MenuItem.ProcessingDate, false);
                    Enable(MenuItem.SelectBranch, false);
                    Enable(MenuItem.LogoutLogin, false);
                    Enable(MenuItem.GridFilterItems, false);
                    Enable(MenuGroup.Image, true);
                    Enable(MenuGroup.Items, true);
                    // GetItems returns the ten Items-group entries, and each is enabled only if it
                    // is Remove. This also disables GridFilterItems again, after
                    // Enable(MenuGroup.Items, true) had turned the filter tools back on through
                    // EnableItemGroup, so the grid filter ends up disabled.
                    GetItems(MenuGroup.Items).ForEach(i => { Enable(i, i == MenuItem.Remove); });
                    // Passes the stored flag as the requested value; Show ANDs it with the same
                    // flag, so Remove becomes visible exactly when configuration and privilege
                    // allow it.
                    Show(MenuItem.Remove, AllowShowRemove);
                    _runControl.ShowItemToolbar = true;
                    _runControl.EnableFrontImageToolbar = true;
                    CaptureModeActive = true;
                    break;
                // Ends the rescan: captions and navigation are restored and the image and item
                // groups closed. Setting CaptureModeActive to false also pushes false to the run
                // control and raises CaptureModeActiveChanged.
                case FormAction.AdminRescanNotActive:
                    Caption(MenuItem.AdminRescan, AdminRescanText);
                    Enable(MenuItem.Capture, true);
                    Enable(MenuItem.VirtualItem, true);
                    Enable(MenuItem.ReviewRuns, true);
                    Enable(MenuItem.Reports, true);
                    Enable(MenuItem.EndOfDay, true);
                    Enable(MenuItem.ProcessingDate, true);
                    Enable(MenuItem.SelectBranch, true);
                    Enable(MenuItem.LogoutLogin, true);
                    Enable(MenuItem.Submit, false);
                    Enable(MenuItem.GridFilterItems, true);
                    Enable(MenuGroup.Image, false);
                    Enable(MenuGroup.Items, false);
                    _runControl.ShowItemToolbar = false;
                    _runControl.EnableFrontImageToolbar = false;
                    CaptureModeActive = false;
                    break;
                // After a failed submit, submit and virtual item are closed and capture and rescan
                // reopened, so the operator can start again.
                case FormAction.SubmitError:
                    Enable(MenuItem.Submit, false);
                    Enable(MenuItem.Capture, true);
                    Enable(MenuItem.VirtualItem, false);
                    Enable(MenuItem.AdminRescan, true);
                    break;
                // Insert and replace image are mutually exclusive: activating replace first sets
                // the insert caption back to its inactive text. In each chained line the property
                // setter changes the caption, and the assignment's value, false or true, is what
                // the run control's button receives.
                case FormAction.ReplaceImageActive:
                    updatingReplaceImageGui = true;
                    this._runControl.InsertButtonActive = ActiveInsert = false;
                    this._runControl.ReplaceImageButtonActive = ActiveReplaceImage = true;
                    Enable(MenuItem.Submit, false);
                    Enable(MenuItem.Capture, false);
                    updatingReplaceImageGui = false;
                    break;
                // Submit and capture are reopened without checking the run; a later
                // UpdateViewByRunStatus call can close them again from the item states.
                case FormAction.ReplaceImageNotActive:
                    updatingReplaceImageGui = true;
                    this._runControl.ReplaceImageButtonActive = ActiveReplaceImage = false;
                    Expand(MenuGroup.Transaction, !userCollapsedTransactionDetails);
                    Enable(MenuItem.Submit, true);
                    Enable(MenuItem.Capture, true);
                    updatingReplaceImageGui = false;
                    break;
                // Mirror of ReplaceImageActive: replace is made inactive before insert becomes
                // active, so at most one of the two captions shows its cancel text.
                case FormAction.InsertActive:
                    updatingInsertGui = true;
                    this._runControl.ReplaceImageButtonActive = ActiveReplaceImage = false;
                    this._runControl.InsertButtonActive = ActiveInsert = true;
                    Enable(MenuItem.Submit, false);
                    Enable(MenuItem.Capture, false);
                    updatingInsertGui = false;
                    break;
                case FormAction.InsertNotActive:
                    updatingInsertGui = true;
                    this._runControl.InsertButtonActive = ActiveInsert = false;
                    Expand(MenuGroup.Transaction, !userCollapsedTransactionDetails);
                    Enable(MenuItem.Submit, true);
                    Enable(MenuItem.Capture, true);
                    updatingInsertGui = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the Items group has a member list; every other group returns an empty list, so a
        /// ForEach over it does nothing. A new list is built on each call, so callers may change it
        /// freely.
        /// </summary>
        private List<MenuItem> GetItems(MenuGroup group)
        {
            if (group == MenuGroup.Items)
            {
                return new List<MenuItem>(){
                    MenuItem.Cut, MenuItem.DupReview, 
                    MenuItem.GridFilterItems,
                    MenuItem.Insert, MenuItem.Override, MenuItem.Paste, 
                    MenuItem.RejectRepair, MenuItem.ReplaceImage,
                    MenuItem.Remove, MenuItem.VirtualItem };
            }
            return new List<MenuItem>();
        }

        /// <summary>
        /// Forwards to the form; MainForm must be set, which the constructor does.
        /// </summary>
        public void UpdateStatusBar(StatusPanel panel, string text)
        {
            MainForm.UpdateStatusBar(panel, text);
        }

        /// <summary>
        /// The timer works as one-shot: it stops itself before recomputing, and the order matters,
        /// because HasRecentlyCapturedItems reads Enabled; stopping after UpdateViewByRunStatus
        /// would leave submit, capture and the item-edit commands disabled until the next update.
        /// Cancel, disabled by SetItemPending, is reopened here.
        /// </summary>
        private void _itemPendingTimer_Tick(object sender, EventArgs e)
        {
            if (this._itemPendingTimer != null)
            {
                this._itemPendingTimer.Stop();
                Enable(MenuItem.CaptureCancel, true);
                UpdateViewByRunStatus();
            }
        }
        /// <summary>
        /// SubmitBufferInterval is taken as the WinForms timer interval in milliseconds. A value of
        /// zero or less leaves the timer null, which turns the buffering off; any exception while
        /// reading the setting is traced under the "Debug" category and also leaves it null.
        /// </summary>
        private void InitializeTimer()
        {
            try
            {
                int interval = Program.AppSettings.SubmitBufferInterval;
                if (interval > 0)
                {
                    this._itemPendingTimer = new System.Windows.Forms.Timer();
                    this._itemPendingTimer.Interval = interval;
                    this._itemPendingTimer.Tick += new EventHandler(_itemPendingTimer_Tick);
                }
            }
            catch (Exception err)
            {
                Trace.WriteLine(err.ToString(), "Debug");
            }
        }

        /// <summary>
        /// Uses the manager's current run, which may be null; the overload below treats null as no
        /// run.
        /// </summary>
        public void UpdateViewByRunStatus()
        {
            UpdateViewByRunStatus(_manager.Run);
        }
        public void UpdateViewByRunStatus(CaptureRun run)
        {
            // With no run, submit stays disabled. When a run exists, canSubmitRun starts true and
            // the loop recomputes it, unless admin rescan is active; in that case Submit is left
            // as it was, because the Enable call below is skipped.
            bool canSubmitRun = run != null;
            // Capture starts allowed and only a pending or recently captured physical item can
            // clear it; during admin rescan or with no run the loop is skipped and it stays true.
            bool canCaptureRun = true;
            failed = 0;
            rejectRepairs = 0;

            if (run != null && !AdminRescanActive)
            {
                // An empty run cannot be submitted: zero items sets canSubmitRun to false before
                // the loop.
                canSubmitRun = run.Items.Count > 0;

                // Only PhysicalItem entries are inspected; other CaptureItemBase types add nothing
                // to the counts and never block submit or capture.
                foreach (CaptureItemBase item in run.Items)
                {
                    if (item is PhysicalItem)
                    {
                        PhysicalItem pItem = (PhysicalItem)item;
                        // An item with no analysis yet is counted as failed along with items whose
                        // status is Fail.
                        if (pItem.Analysis == null || pItem.Analysis.Status == AnalysisStatus.Fail)
                        {
                            failed++; //flag failed items
                        }
                        // Both flags are sticky ANDs: once false they stay false. An item blocks
                        // them when its analysis is Pending or the buffer timer is still running.
                        // Example: items [Pass, Pending] leave canSubmitRun true after the first
                        // and false after the second; with the timer running, the first physical
                        // item already makes both false.
                        canSubmitRun = !canSubmitRun ? canSubmitRun : ((pItem.Analysis == null || pItem.Analysis.Status != AnalysisStatus.Pending)) &&
                            !HasRecentlyCapturedItems;
                        canCaptureRun = !canCaptureRun ? canCaptureRun : ((pItem.Analysis == null || pItem.Analysis.Status != AnalysisStatus.Pending)) &&
                            !HasRecentlyCapturedItems;
                        // Reject counting is independent of analysis status, so an item can count
                        // as both failed and reject.
                        if (pItem.IsReject)
                            rejectRepairs++;
                    }
                }
            }

            // Reject repair is enabled only in capture mode with at least one reject; the caption
            // carries the count, so 3 rejects read "Reject Repair(3)" and 0 reads "Reject Repair".
            this.Enable(MenuItem.RejectRepair, rejectRepairs != 0 && this.CaptureModeActive);
            string rejectText = rejectRepairs != 0 ?
                string.Format("Reject Repair({0})", rejectRepairs) : "Reject Repair";
            Caption(MenuItem.RejectRepair, rejectText);
            // Outside capture mode the run control is told zero rejects, whatever the count.
            RunControl.UpdateRejectCount(CaptureModeActive ? rejectRepairs : 0);
            
            // During an admin rescan the Submit state set by the rescan actions is left untouched.
            if (!AdminRescanActive)
            {
                Enable(MenuItem.Submit, canSubmitRun);
            }
            // Capture is only recomputed in capture mode without a rescan; otherwise its state
            // stays with whatever UpdateItemByFormAction last set.
            if (CaptureModeActive && !AdminRescanActive)
            {
                Enable(MenuItem.Capture, canCaptureRun);
            }
            // Requires the explorer bar to contain a control named
            // "ultraExplorerBarContainerControl2" that holds one named "rejectsBox"; the failed
            // count from this pass is written there as text.
            _explorerBar.Controls["ultraExplorerBarContainerControl2"].Controls["rejectsBox"].Text =
                failed.ToString();
            // Virtual item and insert need no pending buffer, an existing run, the AllItems filter
            // and no rescan; replace image needs the same except the filter, so it stays available
            // while the grid is filtered.
            Enable(MenuItem.VirtualItem, (!HasRecentlyCapturedItems && run != null) && 
                _runControl.Filter == ItemGridFilter.AllItems && !AdminRescanActive );
            Enable(MenuItem.Insert, (!HasRecentlyCapturedItems && run != null) &&
                _runControl.Filter == ItemGridFilter.AllItems && !AdminRescanActive);
            Enable(MenuItem.ReplaceImage, (!HasRecentlyCapturedItems && run != null) &&
                 !AdminRescanActive);
        }

        /// <summary>
        /// Each block reads a branch client setting, ANDs it with a user privilege, stores the
        /// result in the allowShow flag and calls Show. The assignment inside the argument runs
        /// before Show executes, so Show already sees the new flag and caps with it.
        /// ApplyMenuConfig can be run again, and each call recomputes and overwrites the flags.
        /// </summary>
        private void ApplyMenuConfig()
        {
            bool adminItemVisible = false;
            //common to admin+capture
            Show(MenuItem.Capture,
                allowShowCapture = _manager.IsPrivilegeAvailableToUser("Capture Run_CaptureRun"));
            allowShowRejectRepair =
                _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowCaptureRejectRepair;

            Show(MenuItem.RejectRepair, allowShowRejectRepair =
                allowShowRejectRepair && _manager.IsPrivilegeAvailableToUser("Items_RejectRepair")
                );
            Show(MenuItem.Submit, allowShowSubmit =
                _manager.IsPrivilegeAvailableToUser("Capture Run_SubmitRun"));
            // Cancel has no stored flag, so its visibility is set once here and later Show calls
            // for it are not capped.
            Show(MenuItem.CaptureCancel, _manager.IsPrivilegeAvailableToUser("Items_CancelRun"));
            allowShowAdminRescanItem = _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowAdminRescanItem;
            Show(MenuItem.AdminRescan, allowShowAdminRescanItem =
                allowShowAdminRescanItem &&
                _manager.IsPrivilegeAvailableToUser("Administrative_RescanItems"));
            // adminItemVisible is a running OR: once any admin item is allowed it stays true.
            // Example: rescan disallowed and review runs allowed gives false, then true, and true
            // from then on. LogoutLogin, set further down, does not feed it.
            adminItemVisible = !adminItemVisible ? allowShowAdminRescanItem : true;
            allowShowReviewRuns = _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowAdminReviewRuns;
            Show(MenuItem.ReviewRuns, allowShowReviewRuns =
                allowShowReviewRuns &&
                _manager.IsPrivilegeAvailableToUser("Administrative_ReviewRuns"));
            adminItemVisible = !adminItemVisible ? allowShowReviewRuns : true;
            allowShowReports = _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowAdminReports;
            Show(MenuItem.Reports, allowShowReports =
                allowShowReports &&
                _manager.IsPrivilegeAvailableToUser("Administrative_GenerateReports"));
            adminItemVisible = !adminItemVisible ? allowShowReports : true;
            allowShowEndOfDay = _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowAdminEndOfDay;
            // End of day is allowed with either of two privileges, provided the branch setting is
            // on.
            Show(MenuItem.EndOfDay, allowShowEndOfDay =
                allowShowEndOfDay && (_manager.IsPrivilegeAvailableToUser("Administrative_GenerateEOD") ||
                 _manager.IsPrivilegeAvailableToUser("Administrative_GenerateAdditionalEOD")));
            adminItemVisible = !adminItemVisible ? allowShowEndOfDay : true;
            allowShowProcessingDate =
                _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowAdminProcessingDate;

            Show(MenuItem.ProcessingDate, allowShowProcessingDate =
                allowShowProcessingDate && _manager.IsPrivilegeAvailableToUser("Administrative_ChangeProcessingDate")
                );
            adminItemVisible = !adminItemVisible ? allowShowProcessingDate : true;
            allowShowSelectBranch =
                _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowAdminSelectBranch;

            Show(MenuItem.SelectBranch, allowShowSelectBranch =
                allowShowSelectBranch && _manager.IsPrivilegeAvailableToUser("Administrative_ChangeBranch")
                );
            adminItemVisible = !adminItemVisible ? allowShowSelectBranch : true;

            Show(MenuItem.LogoutLogin, allowShowLogoutLogin =
                _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowAdminLogoutLogin);

            // When no admin item is allowed, the whole Admin explorer group and the Admin toolbar
            // tool are hidden rather than shown empty.
            this._explorerBar.Groups["Admin"].Visible = adminItemVisible;
            this._toolMgr.Tools["Admin"].SharedProps.Visible = adminItemVisible;
            allowShowSaveImage =
                _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowImageSaveOrientation;

            Show(MenuItem.SaveImage, allowShowSaveImage =
                allowShowSaveImage && _manager.IsPrivilegeAvailableToUser("Items_SaveImageOrientation"));
            allowShowOverride =
                _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowItemsOverride;

            // Override is allowed with either the ordinary or the critical override privilege.
            Show(MenuItem.Override, allowShowOverride =
                allowShowOverride && (_manager.IsPrivilegeAvailableToUser("Items_OverrideError") ||
                _manager.IsPrivilegeAvailableToUser("Items_OverrideCriticalError")));
            allowShowVirtualItem =
                _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowItemsVirtualItem;

            Show(MenuItem.VirtualItem, allowShowVirtualItem =
                allowShowVirtualItem && _manager.IsPrivilegeAvailableToUser("Items_InsertVirtualItem"));
            allowShowInsert =
                _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowItemsInsert;

            Show(MenuItem.Insert, allowShowInsert = allowShowInsert &&
                _manager.IsPrivilegeAvailableToUser("Items_InsertPhysicalItem"));

            allowShowReplace = _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowItemsReplaceImage;
            Show(MenuItem.ReplaceImage, allowShowReplace =
                allowShowReplace && _manager.IsPrivilegeAvailableToUser("Items_ReplaceImage"));

            allowShowCutPaste =
                _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowItemsCutPaste;
            // Both calls toggle both Cut and Paste tools; the second one recomputes the same
            // value, because the flag already includes the privilege.
            Show(MenuItem.Cut, allowShowCutPaste =
                allowShowCutPaste && _manager.IsPrivilegeAvailableToUser("Items_CutPasteRun"));
            Show(MenuItem.Paste, allowShowCutPaste =
                allowShowCutPaste && _manager.IsPrivilegeAvailableToUser("Items_CutPasteRun"));
            allowShowRemove =
                _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowItemsRemove;
            Show(MenuItem.Remove, allowShowRemove =
                allowShowRemove && _manager.IsPrivilegeAvailableToUser("Items_RemoveItem"));
            allowShowDupReview =
                _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowItemsDupReview;
            Show(MenuItem.DupReview, allowShowDupReview =
                allowShowDupReview && _manager.IsPrivilegeAvailableToUser("Items_ReviewDuplicates"));
            // Register is shown with either device or scanner privilege and ChangePassword from
            // the setting alone; neither is stored in a flag.
            Show(MenuItem.Register, _manager.IsPrivilegeAvailableToUser("Tools_ChangeDeviceId") ||
                _manager.IsPrivilegeAvailableToUser("Tools_ChangeScanner"));
            Show(MenuItem.ChangePassword,
                _manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowChangePassword);
        }

        /// <summary>
        /// Flips item, filter and image tools to the run-active state and the admin, navigation and
        /// capture commands to the opposite. Cancel and the Admin group depend on whether a run
        /// exists rather than on activeRun: with activeRun false and a run still held, the Admin
        /// group is disabled and collapsed while cancel is enabled.
        /// </summary>
        private void UpdateByCaptureStatus(bool activeRun)
        {
            Enable(MenuItem.VirtualItem, activeRun);
            Enable(MenuItem.GridFilterItems, activeRun);
            Enable(MenuGroup.Image, activeRun);
            Enable(MenuGroup.Items, activeRun);
            _runControl.ShowItemToolbar = activeRun;
            _runControl.EnableFrontImageToolbar = activeRun;

            Enable(MenuItem.Capture, !activeRun);
            Enable(MenuItem.AdminRescan, !activeRun);
            Enable(MenuItem.ReviewRuns, !activeRun);
            Enable(MenuItem.Reports, !activeRun);
            Enable(MenuItem.ProcessingDate, !activeRun);
            Enable(MenuItem.SelectBranch, !activeRun);
            Enable(MenuItem.LogoutLogin, !activeRun);
            Enable(MenuItem.EndOfDay, !activeRun);
            Enable(MenuItem.CaptureCancel, _manager.Run != null);

            // EnableAdminGroups also expands or collapses the Admin explorer group, so this call
            // changes its layout as well.
            Enable(MenuGroup.Admin, _manager.Run == null);
        }

        /// <summary>
        /// While reject repair is active, its own command, the Transaction group and the Capture
        /// group are disabled, and all three are re-enabled when it ends; the Transaction group
        /// still needs AutoParseTransactions.
        /// </summary>
        private void UpdateGUIForRejectRepairStatus(bool activeRejectRepair)
        {
            Enable(MenuItem.RejectRepair, !activeRejectRepair);
            Enable(MenuGroup.Transaction, !activeRejectRepair);
            Enable(MenuGroup.Capture, !activeRejectRepair);
        }

        #region Properties
        /// <summary>
        /// Value from the most recent UpdateViewByRunStatus pass; it is not recounted on read.
        /// </summary>
        public int RejectRepairs
        {
            get
            {
                return rejectRepairs;
            }
        }
        /// <summary>
        /// The Insert tool's caption is the only record of the active state: the setter writes
        /// InsertActiveText or InsertText and the getter compares against InsertActiveText.
        /// </summary>
        private bool ActiveInsert
        {
            get
            {
                return this._toolMgr.Tools["Insert"].SharedProps.Caption == InsertActiveText;
            }
            set
            {
                CaptionInsert = value ? InsertActiveText : InsertText;
            }
        }
        /// <summary>
        /// Same scheme as ActiveInsert, using the ReplaceImage tool caption and its two texts.
        /// </summary>
        private bool ActiveReplaceImage
        {
            get
            {
                return this._toolMgr.Tools["ReplaceImage"].SharedProps.Caption == ReplaceImageActiveText;
            }
            set
            {
                CaptionReplaceImage = value ? ReplaceImageActiveText : ReplaceImageText;
            }
        }
        private bool _adminRescanActive = false;
        /// <summary>
        /// Plain flag set by other code; this class only reads it, to keep UpdateViewByRunStatus
        /// from changing Submit and Capture and to close virtual item, insert and replace image
        /// during a rescan.
        /// </summary>
        public bool AdminRescanActive
        {
            get
            {
                return this._adminRescanActive;
            }
            set
            {
                this._adminRescanActive = value;
            }
        }
        private bool _captureModeActive = false;
        /// <summary>
        /// The setter keeps the run control's CaptureModeActive in step and then notifies
        /// subscribers; it also gates reject repair and the reject count shown in
        /// UpdateViewByRunStatus.
        /// </summary>
        public bool CaptureModeActive
        {
            get
            {
                return this._captureModeActive;
            }
            set
            {
                this._captureModeActive = value;
                _runControl.CaptureModeActive = value;
                if (this.CaptureModeActiveChanged != null)
                    CaptureModeActiveChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// True from SetItemPending until the timer's tick stops it, since a WinForms timer is
        /// Enabled while running; always false when buffering is off.
        /// </summary>
        public bool HasRecentlyCapturedItems
        {
            get
            {
                return this._itemPendingTimer != null && this._itemPendingTimer.Enabled;
            }
        }
        /// <summary>
        /// These setters overwrite the allowShow flags without touching any control; the new value
        /// caps only later Show calls, and the next ApplyMenuConfig recomputes and replaces it.
        /// </summary>
        public bool AllowShowAdminRescanItem
        {
            get
            {
                return this.allowShowAdminRescanItem;
            }
            set
            {
                this.allowShowAdminRescanItem = value;
            }
        }
        public bool AllowShowReviewRuns
        {
            get
            {
                return this.allowShowReviewRuns;
            }
            set
            {
                this.allowShowReviewRuns = value;
            }
        }
        public bool AllowShowReports
        {
            get
            {
                return this.allowShowReports;
            }
            set
            {
                this.allowShowReports = value;
            }
        }
        public bool AllowShowEndOfDay
        {
            get
            {
                return this.allowShowEndOfDay;
            }
            set
            {
                this.allowShowEndOfDay = value;
            }
        }
        public bool AllowShowProcessingDate
        {
            get
            {
                return this.allowShowProcessingDate;
            }
            set
            {
                this.allowShowProcessingDate = value;
            }
        }
        public bool AllowShowSelectBranch
        {
            get
            {
                return this.allowShowSelectBranch;
            }
            set
            {
                this.allowShowSelectBranch = value;
            }
        }
        public bool AllowShowLogoutLogin
        {
            get
            {
                return this.allowShowLogoutLogin;
            }
            set
            {
                this.allowShowLogoutLogin = value;
            }
        }
        public bool AllowShowSaveImage
        {
            get
            {
                return this.allowShowSaveImage;
            }
            set
            {
                this.allowShowSaveImage = value;
            }
        }
        public bool AllowShowOverride
        {
            get
            {
                return this.allowShowOverride;
            }
            set
            {
                this.allowShowOverride = value;
            }
        }
        public bool AllowShowVirtualItem
        {
            get
            {
                return this.allowShowVirtualItem;
            }
            set
            {
                this.allowShowVirtualItem = value;
            }
        }
        public bool AllowShowInsert
        {
            get
            {
                return this.allowShowInsert;
            }
            set
            {
                this.allowShowInsert = value;
            }
        }
        public bool AllowShowReplace
        {
            get
            {
                return this.allowShowReplace;
            }
            set
            {
                this.allowShowReplace = value;
            }
        }
        public bool AllowShowRemove
        {
            get
            {
                return this.allowShowRemove;
            }
            set
            {
                this.allowShowRemove = value;
            }
        }
        /// <summary>
        /// Readable while UpdateItemByFormAction is inside an insert case; see the
        /// updatingInsertGui field.
        /// </summary>
        public bool UpdatingInsertGui
        {
            get
            {
                return updatingInsertGui;
            }
        }
        public bool UpdatingReplaceImageGui
        {
            get
            {
                return updatingReplaceImageGui;
            }
        }
        public UltraExplorerBar ExplorerBar
        {
            get
            {
                return this._explorerBar;
            }
        }
        #endregion

        #region SharedProps
        #region Capture
        /// <summary>
        /// The setter writes the toolbar tool and the explorer item; the getter reads only the
        /// explorer item, and a Default value counts as disabled because only
        /// DefaultableBoolean.True reads as true.
        /// </summary>
        bool EnableCapture
        {
            get
            {
                return ((Infragistics.Win.DefaultableBoolean)this._explorerBar.Groups["Capture"].
                    Items["Capture"].Settings.Enabled) == Infragistics.Win.DefaultableBoolean.True;
            }
            set
            {
                this._toolMgr.Tools["Capture"].SharedProps.Enabled = value;
                this._explorerBar.Groups["Capture"].Items["Capture"].Settings.Enabled =
                    value ? Infragistics.Win.DefaultableBoolean.True :
                         Infragistics.Win.DefaultableBoolean.False;
            }
        }

        bool EnableSubmit
        {
            get
            {
                return ((Infragistics.Win.DefaultableBoolean)this._explorerBar.Groups["Capture"].
                    Items["Submit"].Settings.Enabled) == Infragistics.Win.DefaultableBoolean.True;
            }
            set
            {
                this._toolMgr.Tools["Submit"].SharedProps.Enabled = value;
                this._explorerBar.Groups["Capture"].Items["Submit"].Settings.Enabled =
                    value ? Infragistics.Win.DefaultableBoolean.True :
                         Infragistics.Win.DefaultableBoolean.False;
            }
        }

        /// <summary>
        /// Virtual item exists only as a toolbar tool here; Enable also sets the run control's
        /// button.
        /// </summary>
        bool EnableVirtualItem
        {
            get
            {
                return this._toolMgr.Tools["VirtualItem"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["VirtualItem"].SharedProps.Enabled = value;
            }
        }

        /// <summary>
        /// Cancel is kept in step on the toolbar and in the Capture explorer group, like Capture
        /// and Submit.
        /// </summary>
        bool EnableCancel
        {
            get
            {
                return ((Infragistics.Win.DefaultableBoolean)this._explorerBar.Groups["Capture"].
                    Items["Cancel"].Settings.Enabled) == Infragistics.Win.DefaultableBoolean.True;
            }
            set
            {
                this._toolMgr.Tools["Cancel"].SharedProps.Enabled = value;
                this._explorerBar.Groups["Capture"].Items["Cancel"].Settings.Enabled =
                    value ? Infragistics.Win.DefaultableBoolean.True :
                         Infragistics.Win.DefaultableBoolean.False;
            }
        }

        /// <summary>
        /// Same two-surface pattern for the rescan item, found in the "Admin" explorer group.
        /// </summary>
        bool EnableAdminRescan
        {
            get
            {
                return ((Infragistics.Win.DefaultableBoolean)this._explorerBar.Groups["Admin"].
                    Items["AdminRescan"].Settings.Enabled) == Infragistics.Win.DefaultableBoolean.True;
            }
            set
            {
                this._toolMgr.Tools["AdminRescan"].SharedProps.Enabled = value;
                this._explorerBar.Groups["Admin"].Items["AdminRescan"].Settings.Enabled = value ?
                    Infragistics.Win.DefaultableBoolean.True :
                         Infragistics.Win.DefaultableBoolean.False;
            }
        }

        private bool EnableEndOfDay
        {
            get
            {
                return ((Infragistics.Win.DefaultableBoolean)this._explorerBar.Groups["Admin"].
                    Items["EndOfDay"].Settings.Enabled) == Infragistics.Win.DefaultableBoolean.True;
            }
            set
            {
                this._toolMgr.Tools["EndOfDay"].SharedProps.Enabled = value;
                this._explorerBar.Groups["Admin"].Items["EndOfDay"].Settings.Enabled = value ?
                    Infragistics.Win.DefaultableBoolean.True :
                         Infragistics.Win.DefaultableBoolean.False;
            }
        }
        /// <summary>
        /// Toolbar only; the reject count in the caption comes from CaptionRejectRepair.
        /// </summary>
        bool EnableRejectRepair
        {
            get
            {
                return this._toolMgr.Tools["RejectRepair"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["RejectRepair"].SharedProps.Enabled = value;
            }
        }
        /// <summary>
        /// One switch drives both transaction view tools; the getter reports ShowAll only, taking
        /// the two as always set together.
        /// </summary>
        bool EnableTransactionViewOptions
        {
            get
            {
                return this._toolMgr.Tools["ShowAll"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["ShowAll"].SharedProps.Enabled = value;
                this._toolMgr.Tools["ShowUnbalanced"].SharedProps.Enabled = value;
            }
        }
        #endregion

        #region Admin
        bool EnableReviewRuns
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        bool EnableReports
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        /// <summary>
        /// Setter writes both surfaces; the getter reads the toolbar tool, unlike the capture
        /// properties, which read the explorer item.
        /// </summary>
        bool EnableProcessingDate
        {
            get
            {
                return this._toolMgr.Tools["ProcessingDate"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["ProcessingDate"].SharedProps.Enabled = value;
                this._explorerBar.Groups["Admin"].Items["ProcessingDate"].Settings.Enabled = value ?
                    Infragistics.Win.DefaultableBoolean.True :
                         Infragistics.Win.DefaultableBoolean.False;
            }
        }
        /// <summary>
        /// Select branch is enabled on the toolbar only, although Show also manages only the
        /// toolbar tool for it.
        /// </summary>
        bool EnableSelectBranch
        {
            get
            {
                return this._toolMgr.Tools["SelectBranch"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["SelectBranch"].SharedProps.Enabled = value;
            }
        }
        bool EnableMessages
        {
            get
            {
                return this._toolMgr.Tools[MenuItem.ActivateMessages.ToString()].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools[MenuItem.ActivateMessages.ToString()].SharedProps.Enabled = value;
            }
        }
        bool EnableLogoutLogin
        {
            get
            {
                return this._toolMgr.Tools["LogoutLogin"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["LogoutLogin"].SharedProps.Enabled = value;
            }
        }
        #endregion

        #region Items
        /// <summary>
        /// Next and previous transaction are enabled separately; Enable reaches them through
        /// NextTransaction and PreviousTransaction.
        /// </summary>
        bool EnableNextTransaction
        {
            get
            {
                return this._toolMgr.Tools["NextTransaction"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["NextTransaction"].SharedProps.Enabled = value;
            }
        }
        bool EnablePreviousTransaction
        {
            get
            {
                return this._toolMgr.Tools["PreviousTransaction"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["PreviousTransaction"].SharedProps.Enabled = value;
            }
        }
        bool EnableOverride
        {
            get
            {
                return this._toolMgr.Tools["Override"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["Override"].SharedProps.Enabled = value;
            }
        }

        /// <summary>
        /// Set from Show after the allowShowOverride cap has been applied.
        /// </summary>
        bool ShowOverride
        {
            get
            {
                return this._toolMgr.Tools["Override"].SharedProps.Visible;
            }
            set
            {
                this._toolMgr.Tools["Override"].SharedProps.Visible = value;
            }
        }
        #region EnableInsert
        bool EnableInsert
        {
            get
            {
                return this._toolMgr.Tools["Insert"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["Insert"].SharedProps.Enabled = value;
            }
        }

        /// <summary>
        /// Written by Show with the allowShowInsert cap; the active state lives in the caption
        /// through ActiveInsert.
        /// </summary>
        bool ShowInsert
        {
            get
            {
                return this._toolMgr.Tools["Insert"].SharedProps.Visible;
            }
            set
            {
                this._toolMgr.Tools["Insert"].SharedProps.Visible = value;
            }
        }
        #endregion

        #region Replace
        bool EnableReplaceImage
        {
            get
            {
                return this._toolMgr.Tools["ReplaceImage"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["ReplaceImage"].SharedProps.Enabled = value;
            }
        }

        /// <summary>
        /// Written by Show with the allowShowReplace cap.
        /// </summary>
        bool ShowReplaceImage
        {
            get
            {
                return this._toolMgr.Tools["ReplaceImage"].SharedProps.Visible;
            }
            set
            {
                this._toolMgr.Tools["ReplaceImage"].SharedProps.Visible = value;
            }
        }

        #endregion
        #region Cut + Paste
        bool EnableCut
        {
            get
            {
                return this._toolMgr.Tools["Cut"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["Cut"].SharedProps.Enabled = value;
            }
        }

        bool EnablePaste
        {
            get
            {
                return this._toolMgr.Tools["Paste"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["Paste"].SharedProps.Enabled = value;
            }
        }
        #endregion

        #region Remove
        bool EnableRemove
        {
            get
            {
                return this._toolMgr.Tools["Remove"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["Remove"].SharedProps.Enabled = value;
            }
        }

        /// <summary>
        /// Written by Show with the allowShowRemove cap.
        /// </summary>
        bool ShowRemove
        {
            get
            {
                return this._toolMgr.Tools["Remove"].SharedProps.Visible;
            }
            set
            {
                this._toolMgr.Tools["Remove"].SharedProps.Visible = value;
            }
        }
        #endregion

        #region DupReview
        bool EnableDupReview
        {
            get
            {
                return this._toolMgr.Tools["DupReview"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["DupReview"].SharedProps.Enabled = value;
            }
        }
        #endregion

        #region GridFilter
        /// <summary>
        /// One switch drives the three grid filter tools; the getter reads AllItems only, taking
        /// the three as always set together. EnableItemGroup also writes this property.
        /// </summary>
        bool EnableGridFilterItems
        {
            get
            {
                return this._toolMgr.Tools["AllItems"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["EditedItemsOnly"].SharedProps.Enabled
                    = this._toolMgr.Tools["FailedItemsOnly"].SharedProps.Enabled
                    = this._toolMgr.Tools["AllItems"].SharedProps.Enabled = value;
            }
        }
        #endregion

        #endregion
        #region Scanner
        bool EnableReInitScanner
        {
            get
            {
                return this._toolMgr.Tools["ReInitializeScanner"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["ReInitializeScanner"].SharedProps.Enabled = value;
            }
        }
        #endregion

        #region Tools
        private bool EnableChangePassword
        {
            get
            {
                return this._toolMgr.Tools["ChangePassword"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["ChangePassword"].SharedProps.Enabled = value;
            }
        }
        private bool EnableRegisterMenuItem
        {
            get
            {
                return this._toolMgr.Tools["Register"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["Register"].SharedProps.Enabled = value;
            }
        }
        #endregion
        #endregion

        #region GroupProps
        /// <summary>
        /// Enables the toolbar group and the TransactionDetails explorer group together; the
        /// auto-parse check happens earlier, in Enable(MenuGroup).
        /// </summary>
        bool EnableTransactionGroup
        {
            get
            {
                return this._toolMgr.Tools["Transaction"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["Transaction"].SharedProps.Enabled = value;
                this._explorerBar.Groups["TransactionDetails"].Enabled = value;
            }
        }
        bool EnableImageGroup
        {
            get
            {
                return this._toolMgr.Tools["Image"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["Image"].SharedProps.Enabled = value;
            }
        }
        /// <summary>
        /// Enabling also expands the Admin explorer group and disabling collapses it, so the
        /// group's layout follows its enabled state.
        /// </summary>
        bool EnableAdminGroups
        {
            get
            {
                return this._toolMgr.Tools["Admin"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["Admin"].SharedProps.Enabled = value;
                this._explorerBar.Groups["Admin"].Enabled = value;
                this._explorerBar.Groups["Admin"].Expanded = value;
            }
        }
        /// <summary>
        /// The chained assignment sets the three filter tools and the Items tool to the same value,
        /// so enabling or disabling the Items group always carries the grid filter with it.
        /// </summary>
        bool EnableItemGroup
        {
            get
            {
                return this._toolMgr.Tools["Items"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["Items"].SharedProps.Enabled = EnableGridFilterItems = value;
            }
        }
        /// <summary>
        /// Only the explorer group is switched here; the individual Capture, Submit and Cancel
        /// entries keep their own enabled settings.
        /// </summary>
        bool EnableCaptureGroup
        {
            get
            {
                return this._explorerBar.Groups["Capture"].Enabled;
            }
            set
            {
                this._explorerBar.Groups["Capture"].Enabled = value;
            }
        }
        bool EnableMenuItemTransactionDetails
        {
            get
            {
                return this._toolMgr.Tools["TransactionDetails"].SharedProps.Enabled;
            }
            set
            {
                this._toolMgr.Tools["TransactionDetails"].SharedProps.Enabled = value;
            }
        }

        #endregion

        public CaptureItemCollectionControl RunControl
        {
            get
            {
                return _runControl;
            }
        }

        #region Captions
        /// <summary>
        /// Write-only and toolbar only; UpdateViewByRunStatus sets it with the current reject
        /// count.
        /// </summary>
        string CaptionRejectRepair
        {
            set
            {
                this._toolMgr.Tools["RejectRepair"].SharedProps.Caption = value;
            }
        }

        /// <summary>
        /// The getter reads the explorer item text, and GetItemCaption returns this value; the
        /// setter keeps both surfaces equal.
        /// </summary>
        string CaptionCapture
        {
            get
            {
                return this._explorerBar.Groups["Capture"].Items["Capture"].Text;
            }
            set
            {
                this._explorerBar.Groups["Capture"].Items["Capture"].Text = value;
                this._toolMgr.Tools["Capture"].SharedProps.Caption = value;
            }
        }


        /// <summary>
        /// Set by Expand to "Show Details" or "Hide Details" to match the group's state.
        /// </summary>
        string CaptionMenuItemTransactionDetails
        {
            get
            {
                return this._toolMgr.Tools["TransactionDetails"].SharedProps.Caption;
            }
            set
            {
                this._toolMgr.Tools["TransactionDetails"].SharedProps.Caption = value;
            }
        }

        /// <summary>
        /// Switched by UpdateItemByFormAction between AdminRescanText and AdminRescanWaitingText on
        /// both surfaces.
        /// </summary>
        string CaptionAdminRescan
        {
            get
            {
                return this._explorerBar.Groups["Admin"].Items["AdminRescan"].Text;
            }
            set
            {
                this._explorerBar.Groups["Admin"].Items["AdminRescan"].Text = value;
                this._toolMgr.Tools["AdminRescan"].SharedProps.Caption = value;
            }
        }

        /// <summary>
        /// Compared by ActiveReplaceImage against ReplaceImageActiveText, so any text written here
        /// also sets the active state it reports.
        /// </summary>
        string CaptionReplaceImage
        {
            get
            {
                return this._toolMgr.Tools["ReplaceImage"].SharedProps.Caption;
            }
            set
            {
                this._toolMgr.Tools["ReplaceImage"].SharedProps.Caption = value;
            }
        }

        /// <summary>
        /// Compared by ActiveInsert against InsertActiveText, so any text written here also sets
        /// the active state it reports.
        /// </summary>
        string CaptionInsert
        {
            get
            {
                return this._toolMgr.Tools["Insert"].SharedProps.Caption;
            }
            set
            {
                this._toolMgr.Tools["Insert"].SharedProps.Caption = value;
            }
        }
        /// <summary>
        /// Setting this directly changes the group but not the toggle caption;
        /// Expand(MenuGroup.Transaction, ...) does both.
        /// </summary>
        public bool ExpandGroupTransaction
        {
            get
            {
                return _explorerBar.Groups["TransactionDetails"].Expanded;
            }
            set
            {
                _explorerBar.Groups["TransactionDetails"].Expanded = value;
            }
        }
        private void BranchFormViewController_SubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
        {
            if (propChange != null &&
                propChange.PropId is Infragistics.Win.UltraWinExplorerBar.PropertyIds &&
                (Infragistics.Win.UltraWinExplorerBar.PropertyIds)propChange.PropId ==
                Infragistics.Win.UltraWinExplorerBar.PropertyIds.Visible &&
                propChange.Source != null && propChange.Source is Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup)
            {
                Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup group =
                    (Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup)propChange.Source;
            }
        }
        #endregion

        /// <summary>
        /// Records the user's choice only for the transaction details group, as the inverse of its
        /// Expanded value when the click event fires. The Expand calls in UpdateItemByFormAction
        /// use it so programmatic reopening respects a manual collapse.
        /// </summary>
        private void _explorerBar_GroupClick(object sender, GroupEventArgs e)
        {
            if (e.Group.Key == "TransactionDetails")
            {
                this.userCollapsedTransactionDetails = !e.Group.Expanded;
            }
        }
    }
}
