/*
 * Hosts the branch client's main window, a toolbar-driven shell. Its host panel holds one pane
 * each for capture, review, messages, extract, import and reports, and shows only one of them at a
 * time. The constructor builds the layout, applies colours from the branch GUI configuration, maps
 * status panels and creates every pane container. It then registers the toolbar tools with a
 * MenuController that runs actions, shows or hides related menus, and finally hides items not
 * available to the user. Tool clicks go to that controller first and fall through to the capture
 * control for keys it does not execute. The messages and capture panes hand the manager's
 * CacheCurrentRunId flag between them through a small ApplicationState object, and both check
 * client registration when activated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrinex.Direct.Branch.UI;
using Syrinex.Direct.Gui;
using System.Diagnostics;
using Syrinex.Direct.Branch.Extract;
using Syrinex.Direct.Utility;
using Syrinex.Direct.Client;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Gui.Controls;
using Syrinex.Direct.Gui.Forms;
using Syrinex.Gui.Forms;
using Syrinex.Direct.Branch.App.Properties;

namespace Syrinex.Direct.Branch
{
    public class BranchForm : Form, IEngineConnectionViewer
    {
        /// <summary>
        /// Branch manager passed to the constructor. It supplies the configuration, data adapter,
        /// current run and privilege checks used by the form and all of its panes.
        /// </summary>
        public BranchManager Manager;

        /// <summary>
        /// Returns the capture control created in the constructor. Panes built after that point,
        /// such as the messages pane, can read it; code that runs before it is created cannot.
        /// </summary>
        public BranchCaptureControl CaptureControl { get { return _captureControl; } }

        /// <summary>
        /// Last count given to SetMessageCount. The capture pane's mode-change handler reads it to
        /// decide whether the Messages button may be enabled.
        /// </summary>
        private int LastMessageCount { get; set; }

        public BranchForm(BranchManager mgr)
        {
            this.Manager = mgr;
            // InitializeComponent must run first. It creates StatusBar and ultraToolbarsManager1,
            // which ApplyGuiConfig and every step below use.
            this.InitializeComponent();            
            this.ApplyGuiConfig();

            // Maps each StatusPanel value to its status panel by key. These keys must match the
            // Key values set in InitializeComponent, and UpdateStatusBar and GetStatusPanel fail
            // on any value not added here.
            _statusPanels.Add(StatusPanel.User, StatusBar.Panels["UserName"]);
            _statusPanels.Add(StatusPanel.Institution, StatusBar.Panels["InstitutionName"]);
            _statusPanels.Add(StatusPanel.Branch, StatusBar.Panels["BranchName"]);
            _statusPanels.Add(StatusPanel.Date, StatusBar.Panels["Date"]);
            _statusPanels.Add(StatusPanel.Message, StatusBar.Panels["Message"]);
            _statusPanels.Add(StatusPanel.EngineStatus, StatusBar.Panels["EngineStatus"]);
            // Initial texts; UpdateStatusBar cuts the user, institution and branch names to 20
            // characters.
            UpdateStatusBar(StatusPanel.User, this.Manager.Adapter.Username);
            UpdateStatusBar(StatusPanel.Institution, this.Manager.Configs.BranchConfig.Institution.Name);
            UpdateStatusBar(StatusPanel.Branch, CaptureRun.DefaultBranchName);            
            UpdateStatusBar(StatusPanel.Date, CaptureRun.CurrentProcessingDate.ToShortDateString());

            //Create a container control (ie control proxies need C-Tor params)
            _captureControl = new BranchCaptureControl(this.Manager, this);
            // Creation order matters. The capture container wraps the control made just above, the
            // messages pane reads CaptureControl.SplashImage, and the reports pane reads
            // _captureContainer.Target.ReportsDirectory, so all three must come after the capture
            // control.
            _captureContainer = new EmbededCaptureControl(_captureControl, this);
            _reviewContainer = new EmbededCaptureRunCollectionReviewControl(this);
            _messagesContainer = new EmbededMessagesControl(this);
            _extractControl = new EmbededExtractControl(this);
            _importControl = new EmbededImportControl(this);
            _reportsControl = new EmbededReportsControl(this);


            // Runs only after all panes exist, because several registrations bind to methods of
            // their Target objects immediately.
            this.InitializeMenuController();

            // Icons the status bar shows when the engine is reachable and when it is not.
            CaptureStatusBar.Available = Resources.Server_16;
            CaptureStatusBar.Unavailable = Resources.ServerDisconnect_16;


            // Reads FormItemController, so it must follow InitializeMenuController. Starting at
            // zero leaves Messages disabled with its plain caption.
            this.SetMessageCount(0);
        }

        /// <summary>
        /// Display limits for the user, institution and branch panels. Longer text is shortened to
        /// exactly the limit, ellipsis included.
        /// </summary>
        public const int UserNameMaxLength = 20;
        public const int InstitutionMaxLength = 20;
        public const int BranchMaxLength = 20;

        /// <summary>
        /// Registry of toolbar items keyed by tool key. It is filled once in
        /// InitializeMenuController and then used by the ToolClick handler and by the capture
        /// pane's enable logic.
        /// </summary>
        private MenuController FormItemController;

        /// <summary>
        /// Stores the count and restyles the Messages button. The button is enabled only when the
        /// count is positive and capture mode is off. A positive count is added to the caption in
        /// bold, so 3 gives "&amp;Messages (3)"; zero restores the plain caption. ActivateMessages
        /// must already be registered with FormItemController.
        /// </summary>
        public void SetMessageCount(int count)
        {
            this.LastMessageCount = count;

            InfragisticsToolBaseMenuItem messageMenuItem = FormItemController.Items[MenuItem.ActivateMessages.ToString()] as InfragisticsToolBaseMenuItem;
            messageMenuItem.Enabled = LastMessageCount > 0 && !CaptureControl.ViewController.CaptureModeActive;

            if (LastMessageCount > 0)
            {
                messageMenuItem.Tool.SharedProps.Caption = string.Format("&Messages ({0})", count);
                messageMenuItem.Tool.SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            }
            else
            {
                messageMenuItem.Tool.SharedProps.Caption = "&Messages";
                messageMenuItem.Tool.SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            }

        }

        /// <summary>
        /// Registration order matters here. The action menus and toolbars are added before the
        /// Activate* tools, because those look them up by key to say which items they show or hide.
        /// Each Activate* tool runs its pane's Activate, shows its own action menu, and hides the
        /// extract and import toolbars it does not own along with the action menu items.
        /// </summary>
        private void InitializeMenuController()
        {

            if (FormItemController == null)
                FormItemController = new MenuController();


            // Exit only closes the form and leaves DialogResult unset, which is what separates it
            // from LogoutLogin.
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools["Exit"]))
                                      .Executes(Close)
                                      .IsVisible(true);


            // All action menus start hidden except Capture's, matching the Capture button that
            // OnLoad selects.
            FormItemController.Add(new InfragisticsToolActionMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ExtractAction.ToString()]))                                      
                                      .IsVisible(false);            
            FormItemController.Add(new InfragisticsToolActionMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ImportAction.ToString()]))                                      
                                      .IsVisible(false);
            FormItemController.Add(new InfragisticsToolActionMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.CaptureAction.ToString()]))                                      
                                      .IsVisible(true);
            FormItemController.Add(new InfragisticsToolActionMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.MessageAction.ToString()]))                                      
                                      .IsVisible(false);
            FormItemController.Add(new InfragisticsToolActionMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ReportsAction.ToString()]))                                      
                                      .IsVisible(false);
            FormItemController.Add(new InfragisticsToolActionMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ReviewAction.ToString()]))                                      
                                      .IsVisible(false);
            FormItemController.Add(new InfragisticsToolBarMenuItem(this.ultraToolbarsManager1.Toolbars[MenuItem.ExtractToolbar.ToString()]))                                      
                                      .IsVisible(false);
            FormItemController.Add(new InfragisticsToolBarMenuItem(this.ultraToolbarsManager1.Toolbars[MenuItem.ImportToolbar.ToString()]))
                                      .IsVisible(false);


            // Extract and import commands forward to their panes' Target methods. Method groups
            // such as OnClearRequested are bound to the Target at registration, so _extractControl
            // and _importControl must already exist.
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ExtractOpen.ToString()]))
                                      .Executes(() => this._extractControl.Target.OnOpenFileRequested(false));
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ExtractNew.ToString()]))
                                      .Executes(() => this._extractControl.Target.OnOpenFileRequested(true));
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ExtractClose.ToString()]))
                                      .Executes(_extractControl.Target.OnClearRequested);
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ExtractRefresh.ToString()]))
                                      .Executes(_extractControl.Target.OnLoadRunsRequested);
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ExtractExtract.ToString()]))
                                      .Executes(_extractControl.Target.OnProcessRequested);
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ImportOpen.ToString()]))
                                      .Executes(() => this._importControl.Target.OnOpenFileRequested(false));
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ImportClose.ToString()]))
                                      .Executes(_importControl.Target.OnClearRequested);
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ImportImport.ToString()]))
                                      .Executes(_importControl.Target.OnProcessRequested);
            // The Message action menu's tools answer the selected message.
            foreach (string key in new[] { "MessageScan", "MessageComplete", "MessageReject" })
                FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[key]))
                                      .Executes(() => _messagesContainer.Controller.OnToolClick(key));


            // VisibleToUsersWith names the privilege tied to this tool;
            // HideItemsNotAvailableToUser at the end of this method acts on these names.
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ActivateExtract.ToString()]))
                                      .Executes(_extractControl.Activate)
                                      .VisibleToUsersWith("CEUtility_ExportRuns")
                                      .MakesVisible(FormItemController.Items[MenuItem.ExtractToolbar.ToString()])
                                      .MakesVisible(FormItemController.Items[MenuItem.ExtractAction.ToString()])
                                      .Hides(FormItemController.Items[MenuItem.ImportToolbar.ToString()])
                                      .Hides(FormItemController.Items.Values.Where(i => i is InfragisticsToolActionMenuItem));
            
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ActivateImport.ToString()]))
                                      .Executes(_importControl.Activate)
                                      .VisibleToUsersWith("CEUtility_ImportRuns")
                                      .MakesVisible(FormItemController.Items[MenuItem.ImportToolbar.ToString()])
                                      .MakesVisible(FormItemController.Items[MenuItem.ImportAction.ToString()])
                                      .Hides(FormItemController.Items[MenuItem.ExtractToolbar.ToString()])
                                      .Hides(FormItemController.Items.Values.Where(i => i is InfragisticsToolActionMenuItem));

            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ActivateMessages.ToString()]))
                                      .Executes(_messagesContainer.Activate)
                                      .VisibleToUsersWith("Administrative_Messages")
                                      .MakesVisible(FormItemController.Items[MenuItem.MessageAction.ToString()])
                                      .Hides(FormItemController.Items[MenuItem.ExtractToolbar.ToString()])
                                      .Hides(FormItemController.Items[MenuItem.ImportToolbar.ToString()])
                                      .Hides(FormItemController.Items.Values.Where(i => i is InfragisticsToolActionMenuItem));
           
            // Capture lists six privileges, more than any other tool.
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ActivateCapture.ToString()]))
                                      .Executes(_captureContainer.Activate)
                                      .VisibleToUsersWith("Capture Run_CaptureRun")
                                      .VisibleToUsersWith("Capture Run_CaptureRunAfterEOD")
                                      .VisibleToUsersWith("Administrative_ChangeProcessingDate")
                                      .VisibleToUsersWith("Administrative_GenerateAdditionalEOD")
                                      .VisibleToUsersWith("Administrative_GenerateEOD")
                                      .VisibleToUsersWith("Administrative_RescanItems")
                                      .MakesVisible(FormItemController.Items[MenuItem.CaptureAction.ToString()])
                                      .Hides(FormItemController.Items[MenuItem.ExtractToolbar.ToString()])
                                      .Hides(FormItemController.Items[MenuItem.ImportToolbar.ToString()])
                                      .Hides(FormItemController.Items.Values.Where(i => i is InfragisticsToolActionMenuItem));
            
            // Reports, and Review below, are also shown or hidden by the branch client settings
            // flags ShowAdminReports and ShowAdminReviewRuns.
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ActivateReports.ToString()]))
                                      .Executes(_reportsControl.Activate)
                                      .VisibleToUsersWith("Administrative_GenerateReports")
                                      .MakesVisible(FormItemController.Items[MenuItem.ReportsAction.ToString()])
                                      .Hides(FormItemController.Items[MenuItem.ExtractToolbar.ToString()])
                                      .Hides(FormItemController.Items[MenuItem.ImportToolbar.ToString()])
                                      .Hides(FormItemController.Items.Values.Where(i => i is InfragisticsToolActionMenuItem))
                                      .IsVisible(Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowAdminReports);
            
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.ActivateReview.ToString()]))
                                      .Executes(_reviewContainer.Activate)
                                      .VisibleToUsersWith("Administrative_ReviewRuns")
                                      .MakesVisible(FormItemController.Items[MenuItem.ReviewAction.ToString()])
                                      .Hides(FormItemController.Items[MenuItem.ExtractToolbar.ToString()])
                                      .Hides(FormItemController.Items[MenuItem.ImportToolbar.ToString()])
                                      .Hides(FormItemController.Items.Values.Where(i => i is InfragisticsToolActionMenuItem))
                                      .IsVisible(Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.ShowAdminReviewRuns);
            
            // Select Branch and Logout/Login both use the Administrative_ChangeBranch privilege.
            // PerformSelectBranch checks that privilege again before opening its dialog.
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.SelectBranch.ToString()]))
                                      .Executes(PerformSelectBranch)
                                      .VisibleToUsersWith("Administrative_ChangeBranch");            
            FormItemController.Add(new InfragisticsToolBaseMenuItem(this.ultraToolbarsManager1.Tools[MenuItem.LogoutLogin.ToString()]))
                                      .Executes(PerformLogoutLogin)
                                      .VisibleToUsersWith("Administrative_ChangeBranch");

            // Runs last so that every privilege named above is already in place.
            FormItemController.HideItemsNotAvailableToUser(Manager);

        }

        /// <summary>
        /// Pane last passed to ActivateControlPane; it stays null until a pane is activated.
        /// </summary>
        public Control ActiveControlPane { get; set; }

        /// <summary>
        /// Routes an update to UpdateStatusPanelText with that panel's length limit. Date, Message
        /// and EngineStatus pass 0, which means no truncation, and a value outside the six cases is
        /// ignored.
        /// </summary>
        public void UpdateStatusBar(StatusPanel panel, string text)
        {
            switch(panel)
            {
                case StatusPanel.User:
                    UpdateStatusPanelText(_statusPanels[StatusPanel.User], text, BranchForm.UserNameMaxLength);
                    break;
                case StatusPanel.Institution:
                    UpdateStatusPanelText(_statusPanels[StatusPanel.Institution], text, BranchForm.InstitutionMaxLength);
                    break;
                case StatusPanel.Branch:
                    UpdateStatusPanelText(_statusPanels[StatusPanel.Branch], text, BranchForm.BranchMaxLength);
                    break;
                case StatusPanel.Date:
                    UpdateStatusPanelText(_statusPanels[StatusPanel.Date], text, 0);
                    break;
                case StatusPanel.Message:
                    UpdateStatusPanelText(_statusPanels[StatusPanel.Message], text, 0);
                    break;
                case StatusPanel.EngineStatus:
                    UpdateStatusPanelText(_statusPanels[StatusPanel.EngineStatus], text, 0);
                    break;
            }
        }

        /// <summary>
        /// A limit of 0 turns truncation off. Otherwise text longer than the limit keeps its first
        /// limit-3 characters plus "...". For example, a 25-character name with limit 20 shows 17
        /// characters and the ellipsis, 20 in all. text must not be null, since its Length is read.
        /// </summary>
        public void UpdateStatusPanelText(Infragistics.Win.UltraWinStatusBar.UltraStatusPanel panel, string text, int maximumDisplay)
        {
            if (text.Length > maximumDisplay && maximumDisplay != 0)
            {
                panel.Text = text.Substring(0, maximumDisplay - 3) + "...";
            }
            else
            {
                panel.Text = text;
            }
            // The tooltip always carries the full text, so a shortened name can still be read.
            panel.ToolTipText = text;
        }

        /// <summary>
        /// Returns the status panel mapped in the constructor; a value that was not mapped makes
        /// the dictionary throw.
        /// </summary>
        public Infragistics.Win.UltraWinStatusBar.UltraStatusPanel GetStatusPanel(StatusPanel panel)
        {            
            return _statusPanels[panel];
        }

        /// <summary>
        /// Hands the closing arguments to the capture control so it can inspect them.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {            
            CaptureControl.OnClosing(e);            
        }

        /// <summary>
        /// The signature matches a System.Threading timer callback. It asks the manager whether the
        /// engine connection is available, passes that result to SetEngineStatus, and traces entry
        /// and exit under the Debug category.
        /// </summary>
        private void EngineTimerCallback(object state)
        {
            Trace.WriteLine("Enter BranchForm.EngineTimerCallback(...)", "Debug");

            bool notifiedConnectionUnavailable = Manager.IsConnectionAvailable();
            SetEngineStatus(notifiedConnectionUnavailable);

            Trace.WriteLine("Exit BranchForm.EngineTimerCallback(...)", "Debug");
        }


        /// <summary>
        /// Sets the engine icon, then refreshes the message count from the adapter. If that call
        /// throws, the message is logged as a warning and the previous count and button state stay
        /// as they were.
        /// </summary>
        public void SetEngineStatus(bool connectionAvailable)
        {
            if (connectionAvailable)
            {
                StatusBar.SetStatusAvailable();
            }
            else
            {
                StatusBar.SetStatusUnavailable();
            }
            try
            {
                SetMessageCount(Manager.Adapter.GetClientMessageCount());
            }
            catch (Exception exception)
            {
                Auditor.LogEvent(exception.Message, EventLogEntryType.Warning);
            }
        }

        /// <summary>
        /// Pass-throughs that change only the engine icon, without the message-count refresh that
        /// SetEngineStatus also does.
        /// </summary>
        public void SetStatusUnavailable()
        {
            StatusBar.SetStatusUnavailable();
        }
        public void SetStatusAvailable()
        {
            StatusBar.SetStatusAvailable();
        }

        /// <summary>
        /// Each click goes to FormItemController first, and keys it does not execute go to the
        /// capture control. Before the controller exists, neither dispatch happens.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            if (FormItemController != null)
            {
                if (!FormItemController.Execute(e.Tool.Key))
                {
                    this._captureContainer.Target.OnToolClick(sender, e);
                }
            }

            // Support is handled here in addition to the dispatch above. The configured URL uses [
            // and ] as placeholders, so "help[user]" becomes "help?user=" followed by the
            // gatekeeper's username, which Help.ShowHelp then opens.
            if (e.Tool.Key == "Support")
            {
                string url = Manager.Configs.BranchConfig.SupportLinkURL.Replace("[", "?");
                url = url.Replace("]", "=" + Manager.GateKeeper.Username);
                Help.ShowHelp(this, url);
            }

        }


        /// <summary>
        /// Applies the branch GUI colours to the status bar and toolbars, using the highlight
        /// colour first and the toolbar colour second in the gradient, and sets the second colour
        /// for WorkerOpForm. The Support tool is disabled when no support URL is set, and a
        /// non-empty link text replaces its caption with [ turned into ?.
        /// </summary>
        private void ApplyGuiConfig()
        {
            GuiConfiguration guiConfig = Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig;
            StatusBar.Appearance.BackColor = guiConfig.ToolbarHighlightColor.Color;
            StatusBar.Appearance.BackColor2 = guiConfig.ToolbarColor.Color;
            StatusBar.Appearance.ForeColor = guiConfig.ToolbarTextColor.Color;
            ultraToolbarsManager1.Appearance.BackColor = guiConfig.ToolbarHighlightColor.Color;
            ultraToolbarsManager1.Appearance.BackColor2 = guiConfig.ToolbarColor.Color;
            ultraToolbarsManager1.Appearance.ForeColor = guiConfig.ToolbarTextColor.Color;
            WorkerOpForm.Color2 = guiConfig.ActiveCaptionColor.Color;

            ultraToolbarsManager1.Tools["Support"].SharedProps.Enabled = !Manager.Configs.BranchConfig.SupportLinkURL.Equals(string.Empty);
            if (!Manager.Configs.BranchConfig.SupportLinkText.Equals(string.Empty))
            {
                ultraToolbarsManager1.Tools["Support"].SharedProps.Caption = Manager.Configs.BranchConfig.SupportLinkText.Replace("[", "?");
            }
        }

        /// <summary>
        /// Asks for confirmation. On Yes the form closes with DialogResult.Retry, which lets the
        /// code that showed this form tell a logout apart from Exit.
        /// </summary>
        private void PerformLogoutLogin()
        {
            DialogResult result = GenericMessageBox.Show(this, Resources.LogoutYesNo, "Logout", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.Retry;
                Close();
            }
        }

        /// <summary>
        /// Lets a privileged user pick a branch group and a branch by name from the local
        /// institution configuration. On success, the static CaptureRun defaults and the status bar
        /// are updated. A name missing from the configuration shows a message and changes nothing,
        /// and cancelling the dialog does nothing.
        /// </summary>
        private void PerformSelectBranch()
        {
            if (!Manager.CheckUserPrivilege("Administrative_ChangeBranch"))
            {
                return;
            }

            using (BranchSelectionForm form = new Syrinex.Direct.Gui.Forms.BranchSelectionForm())
            {
                form.SetData(Manager.Configs.BranchConfig.Institution, false);
                form.SetSelectionByName(CaptureRun.DefaultBranchGroupName, CaptureRun.DefaultBranchName);
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog(this) != DialogResult.Cancel)
                {
                    var branchGroup = Manager.Configs.BranchConfig.Institution.GetBranchGroupByName(form.SelectedBranchGroup);

                    if (branchGroup != null)
                    {
                        var branch = branchGroup.GetBranchByName(form.SelectedBranch);

                        if (branch != null)
                        {
                            CaptureRun.DefaultBranchGroupName = branchGroup.Name;
                            CaptureRun.DefaultBranchName = branch.Name;

                            UpdateStatusBar(StatusPanel.Institution, Manager.Configs.BranchConfig.Institution.Name);
                            UpdateStatusBar(StatusPanel.Branch, CaptureRun.DefaultBranchName);

                            // Set on every successful selection, whether or not the processing
                            // date below actually changes; the date is reset to today only when it
                            // differs.
                            CaptureControl.ConfirmProcessingDateChange = true;
                            if (CaptureRun.CurrentProcessingDate != DateTime.Today)
                            {
                                CaptureRun.CurrentProcessingDate = DateTime.Today;
                                UpdateStatusBar(StatusPanel.Date, CaptureRun.CurrentProcessingDate.ToShortDateString());
                            }
                        }
                        else
                            GenericMessageBox.Show(this, "Cannot find selected Branch in local configuration", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);
                    }
                    else
                        GenericMessageBox.Show(this, "Cannot find selected BranchGroup in local configuration", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None);

                }
            }

        }



        /// <summary>
        /// After the base load, marks the Capture button as the selected one in the
        /// ControlActivation option set. That set has AllowAllUp false, so one pane button always
        /// stays selected.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var captureItem = (Infragistics.Win.UltraWinToolbars.StateButtonTool)this.ultraToolbarsManager1.Tools[MenuItem.ActivateCapture.ToString()];

            this.ultraToolbarsManager1.OptionSets["ControlActivation"].SelectedTool = captureItem;
        }

        /// <summary>
        /// Records the pane, shows it and hides every other control in hostPanel. Passing a control
        /// that is not hosted there hides them all.
        /// </summary>
        internal void ActivateControlPane(Control ctl)
        {
            this.ActiveControlPane = ctl;

            foreach (Control control in this.hostPanel.Controls)
            {
                control.Visible = control == ctl;
            }
        }

        #region Embeded Controls

        /// <summary>
        /// Wraps a pane control. The constructor docks it to fill and adds it to hostPanel, which
        /// makes every pane one of the children ActivateControlPane switches between. Activate
        /// brings this pane forward, and subclasses extend it.
        /// </summary>
        class EmbededControl<TControl>
            where TControl : Control
        {
            public TControl Target;
            public BranchForm ParentForm;

            public EmbededControl(BranchForm form, TControl control)
            {
                ParentForm = form;
                Target = control;
                Target.Dock = DockStyle.Fill;
                form.hostPanel.Controls.Add(Target);
            }

            public virtual void Activate()
            {
                ParentForm.ActivateControlPane(Target);
            }            
        }

        /// <summary>
        /// Reports pane. Its controller needs the capture control's reports directory, so this
        /// container is built after the capture container.
        /// </summary>
        class EmbededReportsControl : EmbededControl<ReportsControl>
        {
            public ReportController Controller;
            public EmbededReportsControl(BranchForm form)
                : base(form, new ReportsControl())
            {
                Controller = new ReportController(form.Manager, Target, form._captureContainer.Target.ReportsDirectory);
            }
            /// <summary>
            /// Shows the pane first, then lets the controller activate.
            /// </summary>
            public override void Activate()
            {
                ParentForm.ActivateControlPane(Target);
                Controller.Activate();
            }
        }

        /// <summary>
        /// Messages pane. It takes the branch GUI colours, a rescan controller and the capture
        /// control's splash image, which is why it is built after the capture control.
        /// </summary>
        class EmbededMessagesControl : EmbededControl<ImageRescanRequestControl>
        {
            public RescanMessageController Controller;

            public EmbededMessagesControl(BranchForm form)
                : base(form, new ImageRescanRequestControl())
            {
                Target.GuiConfig = form.Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig;
                Controller = new RescanMessageController(Target, form.Manager);
                RescanMessageController.SplashImage = form.CaptureControl.SplashImage;
            }
            /// <summary>
            /// Saves the manager's CacheCurrentRunId into form state before messages are shown.
            /// EmbededCaptureControl.Activate restores it, so the flag survives a visit to this
            /// pane.
            /// </summary>
            public override void Activate()
            {
                this.ParentForm.State.CacheCurrentRunId = this.ParentForm.Manager.CacheCurrentRunId;

                base.Activate();

                // If the client is not registered for the manager's config directory, the pane is
                // disabled and the registration form runs. The pane is enabled again only if a
                // registration exists afterwards.
                ParentForm.InvokeIfRequired(() =>
                {
                    if (!RegistrationManager.IsRegistered(this.ParentForm.Manager.ConfigDirectory))
                    {
                        this.Target.Enabled = false;

                        RegistrationManager.ClientRegistration = RegistrationForm.RegisterClient(this.ParentForm, this.ParentForm.Manager);
                    }

                    if (RegistrationManager.ClientRegistration != null)
                    {
                        this.Target.Enabled = true;
                    }
                });

                // The controller is activated only for an enabled pane; UpdateDisplay runs in
                // either case.
                if (this.Target.Enabled)
                {
                    Controller.Activate(ParentForm.Manager, ParentForm.CaptureControl, Target);
                }

                Target.UpdateDisplay();
            }
        }

        /// <summary>
        /// Capture pane container. It wraps the existing capture control instead of creating a new
        /// one.
        /// </summary>
        class EmbededCaptureControl : EmbededControl<BranchCaptureControl>
        {
            public EmbededCaptureControl(BranchCaptureControl control, BranchForm form)
                : base(form, control)
            {
                // Repeats the assignment the base constructor already made.
                this.ParentForm = form;

                // Mode changes decide which pane buttons are enabled. Visibility changes switch
                // the listener on while the pane is shown and off when it is hidden.
                this.Target.ViewController.CaptureModeActiveChanged += ViewController_CaptureModeActiveChanged;
                this.Target.VisibleChanged += new EventHandler(Target_VisibleChanged);
            }

            void Target_VisibleChanged(object sender, EventArgs e)
            {
                this.Target.Listener.Listen(this.Target.Visible);
            }
            /// <summary>
            /// If the manager holds the same run, matched by Id, that the messages controller has
            /// open, that run is cleared from the manager and from the run control, so the capture
            /// pane starts without it. The CacheCurrentRunId flag saved by the messages pane is
            /// then restored.
            /// </summary>
            public override void Activate()
            {
                if (ParentForm.Manager.Run != null && ParentForm._messagesContainer.Controller.Run != null && ParentForm.Manager.Run.Id == ParentForm._messagesContainer.Controller.Run.Id)
                {
                    ParentForm.Manager.Clear();
                    this.Target.RunControl.Run = null;
                }

                ParentForm.Manager.CacheCurrentRunId = ParentForm.State.CacheCurrentRunId;

                // Expands the Transaction menu group before the pane is shown.
                this.Target.ViewController.Expand(MenuGroup.Transaction, false);
                ParentForm.ActivateControlPane(Target);
                // BeginInvoke queues the registration check on the UI thread until the current
                // message is done, so the pane is already shown when the registration form may
                // appear. The pane stays disabled until a registration exists.
                ParentForm.BeginInvoke(new Action(() =>
                    {

                        if (!RegistrationManager.IsRegistered(this.ParentForm.Manager.ConfigDirectory))
                        {
                            this.Target.Enabled = false;
                            RegistrationManager.ClientRegistration = RegistrationForm.RegisterClient(this.ParentForm, this.ParentForm.Manager);

                        }

                        if (RegistrationManager.ClientRegistration != null)
                        {
                            this.Target.Enabled = true;
                        }
                    }));
            }
            /// <summary>
            /// Pane switching is allowed only with no open run and capture mode off, and Messages
            /// also needs a positive last count. For example, with no run, capture off and a count
            /// of 0, Extract, Import, Reports and Review are enabled while Messages stays disabled.
            /// </summary>
            private void ViewController_CaptureModeActiveChanged(object sender, EventArgs e)
            {
                bool active = ParentForm.Manager.Run == null && !this.Target.ViewController.CaptureModeActive;

                var manageExtractItem = ParentForm.FormItemController.Items[MenuItem.ActivateExtract.ToString()];
                var manageImportItem = ParentForm.FormItemController.Items[MenuItem.ActivateImport.ToString()];
                var manageMessageItem = ParentForm.FormItemController.Items[MenuItem.ActivateMessages.ToString()];


                ParentForm.FormItemController.Items[MenuItem.ActivateReview.ToString()].Enabled = ParentForm.FormItemController.Items[MenuItem.ActivateReports.ToString()].Enabled = manageImportItem.Enabled = manageExtractItem.Enabled = active;
                manageMessageItem.Enabled = active ? ParentForm.LastMessageCount > 0 : false;

            }
        }

        /// <summary>
        /// Import pane. Its controller gets a repository over the manager's adapter and a
        /// UIDispatcher bound to this form.
        /// </summary>
        class EmbededImportControl : EmbededControl<ImportControl>
        {
            public ImportController Controller;

            public EmbededImportControl(BranchForm form)
                :
                base(form, new ImportControl())
            {                
                Target.GuiConfig = form.Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig;

                Controller = new ImportController(new CEImportRepository(form.Manager.Adapter),
                                                  Target,
                                                  new UIDispatcher(form));
            }
        }
        /// <summary>
        /// Extract pane, built like the import pane with an extraction repository over the same
        /// adapter.
        /// </summary>
        class EmbededExtractControl : EmbededControl<ExtractControl>
        {
            public ExtractionController Controller;

            public EmbededExtractControl(BranchForm form)
                :
                base(form, new ExtractControl())
            {
                Target.GuiConfig = form.Manager.Configs.BranchConfig.BranchProfile.BranchClientSettings.GuiConfig;

                Controller = new ExtractionController(new ExtractionRepository(form.Manager.Adapter),
                                                      Target,
                                                      new UIDispatcher(form));
            }
        }

        /// <summary>
        /// Review pane; it starts with no runs loaded.
        /// </summary>
        class EmbededCaptureRunCollectionReviewControl : EmbededControl<CaptureRunCollectionReviewControl>
        {
            public ReviewRunsController Controller;
            public EmbededCaptureRunCollectionReviewControl(BranchForm form)
                : base(form, new CaptureRunCollectionReviewControl())
            {
                Controller = new ReviewRunsController(form.Manager, Target);

                Target.Runs = null;
            }
        }

        #endregion


        /// <summary>
        /// Form-wide state shared by the messages and capture panes; CacheCurrentRunId starts as
        /// true.
        /// </summary>
        class ApplicationState
        {
            public bool CacheCurrentRunId = true;
        }
        private ApplicationState State = new BranchForm.ApplicationState();

        /// <summary>
        /// Filled in the constructor with the six panels that UpdateStatusBar and GetStatusPanel
        /// address.
        /// </summary>
        private Dictionary<StatusPanel, Infragistics.Win.UltraWinStatusBar.UltraStatusPanel> _statusPanels = new Dictionary<StatusPanel,Infragistics.Win.UltraWinStatusBar.UltraStatusPanel>();

        /// <summary>
        /// Pane containers, all created in the constructor in the order it requires.
        /// </summary>
        private EmbededMessagesControl _messagesContainer;
        private EmbededReportsControl _reportsControl;
        private EmbededExtractControl _extractControl;
        private EmbededImportControl _importControl;
        private EmbededCaptureControl _captureContainer;
        private BranchCaptureControl _captureControl;
        private EmbededCaptureRunCollectionReviewControl _reviewContainer;

        /// <summary>
        /// Holds the components that Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public Syrinex.Direct.Gui.CaptureStatusBar StatusBar;
        /// <summary>
        /// Parent of every embedded pane, filling the space between the toolbars and the status
        /// bar.
        /// </summary>
        private System.Windows.Forms.Panel hostPanel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BranchForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BranchForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BranchForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BranchForm_Toolbars_Dock_Area_Bottom;
        /// <summary>
        /// Owns all toolbars, option sets and tools; it is internal so code in this assembly can
        /// reach the tools by key.
        /// </summary>
        internal Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;

        /// <summary>
        /// Disposes the component container only when called with disposing true, then lets the
        /// base form dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbars manager with four toolbars (MainMenu, ControlPicker, ExtractToolbar,
        /// ImportToolbar) and three option sets, none of which allows all buttons up. It creates
        /// the keyed tools that InitializeMenuController and the ToolClick handler look up, and the
        /// status panels whose keys the constructor maps. It also wires the ToolClick handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractNew");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractOpen");
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("ItemsView");
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet2 = new Infragistics.Win.UltraWinToolbars.OptionSet("TransactionView");
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet3 = new Infragistics.Win.UltraWinToolbars.OptionSet("ControlActivation");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CaptureAction");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ExtractAction");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ImportAction");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("MessageAction");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ReviewAction");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ReportsAction");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ControlPicker");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ActivateCapture", "ControlActivation");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ActivateReports", "ControlActivation");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ActivateReview", "ControlActivation");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ActivateMessages", "ControlActivation");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ActivateExtract", "ControlActivation");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ActivateImport", "ControlActivation");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ExtractToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractNew");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractOpen");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractClose");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ImportToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportOpen");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportClose");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BranchForm));
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool11 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Support");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Extract");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool12 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CaptureMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Capture");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RejectRepair");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Submit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cancel");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Capture");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Submit");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cancel");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Grayscale", "");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Bitonal", "");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Support");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CaptureRunXML");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool13 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Admin");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AdminRescan");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EndOfDay");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ProcessingDate");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LogoutLogin");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AdminRescan");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EndOfDay");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReviewRuns");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reports");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ProcessingDate");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectBranch");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LogoutLogin");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RejectRepair");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool14 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Transaction");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TransactionDetails");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowAll", "TransactionView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowUnbalanced", "TransactionView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreviousTransaction");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NextTransaction");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool15 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Image");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomIn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomOut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateClockwise");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateCounterClockwise");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TurnImage");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveImage");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Grayscale", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool16 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Items");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Override");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VirtualItem");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Insert", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool13 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ReplaceImage", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DupReview");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool14 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AllItems", "ItemsView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool15 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditedItemsOnly", "ItemsView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool16 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FailedItemsOnly", "ItemsView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TransactionDetails");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NextTransaction");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PreviousTransaction");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomIn");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomOut");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateClockwise");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateCounterClockwise");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TurnImage");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveImage");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Override");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VirtualItem");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool17 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowAll", "TransactionView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool18 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AllItems", "ItemsView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool19 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditedItemsOnly", "ItemsView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool20 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FailedItemsOnly", "ItemsView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DupReview");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool21 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowUnbalanced", "TransactionView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReInitializeScanner");
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool22 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Insert", "");
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool23 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ReplaceImage", "");
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool17 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LogoutLogin");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChangePassword");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Register");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReInitializeScanner");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectBranch");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Register");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Extract");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Change Password");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool77 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChangePassword");
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool78 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Messages");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool24 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ActivateCapture", "ControlActivation");
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool25 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ActivateExtract", "ControlActivation");
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool26 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ActivateReports", "ControlActivation");
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool27 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ActivateReview", "ControlActivation");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool28 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ActivateImport", "ControlActivation");
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool29 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ActivateMessages", "ControlActivation");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool18 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ExtractAction");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool79 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractNew");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool80 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractOpen");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool82 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractExtract");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool83 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractOpen");
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool84 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractNew");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool85 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractExtract");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool86 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractRefresh");
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool19 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ImportAction");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool87 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportOpen");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool88 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportImport");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool89 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportOpen");
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool90 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportImport");
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool20 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("MessageAction");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool91 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MessageComplete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool92 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MessageReject");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool93 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MessageScan");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool94 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MessageScan");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool95 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MessageComplete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool96 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MessageReject");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool21 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ReviewAction");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool97 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReviewSearch");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool98 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReviewSearch");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool22 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CaptureAction");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool23 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Admin");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool24 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CaptureMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool25 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Image");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool26 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Items");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool27 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Transaction");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool28 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ReportsAction");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool99 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GenerateReports");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool100 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GenerateReports");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool101 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportClose");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool102 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExtractClose");
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel4 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel5 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel6 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel7 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel8 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel9 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel10 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel11 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel12 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel13 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel14 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel15 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            this.hostPanel = new System.Windows.Forms.Panel();
            this._BranchForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._BranchForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BranchForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BranchForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.StatusBar = new Syrinex.Direct.Gui.CaptureStatusBar();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // hostPanel
            // 
            this.hostPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hostPanel.Location = new System.Drawing.Point(0, 121);
            this.hostPanel.Name = "hostPanel";
            this.hostPanel.Size = new System.Drawing.Size(1016, 592);
            this.hostPanel.TabIndex = 3;
            // 
            // _BranchForm_Toolbars_Dock_Area_Left
            // 
            this._BranchForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BranchForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._BranchForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BranchForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BranchForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 121);
            this._BranchForm_Toolbars_Dock_Area_Left.Name = "_BranchForm_Toolbars_Dock_Area_Left";
            this._BranchForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 592);
            this._BranchForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManager1.LockToolbars = true;
            this.ultraToolbarsManager1.MiniToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2});
            optionSet1.AllowAllUp = false;
            optionSet2.AllowAllUp = false;
            optionSet3.AllowAllUp = false;
            this.ultraToolbarsManager1.OptionSets.Add(optionSet1);
            this.ultraToolbarsManager1.OptionSets.Add(optionSet2);
            this.ultraToolbarsManager1.OptionSets.Add(optionSet3);
            this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.FloatingLocation = new System.Drawing.Point(-793, 502);
            ultraToolbar1.FloatingSize = new System.Drawing.Size(407, 21);
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4,
            popupMenuTool5,
            popupMenuTool6,
            popupMenuTool7,
            popupMenuTool8,
            popupMenuTool9});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            ultraToolbar1.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            ultraToolbar1.Text = "MainMenu";
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 1;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool1,
            stateButtonTool2,
            stateButtonTool3,
            stateButtonTool4,
            stateButtonTool5,
            stateButtonTool6});
            ultraToolbar2.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar2.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            ultraToolbar2.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            ultraToolbar2.Settings.UseLargeImages = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar2.Text = "ControlPicker";
            ultraToolbar3.DockedColumn = 1;
            ultraToolbar3.DockedRow = 2;
            ultraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6});
            ultraToolbar3.ShowInToolbarList = false;
            ultraToolbar3.Text = "ExtractToolbar";
            ultraToolbar4.DockedColumn = 0;
            ultraToolbar4.DockedRow = 2;
            ultraToolbar4.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool7,
            buttonTool8});
            ultraToolbar4.ShowInToolbarList = false;
            ultraToolbar4.Text = "ImportToolbar";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2,
            ultraToolbar3,
            ultraToolbar4});
            appearance1.Image = ((object)(resources.GetObject("appearance21.Image")));
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            buttonTool9.SharedPropsInternal.Caption = "&Exit";
            buttonTool9.SharedPropsInternal.Category = "File";
            popupMenuTool10.SharedPropsInternal.Caption = "&File";
            popupMenuTool10.SharedPropsInternal.Category = "MainMenu";
            popupMenuTool10.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool10});
            popupMenuTool11.SharedPropsInternal.Caption = "&Help";
            popupMenuTool11.SharedPropsInternal.Category = "MainMenu";
            popupMenuTool11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool11,
            buttonTool12,
            buttonTool13});
            popupMenuTool12.SharedPropsInternal.Caption = "&Capture";
            popupMenuTool12.SharedPropsInternal.Category = "MainMenu";
            buttonTool17.InstanceProps.IsFirstInGroup = true;
            popupMenuTool12.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool14,
            buttonTool15,
            buttonTool16,
            buttonTool17});
            appearance2.Image = ((object)(resources.GetObject("appearance24.Image")));
            buttonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonTool18.SharedPropsInternal.Caption = "&Capture";
            buttonTool18.SharedPropsInternal.Category = "Capture";
            appearance3.Image = ((object)(resources.GetObject("appearance26.Image")));
            buttonTool19.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool19.SharedPropsInternal.Caption = "&Submit Run to Engine...";
            buttonTool19.SharedPropsInternal.Category = "Capture";
            appearance4.Image = ((object)(resources.GetObject("appearance27.Image")));
            buttonTool20.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool20.SharedPropsInternal.Caption = "C&ancel Run";
            buttonTool20.SharedPropsInternal.Category = "Capture";
            stateButtonTool7.Checked = true;
            appearance5.Image = ((object)(resources.GetObject("appearance28.Image")));
            stateButtonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            stateButtonTool7.SharedPropsInternal.Caption = "&Grayscale/Black and White";
            stateButtonTool7.SharedPropsInternal.Category = "View";
            stateButtonTool7.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
            stateButtonTool7.SharedPropsInternal.ToolTipText = "Black & White";
            appearance6.Image = ((object)(resources.GetObject("appearance29.Image")));
            stateButtonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            stateButtonTool8.SharedPropsInternal.Caption = "Bitonal";
            stateButtonTool8.SharedPropsInternal.Category = "View";
            appearance7.Image = Resources.support;
            buttonTool21.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool21.SharedPropsInternal.Caption = "Support";
            buttonTool21.SharedPropsInternal.Category = "Help";
            appearance8.Image = ((object)(resources.GetObject("appearance22.Image")));
            buttonTool22.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            buttonTool22.SharedPropsInternal.Caption = "&About...";
            buttonTool22.SharedPropsInternal.Category = "Help";
            appearance9.Image = ((object)(resources.GetObject("appearance30.Image")));
            buttonTool23.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            buttonTool23.SharedPropsInternal.Caption = "CaptureRun XML";
            buttonTool23.SharedPropsInternal.Category = "View";
            popupMenuTool13.SharedPropsInternal.Caption = "&Admin";
            popupMenuTool13.SharedPropsInternal.Category = "MainMenu";
            popupMenuTool13.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool24,
            buttonTool25,
            buttonTool26,
            buttonTool27});
            appearance10.Image = ((object)(resources.GetObject("appearance31.Image")));
            buttonTool28.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            buttonTool28.SharedPropsInternal.Caption = "&Rescan Item(s)";
            buttonTool28.SharedPropsInternal.Category = "Admin";
            appearance11.Image = ((object)(resources.GetObject("appearance34.Image")));
            buttonTool29.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            buttonTool29.SharedPropsInternal.Caption = "&End of Day";
            buttonTool29.SharedPropsInternal.Category = "Admin";
            appearance12.Image = ((object)(resources.GetObject("appearance32.Image")));
            buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            buttonTool30.SharedPropsInternal.Caption = "Re&view Runs";
            buttonTool30.SharedPropsInternal.Category = "Admin";
            appearance13.Image = ((object)(resources.GetObject("appearance33.Image")));
            buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            buttonTool31.SharedPropsInternal.Caption = "Rep&orts";
            buttonTool31.SharedPropsInternal.Category = "Admin";
            appearance14.Image = ((object)(resources.GetObject("appearance36.Image")));
            buttonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool32.SharedPropsInternal.Caption = "&Processing Date";
            buttonTool32.SharedPropsInternal.Category = "Admin";
            appearance15.Image = ((object)(resources.GetObject("appearance37.Image")));
            buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool33.SharedPropsInternal.Caption = "&Select Branch";
            buttonTool33.SharedPropsInternal.Category = "Admin";
            appearance16.Image = ((object)(resources.GetObject("appearance38.Image")));
            buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            buttonTool34.SharedPropsInternal.Caption = "&Logout / Login";
            buttonTool34.SharedPropsInternal.Category = "Admin";
            appearance17.Image = ((object)(resources.GetObject("appearance25.Image")));
            buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool35.SharedPropsInternal.Caption = "&Reject Repair";
            buttonTool35.SharedPropsInternal.Category = "Capture";
            popupMenuTool14.SharedPropsInternal.Caption = "T&ransaction";
            popupMenuTool14.SharedPropsInternal.Category = "MainMenu";
            stateButtonTool9.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool10.Checked = true;
            stateButtonTool10.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            popupMenuTool14.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool36,
            stateButtonTool9,
            stateButtonTool10,
            buttonTool37,
            buttonTool38});
            popupMenuTool15.SharedPropsInternal.Caption = "&Image";
            popupMenuTool15.SharedPropsInternal.Category = "MainMenu";
            stateButtonTool11.Checked = true;
            popupMenuTool15.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool39,
            buttonTool40,
            buttonTool41,
            buttonTool42,
            buttonTool43,
            buttonTool44,
            buttonTool45,
            stateButtonTool11});
            popupMenuTool16.SharedPropsInternal.Caption = "It&ems";
            popupMenuTool16.SharedPropsInternal.Category = "MainMenu";
            stateButtonTool14.Checked = true;
            stateButtonTool14.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool15.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool16.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            popupMenuTool16.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool46,
            buttonTool47,
            stateButtonTool12,
            stateButtonTool13,
            buttonTool48,
            buttonTool49,
            buttonTool50,
            buttonTool51,
            stateButtonTool14,
            stateButtonTool15,
            stateButtonTool16});
            appearance18.Image = ((object)(resources.GetObject("appearance39.Image")));
            buttonTool52.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            buttonTool52.SharedPropsInternal.Caption = "&Hide Details";
            buttonTool52.SharedPropsInternal.Category = "Transaction";
            appearance19.Image = ((object)(resources.GetObject("appearance41.Image")));
            buttonTool53.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            buttonTool53.SharedPropsInternal.Caption = "Next Transaction";
            buttonTool53.SharedPropsInternal.Category = "Transaction";
            buttonTool53.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            appearance20.Image = ((object)(resources.GetObject("appearance40.Image")));
            buttonTool54.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            buttonTool54.SharedPropsInternal.Caption = "&Previous Transaction";
            buttonTool54.SharedPropsInternal.Category = "Transaction";
            buttonTool54.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            appearance21.Image = ((object)(resources.GetObject("appearance42.Image")));
            buttonTool55.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            buttonTool55.SharedPropsInternal.Caption = "Zoom &In";
            buttonTool55.SharedPropsInternal.Category = "Image";
            buttonTool55.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
            appearance22.Image = ((object)(resources.GetObject("appearance43.Image")));
            buttonTool56.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            buttonTool56.SharedPropsInternal.Caption = "Zoom &Out";
            buttonTool56.SharedPropsInternal.Category = "Image";
            buttonTool56.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            appearance23.Image = ((object)(resources.GetObject("appearance44.Image")));
            buttonTool57.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
            buttonTool57.SharedPropsInternal.Caption = "&Refresh";
            buttonTool57.SharedPropsInternal.Category = "Image";
            buttonTool57.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F5;
            appearance24.Image = ((object)(resources.GetObject("appearance45.Image")));
            buttonTool58.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            buttonTool58.SharedPropsInternal.Caption = "Rot&ate Clockwise";
            buttonTool58.SharedPropsInternal.Category = "Image";
            buttonTool58.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
            appearance25.Image = ((object)(resources.GetObject("appearance46.Image")));
            buttonTool59.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
            buttonTool59.SharedPropsInternal.Caption = "Rotat&e Counter Clockwise";
            buttonTool59.SharedPropsInternal.Category = "Image";
            buttonTool59.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
            appearance26.Image = ((object)(resources.GetObject("appearance47.Image")));
            buttonTool60.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            buttonTool60.SharedPropsInternal.Caption = "&Turn Image";
            buttonTool60.SharedPropsInternal.Category = "Image";
            buttonTool60.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
            buttonTool60.SharedPropsInternal.ToolTipText = "Turn Image";
            appearance27.Image = ((object)(resources.GetObject("appearance48.Image")));
            buttonTool61.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
            buttonTool61.SharedPropsInternal.Caption = "&Save Image Orientation";
            buttonTool61.SharedPropsInternal.Category = "Image";
            buttonTool61.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            buttonTool61.SharedPropsInternal.ToolTipText = "Save Image Orientation";
            appearance28.Image = ((object)(resources.GetObject("appearance49.Image")));
            buttonTool62.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            buttonTool62.SharedPropsInternal.Caption = "&Override          Ctrl+Enter";
            buttonTool62.SharedPropsInternal.Category = "Items";
            appearance29.Image = ((object)(resources.GetObject("appearance53.Image")));
            buttonTool63.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
            buttonTool63.SharedPropsInternal.Caption = "&Cut";
            buttonTool63.SharedPropsInternal.Category = "Items";
            appearance30.Image = ((object)(resources.GetObject("appearance54.Image")));
            buttonTool64.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            buttonTool64.SharedPropsInternal.Caption = "&Paste";
            buttonTool64.SharedPropsInternal.Category = "Items";
            appearance31.Image = ((object)(resources.GetObject("appearance50.Image")));
            buttonTool65.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
            buttonTool65.SharedPropsInternal.Caption = "&Virtual Item";
            buttonTool65.SharedPropsInternal.Category = "Items";
            stateButtonTool17.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool17.OptionSetKey = "TransactionView";
            stateButtonTool17.SharedPropsInternal.Caption = "Show &All";
            stateButtonTool17.SharedPropsInternal.Category = "Transaction";
            stateButtonTool18.Checked = true;
            stateButtonTool18.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool18.OptionSetKey = "ItemsView";
            stateButtonTool18.SharedPropsInternal.Caption = "&All Items";
            stateButtonTool18.SharedPropsInternal.Category = "Items";
            stateButtonTool18.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            stateButtonTool19.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool19.OptionSetKey = "ItemsView";
            stateButtonTool19.SharedPropsInternal.Caption = "&Edited Items Only";
            stateButtonTool19.SharedPropsInternal.Category = "Items";
            stateButtonTool19.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            stateButtonTool20.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool20.OptionSetKey = "ItemsView";
            stateButtonTool20.SharedPropsInternal.Caption = "&Failed Items Only";
            stateButtonTool20.SharedPropsInternal.Category = "Items";
            stateButtonTool20.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            appearance32.Image = ((object)(resources.GetObject("appearance56.Image")));
            buttonTool66.SharedPropsInternal.AppearancesSmall.Appearance = appearance32;
            buttonTool66.SharedPropsInternal.Caption = "&Dup Review";
            buttonTool66.SharedPropsInternal.Category = "Items";
            buttonTool66.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            appearance33.Image = ((object)(resources.GetObject("appearance55.Image")));
            buttonTool67.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
            buttonTool67.SharedPropsInternal.Caption = "Re&move";
            buttonTool67.SharedPropsInternal.Category = "Items";
            buttonTool67.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.ShiftDel;
            stateButtonTool21.Checked = true;
            stateButtonTool21.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool21.OptionSetKey = "TransactionView";
            stateButtonTool21.SharedPropsInternal.Caption = "Show &Unbalanced";
            stateButtonTool21.SharedPropsInternal.Category = "Transaction";
            appearance34.Image = ((object)(resources.GetObject("appearance58.Image")));
            buttonTool68.SharedPropsInternal.AppearancesSmall.Appearance = appearance34;
            buttonTool68.SharedPropsInternal.Caption = "Scanner &Information";
            buttonTool68.SharedPropsInternal.Category = "Tools";
            appearance35.Image = ((object)(resources.GetObject("appearance51.Image")));
            stateButtonTool22.SharedPropsInternal.AppearancesSmall.Appearance = appearance35;
            stateButtonTool22.SharedPropsInternal.Caption = "&Insert";
            stateButtonTool22.SharedPropsInternal.Category = "Items";
            stateButtonTool22.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.ShiftIns;
            appearance36.Image = ((object)(resources.GetObject("appearance52.Image")));
            stateButtonTool23.SharedPropsInternal.AppearancesSmall.Appearance = appearance36;
            stateButtonTool23.SharedPropsInternal.Caption = "&Replace Image";
            stateButtonTool23.SharedPropsInternal.Category = "Items";
            stateButtonTool23.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F4;
            popupMenuTool17.SharedPropsInternal.Caption = "&Tools";
            popupMenuTool17.SharedPropsInternal.Category = "Tools";
            popupMenuTool17.SharedPropsInternal.CustomizerCaption = "Tools";
            buttonTool71.InstanceProps.IsFirstInGroup = true;
            popupMenuTool17.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool69,
            buttonTool70,
            buttonTool71,
            buttonTool72,
            buttonTool73});
            buttonTool74.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            buttonTool74.SharedPropsInternal.Caption = "R&egister Client";
            buttonTool74.SharedPropsInternal.Category = "Tools";
            buttonTool74.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance37.Image = ((object)(resources.GetObject("appearance23.Image")));
            buttonTool75.SharedPropsInternal.AppearancesSmall.Appearance = appearance37;
            buttonTool75.SharedPropsInternal.Caption = "Extract Run...";
            buttonTool75.SharedPropsInternal.Category = "Help";
            buttonTool75.SharedPropsInternal.Visible = false;
            buttonTool76.SharedPropsInternal.Caption = "&Change Password";
            buttonTool76.SharedPropsInternal.Category = "Tools";
            buttonTool76.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance38.Image = ((object)(resources.GetObject("appearance59.Image")));
            buttonTool77.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
            buttonTool77.SharedPropsInternal.Caption = "&Change Password";
            buttonTool77.SharedPropsInternal.Category = "Tools";
            appearance39.Image = ((object)(resources.GetObject("appearance35.Image")));
            buttonTool78.SharedPropsInternal.AppearancesSmall.Appearance = appearance39;
            buttonTool78.SharedPropsInternal.Caption = "&Messages";
            buttonTool78.SharedPropsInternal.Category = "Admin";
            stateButtonTool24.OptionSetKey = "ControlActivation";
            appearance40.Image = Resources.appearance9_Image;
            stateButtonTool24.SharedPropsInternal.AppearancesLarge.Appearance = appearance40;
            stateButtonTool24.SharedPropsInternal.Caption = "&Capture";
            stateButtonTool24.SharedPropsInternal.Category = "ControlPicker";
            stateButtonTool25.OptionSetKey = "ControlActivation";
            appearance41.Image = Resources.Extract32x32;
            stateButtonTool25.SharedPropsInternal.AppearancesLarge.Appearance = appearance41;
            stateButtonTool25.SharedPropsInternal.Caption = "&Extract";
            stateButtonTool25.SharedPropsInternal.Category = "ControlPicker";
            stateButtonTool26.OptionSetKey = "ControlActivation";
            appearance42.Image = Resources.appearance24_Image;
            stateButtonTool26.SharedPropsInternal.AppearancesLarge.Appearance = appearance42;
            stateButtonTool26.SharedPropsInternal.Caption = "&Reports";
            stateButtonTool26.SharedPropsInternal.Category = "ControlPicker";
            stateButtonTool27.OptionSetKey = "ControlActivation";
            appearance43.Image = Resources.appearance34_Image;
            stateButtonTool27.SharedPropsInternal.AppearancesLarge.Appearance = appearance43;
            stateButtonTool27.SharedPropsInternal.Caption = "Re&view";
            stateButtonTool27.SharedPropsInternal.Category = "ControlPicker";
            stateButtonTool28.OptionSetKey = "ControlActivation";
            appearance44.Image = Resources.Import32x32;
            stateButtonTool28.SharedPropsInternal.AppearancesLarge.Appearance = appearance44;
            stateButtonTool28.SharedPropsInternal.Caption = "&Import";
            stateButtonTool28.SharedPropsInternal.Category = "ControlPicker";
            stateButtonTool29.OptionSetKey = "ControlActivation";
            appearance45.Image = Resources.Messages32x32;
            stateButtonTool29.SharedPropsInternal.AppearancesLarge.Appearance = appearance45;
            stateButtonTool29.SharedPropsInternal.Caption = "&Messages";
            stateButtonTool29.SharedPropsInternal.Category = "ControlPicker";
            popupMenuTool18.SharedPropsInternal.Caption = "&Action";
            popupMenuTool18.SharedPropsInternal.Category = "Extract";
            buttonTool79.InstanceProps.IsFirstInGroup = true;
            buttonTool81.InstanceProps.IsFirstInGroup = true;
            buttonTool82.InstanceProps.IsFirstInGroup = true;
            popupMenuTool18.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool79,
            buttonTool80,
            buttonTool81,
            buttonTool82});
            appearance46.Image = Resources.Open;
            buttonTool83.SharedPropsInternal.AppearancesSmall.Appearance = appearance46;
            buttonTool83.SharedPropsInternal.Caption = "&Open";
            buttonTool83.SharedPropsInternal.Category = "Extract";
            appearance47.Image = Resources.newfolder;
            buttonTool84.SharedPropsInternal.AppearancesSmall.Appearance = appearance47;
            buttonTool84.SharedPropsInternal.Caption = "&New";
            buttonTool84.SharedPropsInternal.Category = "Extract";
            buttonTool85.SharedPropsInternal.Caption = "&Extract";
            buttonTool85.SharedPropsInternal.Category = "Extract";
            appearance48.Image = Resources.Refresh_32_h_i32;
            buttonTool86.SharedPropsInternal.AppearancesSmall.Appearance = appearance48;
            buttonTool86.SharedPropsInternal.Caption = "&Refresh";
            buttonTool86.SharedPropsInternal.Category = "Extract";
            popupMenuTool19.SharedPropsInternal.Caption = "&Action";
            popupMenuTool19.SharedPropsInternal.Category = "Import";
            buttonTool88.InstanceProps.IsFirstInGroup = true;
            popupMenuTool19.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool87,
            buttonTool88});
            appearance49.Image = Resources.Open;
            buttonTool89.SharedPropsInternal.AppearancesSmall.Appearance = appearance49;
            buttonTool89.SharedPropsInternal.Caption = "&Open";
            buttonTool89.SharedPropsInternal.Category = "Import";
            appearance50.Image = Resources.SubmitToBank;
            buttonTool90.SharedPropsInternal.AppearancesSmall.Appearance = appearance50;
            buttonTool90.SharedPropsInternal.Caption = "&Import";
            buttonTool90.SharedPropsInternal.Category = "Import";
            popupMenuTool20.SharedPropsInternal.Caption = "&Action";
            popupMenuTool20.SharedPropsInternal.Category = "Message";
            popupMenuTool20.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool91,
            buttonTool92,
            buttonTool93});
            buttonTool94.SharedPropsInternal.Caption = "&Scan";
            buttonTool94.SharedPropsInternal.Category = "Message";
            buttonTool95.SharedPropsInternal.Caption = "&Complete";
            buttonTool95.SharedPropsInternal.Category = "Message";
            buttonTool96.SharedPropsInternal.Caption = "&Reject";
            buttonTool96.SharedPropsInternal.Category = "Message";
            popupMenuTool21.SharedPropsInternal.Caption = "&Action";
            popupMenuTool21.SharedPropsInternal.Category = "Review";
            popupMenuTool21.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool97});
            buttonTool98.SharedPropsInternal.Caption = "&Search";
            buttonTool98.SharedPropsInternal.Category = "Review";
            popupMenuTool22.SharedPropsInternal.Caption = "&Action";
            popupMenuTool22.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool23,
            popupMenuTool24,
            popupMenuTool25,
            popupMenuTool26,
            popupMenuTool27});
            popupMenuTool28.SharedPropsInternal.Caption = "&Action";
            popupMenuTool28.SharedPropsInternal.Category = "Reports";
            popupMenuTool28.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool99});
            buttonTool100.SharedPropsInternal.Caption = "&Generate Report";
            buttonTool100.SharedPropsInternal.Category = "Reports";
            buttonTool101.SharedPropsInternal.Caption = "&Close";
            buttonTool101.SharedPropsInternal.Category = "Import";
            buttonTool102.SharedPropsInternal.Caption = "&Close";
            buttonTool102.SharedPropsInternal.Category = "Extract";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool9,
            popupMenuTool10,
            popupMenuTool11,
            popupMenuTool12,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            stateButtonTool7,
            stateButtonTool8,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            popupMenuTool13,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            buttonTool34,
            buttonTool35,
            popupMenuTool14,
            popupMenuTool15,
            popupMenuTool16,
            buttonTool52,
            buttonTool53,
            buttonTool54,
            buttonTool55,
            buttonTool56,
            buttonTool57,
            buttonTool58,
            buttonTool59,
            buttonTool60,
            buttonTool61,
            buttonTool62,
            buttonTool63,
            buttonTool64,
            buttonTool65,
            stateButtonTool17,
            stateButtonTool18,
            stateButtonTool19,
            stateButtonTool20,
            buttonTool66,
            buttonTool67,
            stateButtonTool21,
            buttonTool68,
            stateButtonTool22,
            stateButtonTool23,
            popupMenuTool17,
            buttonTool74,
            buttonTool75,
            buttonTool76,
            buttonTool77,
            buttonTool78,
            stateButtonTool24,
            stateButtonTool25,
            stateButtonTool26,
            stateButtonTool27,
            stateButtonTool28,
            stateButtonTool29,
            popupMenuTool18,
            buttonTool83,
            buttonTool84,
            buttonTool85,
            buttonTool86,
            popupMenuTool19,
            buttonTool89,
            buttonTool90,
            popupMenuTool20,
            buttonTool94,
            buttonTool95,
            buttonTool96,
            popupMenuTool21,
            buttonTool98,
            popupMenuTool22,
            popupMenuTool28,
            buttonTool100,
            buttonTool101,
            buttonTool102});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _BranchForm_Toolbars_Dock_Area_Right
            // 
            this._BranchForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BranchForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._BranchForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BranchForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BranchForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1016, 121);
            this._BranchForm_Toolbars_Dock_Area_Right.Name = "_BranchForm_Toolbars_Dock_Area_Right";
            this._BranchForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 592);
            this._BranchForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _BranchForm_Toolbars_Dock_Area_Top
            // 
            this._BranchForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BranchForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._BranchForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BranchForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BranchForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._BranchForm_Toolbars_Dock_Area_Top.Name = "_BranchForm_Toolbars_Dock_Area_Top";
            this._BranchForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1016, 121);
            this._BranchForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _BranchForm_Toolbars_Dock_Area_Bottom
            // 
            this._BranchForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BranchForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._BranchForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BranchForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BranchForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 713);
            this._BranchForm_Toolbars_Dock_Area_Bottom.Name = "_BranchForm_Toolbars_Dock_Area_Bottom";
            this._BranchForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1016, 0);
            this._BranchForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // StatusBar
            // 
            this.StatusBar.BorderStylePanel = Infragistics.Win.UIElementBorderStyle.None;
            this.StatusBar.Location = new System.Drawing.Point(0, 713);
            this.StatusBar.Name = "StatusBar";
            ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel2.CharacterPositionFormat = "Ln [0]\tCh [5]";
            ultraStatusPanel2.Key = "User";
            ultraStatusPanel2.MinWidth = 0;
            ultraStatusPanel2.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel2.Text = "User: ";
            ultraStatusPanel3.Key = "UserName";
            ultraStatusPanel3.MinWidth = 0;
            ultraStatusPanel3.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel3.Text = "UserName";
            ultraStatusPanel4.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel4.Text = "|";
            ultraStatusPanel5.Key = "Institution";
            ultraStatusPanel5.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel5.Text = "Institution: ";
            ultraStatusPanel5.Width = 200;
            ultraStatusPanel6.Key = "InstitutionName";
            ultraStatusPanel6.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel6.Text = "InstitutionName";
            ultraStatusPanel7.Key = "Branch";
            ultraStatusPanel7.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel7.Text = "Branch: ";
            ultraStatusPanel8.Key = "BranchName";
            ultraStatusPanel8.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel8.Text = "BranchName";
            ultraStatusPanel9.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel9.Text = "|";
            ultraStatusPanel10.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel10.Text = "Processing Date: ";
            ultraStatusPanel10.Width = 150;
            ultraStatusPanel11.Key = "Date";
            ultraStatusPanel11.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel11.Text = "Date";
            ultraStatusPanel12.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            ultraStatusPanel12.Key = "Message";
            ultraStatusPanel12.Padding = new System.Drawing.Size(1, 0);
            ultraStatusPanel12.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel13.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            ultraStatusPanel13.Key = "Filler";
            ultraStatusPanel14.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            ultraStatusPanel14.Key = "EngineStatus";
            ultraStatusPanel14.Padding = new System.Drawing.Size(2, 0);
            ultraStatusPanel14.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel14.Text = "Connecting to Engine...";
            appearance51.TextHAlignAsString = "Right";
            ultraStatusPanel15.Appearance = appearance51;
            ultraStatusPanel15.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            ultraStatusPanel15.Key = "Time";
            ultraStatusPanel15.Padding = new System.Drawing.Size(1, 0);
            ultraStatusPanel15.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Time;
            this.StatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2,
            ultraStatusPanel3,
            ultraStatusPanel4,
            ultraStatusPanel5,
            ultraStatusPanel6,
            ultraStatusPanel7,
            ultraStatusPanel8,
            ultraStatusPanel9,
            ultraStatusPanel10,
            ultraStatusPanel11,
            ultraStatusPanel12,
            ultraStatusPanel13,
            ultraStatusPanel14,
            ultraStatusPanel15});
            this.StatusBar.Size = new System.Drawing.Size(1016, 21);
            this.StatusBar.TabIndex = 2;
            this.StatusBar.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Standard;
            // 
            // BranchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.hostPanel);
            this.Controls.Add(this._BranchForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BranchForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BranchForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._BranchForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.StatusBar);
            this.KeyPreview = true;
            this.Name = "BranchForm";
            this.Text = "BranchForm";
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);
        }

        #region IEngineConnectionViewer Members

        /// <summary>
        /// Forwards IEngineConnectionViewer subscriptions to the form's own FormClosing event, so
        /// viewers get the form's notifications.
        /// </summary>
        event FormClosingEventHandler IEngineConnectionViewer.FormClosing
        {
            add { this.FormClosing += value; }
            remove { this.FormClosing -= value; }
        }

        /// <summary>
        /// Forwards IEngineConnectionViewer subscriptions to the form's own VisibleChanged event in
        /// the same way.
        /// </summary>
        event EventHandler IEngineConnectionViewer.VisibleChanged
        {
            add { this.VisibleChanged += value; }
            remove { this.VisibleChanged -= value; }
        }

        #endregion
    }
}
