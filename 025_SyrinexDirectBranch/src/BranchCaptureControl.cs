/*
 * Runs the branch capture screen's workflow on top of BranchManager. Toolbar commands come in
 * through OnToolClick and become manager calls: begin and end capture, submit, cancel, processing
 * date and end of day. ViewController is then told the new form state, and the grid and summary
 * are bound again to Manager.Run. Manager.Run and Manager.Capturing are the shared state that most
 * commands read. An idle timer, reset by tool clicks, captured items and user edits, can raise an
 * auto-submit warning whose countdown submits the run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Syrinex.Direct.Branch.UI;
using Syrinex.Direct.Client;
using Syrinex.Direct.Client.Device;
using Syrinex.Direct.Gui.Controls;
using Syrinex.Gui.Forms;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// The capture pane of the main window: the explorer bar with the capture and admin commands,
    /// the run's items and the transaction summary. The toolbar commands that the main form does not
    /// handle itself come here through OnToolClick.
    /// </summary>
    public class BranchCaptureControl : UserControl
    {
        /// <summary>
        /// Public fields, set in the constructor, that the listener and view controller reach
        /// through this control.
        /// </summary>
        public BranchManager Manager;
        public BranchForm MainForm;
        public BranchFormViewController ViewController;
        public BranchFormListener Listener;
        public CaptureRunControl RunControl;
        public GroupSummaryControl GroupSummaryControl;
        private UltraExplorerBar explorerBar;
        private Label lblDeviceState;
        /// <summary>
        /// Maps each CaptureDeviceState value to its own blank 16x16 bitmap, so every state has an
        /// image entry.
        /// </summary>
        private readonly DeviceStateResource _deviceStates = new DeviceStateResource(
            Enum.GetValues(typeof(CaptureDeviceState)).Cast<CaptureDeviceState>().ToDictionary(s => s, s => (Image)new Bitmap(16, 16)));
        private readonly Syrinex.Direct.Utility.ApplicationIdleTime _idle;
        /// <summary>
        /// Non-null only while a warning is open; CheckAutoSubmit uses it to show at most one
        /// warning at a time.
        /// </summary>
        private AutoSubmitWarningForm _autoSubmitWarning;
        /// <summary>
        /// Re-entry flag for StartUpdating and StopUpdating.
        /// </summary>
        private bool _updating;

        public BranchCaptureControl(BranchManager mgr, BranchForm form)
        {
            Manager = mgr;
            MainForm = form;
            // The child controls must exist before they are configured and handed to the view
            // controller and listener below.
            InitializeComponent();
            RunControl.GuiConfiguration = mgr.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig;
            RunControl.Configuration = mgr.Configs.CaptureRunControlConfiguration;
            RunControl.DeviceConfiguration = mgr.DeviceConfiguration;
            // The view controller gets the explorer bar, the main form's toolbar and the grid, so
            // it can enable and caption items in both places.
            ViewController = new BranchFormViewController(explorerBar, form.ultraToolbarsManager1, mgr, form, RunControl);
            Listener = new BranchFormListener(RunControl, mgr, form, this);
            // Initialization comes first, then the menu configuration, and then the run and device
            // state are shown.
            ViewController.UpdateItemByFormAction(FormAction.FormInitialize);
            ViewController.UpdateItemByFormAction(FormAction.ApplyMenuConfig);
            UpdateCaptureRun();
            UpdateDeviceState();
            // Keyboard and mouse input, scanning and edits restart the idle time; it counts within the configured hours.
            var settings = mgr.Configs.BranchConfig.BranchProfile.BranchClientSettings;
            _idle = new Syrinex.Direct.Utility.ApplicationIdleTime(TimeSpan.FromSeconds(5), TimeSpan.FromMinutes(settings.AutoSubmitIdleMinutes),
                settings.AutoSubmitStartTime, settings.AutoSubmitEndTime);
            _idle.IdleTimeReached += (s, e) => CheckAutoSubmit();
            // The timer runs only when auto-submit is enabled; CheckAutoSubmit checks the setting
            // again whenever the timer fires.
            if (settings.AutoSubmitEnabled)
                _idle.Start();
            RunControl.UserEdit += (s, e) => _idle.Reset();
        }

        public Image SplashImage { get; set; }

        /// <summary>Set after a branch change, so the next processing date change is confirmed.</summary>
        public bool ConfirmProcessingDateChange { get; set; }

        public bool AdminRescanActive { get { return ViewController.AdminRescanActive; } }

        /// <summary>
        /// Derived on each read from the configuration directory, for example a configuration
        /// directory C:\Cfg gives C:\Cfg\Reports.
        /// </summary>
        public string ReportsDirectory { get { return Path.Combine(Manager.Configs.ConfigurationDirectory, "Reports"); } }

        /// <summary>
        /// Write-only properties that set the check mark of the toolbar state button with the
        /// matching key.
        /// </summary>
        public bool SetCheckAllItems { set { Check("AllItems", value); } }
        public bool SetCheckEditedItems { set { Check("EditedItemsOnly", value); } }
        public bool SetCheckFailedItems { set { Check("FailedItemsOnly", value); } }
        public bool SetCheckGroupSummaryShowAll { set { Check("ShowAll", value); } }
        public bool SetCheckGroupSummaryShowUnbalanced { set { Check("ShowUnbalanced", value); } }

        /// <summary>
        /// A tool whose key does not name a StateButtonTool is left alone.
        /// </summary>
        private void Check(string key, bool value)
        {
            var tool = MainForm.ultraToolbarsManager1.Tools[key] as StateButtonTool;
            if (tool != null)
                tool.Checked = value;
        }

        /// <summary>
        /// Guards the menu check marks against re-entry: false while an update is already running.
        /// </summary>
        public bool StartUpdating()
        {
            if (_updating)
                return false;
            // The assignment yields true, so the first caller gets true and later callers get
            // false until StopUpdating is called.
            return _updating = true;
        }

        public void StopUpdating()
        {
            _updating = false;
        }

        /// <summary>
        /// Makes the hidden CaptureRunXML command visible; OnToolClick handles that command.
        /// </summary>
        public void EnableSupportMode()
        {
            MainForm.ultraToolbarsManager1.Tools["CaptureRunXML"].SharedProps.Visible = true;
        }

        public void OnToolClick(object sender, ToolClickEventArgs e)
        {
            // Every toolbar command counts as activity, so the auto-submit countdown starts again.
            _idle.Reset();
            try
            {
                // Keys not listed below do nothing.
                switch (e.Tool.Key)
                {
                    // A single Capture tool toggles between the two modes; BeginCapture relabels
                    // it Stop Capture.
                    case "Capture": if (ViewController.CaptureModeActive) EndCapture(); else BeginCapture(); break;
                    case "Submit": SubmitRun(); break;
                    case "Cancel": CancelRun(); break;
                    case "VirtualItem": AddVirtualItem(); break;
                    case "RejectRepair":
                        // The view is switched into reject repair mode before the repair runs.
                        UpdateGUIForRejectRepairStatus(true);
                        RunControl.PerformRejectRepair();
                        break;
                    case "AllItems": RunControl.Filter = ItemGridFilter.AllItems; break;
                    case "EditedItemsOnly": RunControl.Filter = ItemGridFilter.EditedItems; break;
                    case "FailedItemsOnly": RunControl.Filter = ItemGridFilter.FailedItems; break;
                    case "ShowAll": GroupSummaryControl.Filter = GroupGridFilter.ShowAll; break;
                    case "ShowUnbalanced": GroupSummaryControl.Filter = GroupGridFilter.ShowUnbalanced; break;
                    case "TransactionDetails": ViewController.Expand(MenuGroup.Transaction, !ViewController.ExpandGroupTransaction); break;
                    case "NextTransaction": GroupSummaryControl.SelectNext(1); break;
                    case "PreviousTransaction": GroupSummaryControl.SelectNext(-1); break;
                    case "Grayscale": RunControl.ImageFormat = Gui.Controls.ImageFormat.Grayscale; break;
                    case "Bitonal": RunControl.ImageFormat = Gui.Controls.ImageFormat.Bitonal; break;
                    case "ProcessingDate": ChangeProcessingDate(); break;
                    case "EndOfDay": SubmitEndOfDay(); break;
                    case "Register":
                        var reg = RegistrationForm.RegisterClient(this, Manager);
                        // A null result keeps the current registration.
                        if (reg != null)
                            RegistrationManager.ClientRegistration = reg;
                        break;
                    case "ChangePassword": ClientUI.ChangePassword(Manager, Manager.Adapter.Username, SplashImage, this); break;
                    case "ReInitializeScanner":
                        // The device is released before it is set up again, and the label then
                        // shows the new state.
                        Manager.DeinitializeDevice();
                        Manager.InitializeDevice();
                        UpdateDeviceState();
                        break;
                    case "CaptureRunXML":
                        if (Manager.Run != null)
                            Manager.WriteCaptureRunXml(Manager.Run, Path.Combine(Manager.SupportDirectory, Manager.Run.Id + ".xml"));
                        break;
                    case "About":
                        GenericMessageBox.Show(this, MainForm.Text + " " + typeof(BranchCaptureControl).Assembly.GetName().Version, "About", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                }
            }
            catch (Exception x)
            {
                // Any failure of a command is logged and shown here, so it does not leave the
                // click handler; BeginCapture's registration error also ends up here.
                Auditor.LogError(x);
                GenericMessageBox.Show(this, x.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Starts a run when none is loaded and turns the scanner on; the items it captures come
        /// back through the listener.
        /// </summary>
        public void BeginCapture()
        {
            if (RegistrationManager.ClientRegistration == null)
                throw new ApplicationException("This client is not registered.");
            // A transaction is added only when no run is loaded or no group is selected; otherwise
            // capture continues in the selected group.
            if (Manager.Run == null || Manager.SelectedGroup == null)
                Manager.AddTransaction();
            Manager.BeginCapture(true, true);
            ViewController.CaptureModeActive = true;
            ViewController.Caption(MenuItem.Capture, "Stop Capture");
            ViewController.UpdateItemByFormAction(FormAction.CaptureRunActive);
            // The menus are refreshed after the mode flag and caption change, so they reflect
            // active capture.
            UpdateViewByRunStatus();
        }

        public void EndCapture()
        {
            // The manager is told to stop only when it is capturing; the view is reset in either
            // case.
            if (Manager.Capturing)
                Manager.EndCapture();
            ViewController.CaptureModeActive = false;
            ViewController.Caption(MenuItem.Capture, "Capture");
            // The Capture item is enabled again so that a new capture can start.
            ViewController.Enable(MenuItem.Capture, true);
            UpdateViewByRunStatus();
        }

        /// <summary>
        /// Submits the loaded run; a refused submission leaves the run loaded and says why.
        /// </summary>
        public SubmissionResult SubmitRun()
        {
            // Without a run, Failed is returned and no message is shown.
            if (Manager.Run == null)
                return SubmissionResult.Failed;
            // Capture is ended before the run is handed to the manager.
            EndCapture();
            SubmissionResult result = Manager.Submit();
            // Only Failed and FailedNoRetry count as refused; every other result is reported on
            // the status bar.
            if (result == SubmissionResult.Failed || result == SubmissionResult.FailedNoRetry)
            {
                ViewController.UpdateItemByFormAction(FormAction.SubmitError);
                GenericMessageBox.Show(this, "The run could not be submitted: " + result, "Submit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
                MainForm.UpdateStatusBar(StatusPanel.Message, "Run submitted: " + result);
            // The grid and summary are bound again to whatever run the manager now holds after the
            // submission.
            UpdateCaptureRun();
            // Raised again now that the run is gone, so the panes that wait for no run are enabled.
            ViewController.CaptureModeActive = false;
            return result;
        }

        public void CancelRun()
        {
            if (Manager.Run == null)
                return;
            // Anything but Yes keeps the run.
            if (GenericMessageBox.Show(this, "Cancel the current run?", "Cancel", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            EndCapture();
            // Capture ends before the manager clears the run, and the view then shows that no run
            // is loaded.
            Manager.Clear();
            ViewController.UpdateItemByFormAction(FormAction.CaptureCancel);
            UpdateCaptureRun();
        }

        public void AddVirtualItem()
        {
            if (Manager.Run == null)
                return;
            // The selected item in the grid is passed along with the manager.
            BranchUI.AddVirtualItem(Manager, RunControl.SelectedItem);
        }

        private void ChangeProcessingDate()
        {
            // The question is asked only while the flag is set; No keeps the current date.
            if (ConfirmProcessingDateChange && GenericMessageBox.Show(this, "The branch has changed. Change the processing date?", "Processing Date", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            if (BranchUI.ShowSelectProcessingDate(Manager) == DialogResult.OK)
            {
                // The flag is cleared only after a date is confirmed, so a cancelled dialog asks
                // again next time.
                ConfirmProcessingDateChange = false;
                MainForm.UpdateStatusBar(StatusPanel.Date, CaptureRun.CurrentProcessingDate.ToShortDateString());
            }
        }

        private void SubmitEndOfDay()
        {
            var group = Manager.Configs.BranchConfig.Institution.GetBranchGroupByName(CaptureRun.DefaultBranchGroupName);
            // A missing group or branch leaves branch null, and Guid.Empty is then sent as its id.
            var branch = group == null ? null : group.GetBranchByName(CaptureRun.DefaultBranchName);
            // The confirmation names the current processing date and is asked after the lookup.
            if (GenericMessageBox.Show(this, "Submit end of day for " + CaptureRun.CurrentProcessingDate.ToShortDateString() + "?", "End of Day", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            Manager.Adapter.SubmitEndOfDay(CaptureRun.DefaultBranchName, branch == null ? Guid.Empty : branch.BranchId, CaptureRun.CurrentProcessingDate);
            MainForm.UpdateStatusBar(StatusPanel.Message, "End of day submitted");
        }

        /// <summary>
        /// Only the two check marks change, not RunControl.ImageFormat. Grayscale checks Grayscale
        /// and clears Bitonal; any other format that is not Bitonal clears both.
        /// </summary>
        public void SetImageFormat(Gui.Controls.ImageFormat format)
        {
            Check("Grayscale", format == Gui.Controls.ImageFormat.Grayscale);
            Check("Bitonal", format == Gui.Controls.ImageFormat.Bitonal);
        }

        public void OnItemCaptured()
        {
            // The parameterless overload always marks the item as pending.
            OnItemCaptured(true);
        }

        /// <summary>
        /// A newly captured item holds submit back for the buffer interval; the grid and the
        /// summary move to the last item.
        /// </summary>
        public void OnItemCaptured(bool pending)
        {
            // A captured item counts as activity for the idle timer.
            _idle.Reset();
            if (pending)
                ViewController.SetItemPending();
            // The last item is selected, for example index 2 of three items; an empty or missing
            // run leaves the selection alone.
            if (Manager.Run != null && Manager.Run.Items.Count > 0)
                RunControl.SelectedItem = Manager.Run.Items[Manager.Run.Items.Count - 1];
            GroupSummaryControl.Run = Manager.Run;
            UpdateViewByRunStatus();
        }

        public void UpdateCaptureRun()
        {
            RunControl.Run = Manager.Run;
            GroupSummaryControl.Run = Manager.Run;
            // The form action depends only on whether a run is loaded.
            ViewController.UpdateItemByFormAction(Manager.Run != null ? FormAction.CaptureRunActive : FormAction.CaptureRunNotActive);
            UpdateViewByRunStatus();
        }

        public void UpdateViewByRunStatus()
        {
            ViewController.UpdateViewByRunStatus();
        }

        public void UpdateGUIForRejectRepairStatus(bool active)
        {
            ViewController.UpdateItemByFormAction(active ? FormAction.BeginRejectRepair : FormAction.EndRejectRepair);
        }

        /// <summary>The device state shows in the explorer bar in its colour.</summary>
        public void UpdateDeviceState()
        {
            CaptureDeviceState state = Manager.DeviceState;
            lblDeviceState.Text = "Scanner: " + state;
            // Colour and image both come from the device state resource for the current state.
            lblDeviceState.BackColor = _deviceStates.GetDeviceStateColor(state);
            lblDeviceState.Image = _deviceStates.GetDeviceStateImage(state);
        }

        /// <summary>
        /// Closing is refused while a run is loaded and the user keeps it; otherwise capture ends.
        /// </summary>
        public void OnClosing(CancelEventArgs e)
        {
            // The question is asked only when the loaded run has items, so a missing or empty run
            // closes without asking.
            if (Manager.Run != null && Manager.Run.Items.Count > 0 &&
                GenericMessageBox.Show(this, "A run is loaded. Close anyway?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                // Cancelling the close returns before anything is stopped, so capture and the idle
                // timer keep running.
                e.Cancel = true;
                return;
            }
            // The timer is stopped first, so no auto-submit warning can appear while closing.
            _idle.Stop();
            if (Manager.Capturing)
                Manager.EndCapture();
            // Listening is switched off after capture ends.
            Listener.Listen(false);
        }

        /// <summary>
        /// With auto-submit on, a loaded run left idle for the configured minutes within the
        /// configured hours gets the warning; when its countdown ends the run is submitted, and
        /// Cancel starts the idle time again.
        /// </summary>
        private void CheckAutoSubmit()
        {
            var settings = Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings;
            // Nothing happens when auto-submit is disabled, a warning is already open, or no run
            // with items is loaded.
            if (!settings.AutoSubmitEnabled || _autoSubmitWarning != null || Manager.Run == null || Manager.Run.Items.Count == 0)
                return;
            // The warning gets the countdown in seconds and the idle time in minutes from the
            // branch settings.
            _autoSubmitWarning = new AutoSubmitWarningForm(settings.AutoSubmitWarningSeconds, TimeSpan.FromMinutes(settings.AutoSubmitIdleMinutes));
            _autoSubmitWarning.TimedOut += (s, e) => SubmitRun();
            // Closing for any reason clears the field, so a later idle period can show a new
            // warning, and restarts the idle time.
            _autoSubmitWarning.FormClosed += (s, e) => { _autoSubmitWarning = null; _idle.Reset(); };
            // Shown modeless with this control as owner, so capture stays usable while the
            // countdown runs.
            _autoSubmitWarning.Show(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped before it is disposed.
                _idle.Stop();
                _idle.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each group spec is "Group:item,item". "TransactionDetails:" splits into a name and an
        /// empty list, which RemoveEmptyEntries turns into a group with no items. RunControl is
        /// added before the explorer bar, so the bar docks left first and the grid fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.explorerBar = new UltraExplorerBar();
            this.RunControl = new CaptureRunControl();
            this.GroupSummaryControl = new GroupSummaryControl();
            this.lblDeviceState = new Label();
            var rejectsContainer = new Panel();
            var rejectsLabel = new Label();
            var rejectsBox = new TextBox();
            this.SuspendLayout();
            foreach (var group in new[] { "Capture:Capture,Submit,Cancel", "Admin:AdminRescan,EndOfDay,ProcessingDate", "TransactionDetails:" })
            {
                var parts = group.Split(':');
                var g = new UltraExplorerBarGroup(parts[0]);
                foreach (string item in parts[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    g.Items.Add(new UltraExplorerBarItem(item) { Text = item });
                this.explorerBar.Groups.Add(g);
            }
            this.explorerBar.Groups["TransactionDetails"].Text = "Transaction Details";
            this.explorerBar.Dock = DockStyle.Left;
            this.explorerBar.Name = "explorerBar";
            this.explorerBar.Width = 220;
            this.lblDeviceState.Dock = DockStyle.Bottom;
            this.lblDeviceState.Name = "lblDeviceState";
            this.lblDeviceState.Height = 24;
            this.lblDeviceState.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblDeviceState.TextAlign = ContentAlignment.MiddleCenter;
            rejectsContainer.Name = "ultraExplorerBarContainerControl2";
            rejectsContainer.Dock = DockStyle.Bottom;
            rejectsContainer.Height = 26;
            rejectsLabel.Text = "Failed items";
            rejectsLabel.Dock = DockStyle.Fill;
            rejectsBox.Name = "rejectsBox";
            rejectsBox.ReadOnly = true;
            rejectsBox.Dock = DockStyle.Right;
            rejectsBox.Width = 60;
            rejectsContainer.Controls.Add(rejectsLabel);
            rejectsContainer.Controls.Add(rejectsBox);
            this.GroupSummaryControl.Dock = DockStyle.Fill;
            this.GroupSummaryControl.Name = "GroupSummaryControl";
            this.explorerBar.Controls.Add(this.GroupSummaryControl);
            this.explorerBar.Controls.Add(rejectsContainer);
            this.explorerBar.Controls.Add(this.lblDeviceState);
            this.GroupSummaryControl.BringToFront();
            this.RunControl.Dock = DockStyle.Fill;
            this.RunControl.Name = "RunControl";
            this.Controls.Add(this.RunControl);
            this.Controls.Add(this.explorerBar);
            this.Name = "BranchCaptureControl";
            this.Size = new Size(1016, 592);
            this.ResumeLayout(false);
        }
    }
}
