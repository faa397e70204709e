/*
 * Installs the user's selected components on a background thread and shows each component's
 * progress as a row in a list view. LoadPage hides Cancel and Back, disables Next, syncs Install
 * flags, and fills the list with one Pending row per selected component, each row's Tag holding
 * that component. It then starts a BackgroundWorker that walks the rows in order and reports
 * Installing and then Completed for each one. On the UI thread, ProgressChanged updates the row,
 * deselects components that did not fail, saves recovery state and records failures.
 * RunWorkerCompleted settles the overall result and re-enables Next.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using Syrinex.Install.Gui.Handlers;



namespace Syrinex.Install.Gui.Pages
{
    public partial class InstallPage : BasePage
    {
        /// <summary>
        /// Counts rows started in the current run and is passed as the progress value to
        /// ReportProgress. It is therefore an item count, not a percentage. For example, the third
        /// row reports 3.
        /// </summary>
        protected int _installCount;
        /// <summary>
        /// Only the controller constructor builds this handler, over the list's Component column.
        /// </summary>
        private ListViewCheckHandler _listViewHandler;

        public InstallPage()
        {
            InitializeComponent();
        }

        public InstallPage(InstallUIController controller)
            : base(controller)
        {
            InitializeComponent();
            _listViewHandler = new ListViewCheckHandler(ultraListView1, "Component");
        }

        protected override string ResourceName
        {
            get { return "InstallPage"; }
        }

        #region BasePage members

        public override void LoadPage()
        {
            base.LoadPage();

            // Navigation is locked while the install runs. Next is turned back on only in
            // RunWorkerCompleted.
            Controller.Navigation.SetButtonVisible(Syrinex.Gui.Wizard.NavigationButtons.Cancel, false);
            Controller.Navigation.SetButtonEnabled(Syrinex.Gui.Wizard.NavigationButtons.Next, false);
            Controller.Navigation.SetButtonVisible(Syrinex.Gui.Wizard.NavigationButtons.Back, false);

            LoadComponents();

            // This must follow LoadComponents, because the worker installs exactly the rows
            // present in the list.
            PerformInstallation();
        }

        public override bool LeavePage()
        {
            return base.LeavePage();
        }
        #endregion

        #region Component List
        private void LoadComponents()
        {
            // Removes the sample rows the designer adds before the real components are listed.
            ultraListView1.Items.Clear();
            UpdateComponentInstallStatus();
            foreach (InstallComponent component in Controller.Data.SelectedComponents)
            {
                LoadComponent(component);
            }
        }

        private void LoadComponent(InstallComponent component)
        {
            UltraListViewItem item = new UltraListViewItem();
            item.Tag = component;
            SetInstallStatus(item, InstallProgress.Pending);
            ultraListView1.Items.Add(item);
            item.SubItems[0].Value = component.DisplayName;
            item.SubItems[1].Value = component.Tier.DisplayName;
        }

        /// <summary>
        /// Sets every configured component's Install flag from the current selection. A tier is set
        /// true when any of its components is selected but is never set false here, so a tier
        /// flagged earlier stays flagged.
        /// </summary>
        private void UpdateComponentInstallStatus()
        {
            foreach (InstallTier tier in Controller.Config.InstallConfig.Tiers)
            {
                foreach (InstallComponent component in tier.Components)
                {
                    if (Controller.Data.SelectedComponents.IsSelected(component))
                    {
                        component.Install = true;
                        tier.Install = true;
                    }
                    else
                    {
                        component.Install = false;
                    }
                }
            }
        }

        protected virtual void SetInstallStatus(UltraListViewItem item, InstallProgress status)
        {
            SetInstallStatus(item, status, InstallResults.Success);
        }

        protected virtual void SetInstallStatus(UltraListViewItem item, InstallProgress status, InstallResults result)
        {
            // Only a non-Success completion shows the result. For example, Completed with Failed
            // shows "Failed" and the failed image, while Completed with Success shows "Completed"
            // and the completed image. Any other status ignores the result.
            if (status == InstallProgress.Completed && result != InstallResults.Success)
            {
                item.Value = result.ToString();
                item.Appearance.Image = GetResultImage(result);
            }
            else
            {
                item.Value = status.ToString();
                item.Appearance.Image = GetStatusImage(status);
            }
        }

        /// <summary>
        /// The image path is read from ControlResource, and the file is loaded from disk on each
        /// call.
        /// </summary>
        private Image GetStatusImage(InstallProgress status)
        {
            string path = String.Empty;
            switch (status)
            {
                case InstallProgress.Pending:
                    path = ControlResource["PendingImage"];
                    break;
                case InstallProgress.Installing:
                    path = ControlResource["InstallingImage"];
                    break;
                case InstallProgress.Completed:
                    path = ControlResource["CompletedImage"];
                    break;
            }
            return Image.FromFile(path);            
        }

        /// <summary>
        /// SetInstallStatus calls this only for completed rows whose result is not Success.
        /// </summary>
        private Image GetResultImage(InstallResults result)
        {
            string path = String.Empty;
            switch (result)
            {
                case InstallResults.Success:
                    path = ControlResource["SuccessImage"];
                    break;
                case InstallResults.Failed:
                    path = ControlResource["FailedImage"];
                    break;
                case InstallResults.Warning:
                case InstallResults.RebootRequired:
                    path = ControlResource["WarningImage"];
                    break;
            }

            return Image.FromFile(path);
        }
        #endregion

        #region Installation

        private void PerformInstallation()
        {
            _installCount = 0;
            // Recovery state is saved once before any component starts, and again after each one
            // completes.
            Controller.SaveInstallationRecovery();
            BackgroundWorker installThread = new BackgroundWorker();
            installThread.WorkerReportsProgress = true;
            installThread.WorkerSupportsCancellation = true;
            installThread.DoWork += new DoWorkEventHandler(installThread_DoWork);

            installThread.ProgressChanged += new ProgressChangedEventHandler(installThread_ProgressChanged);
            installThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(installThread_RunWorkerCompleted);

            // DoWork runs on a thread-pool thread. ProgressChanged and RunWorkerCompleted are
            // raised on the UI thread that called RunWorkerAsync, so only they touch controls and
            // navigation.
            installThread.RunWorkerAsync();
        }

        void installThread_DoWork(object sender, DoWorkEventArgs e)
        {
            this.InstallComponents(sender as BackgroundWorker, e);
            // This line is reached only if InstallComponents returns. An exception skips it and
            // arrives as e.Error in RunWorkerCompleted.
            e.Result = true;
        }

        protected virtual void installThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is always an InstallationProgress, because ReportProgress below is the
            // only sender.
            InstallationProgress status = e.UserState as InstallationProgress;
            SetInstallStatus(status.Item, status.Status, status.Result);
            // The row being installed becomes the list's active item, so the user can see which
            // component is in progress.
            if (status.Status == InstallProgress.Installing)
            {
                ultraListView1.Focus();
                status.Item.Activate();
            }
            else if (status.Status == InstallProgress.Completed)
            {
                // Components that finished with Success, Warning or RebootRequired are deselected
                // before recovery is saved. This leaves only failed and unfinished components
                // selected.
                if (status.Result == InstallResults.Success || status.Result == InstallResults.Warning || status.Result == InstallResults.RebootRequired)
                {
                    InstallComponent component = status.Item.Tag as InstallComponent;
                    Controller.Data.SelectedComponents.SetSelected(component, false);
                }

                Controller.SaveInstallationRecovery();
                // InstallData keeps Success once set, so only a failure is recorded here and
                // Success is set when all components are done.
                if (status.Result == InstallResults.Failed)
                    Controller.Data.InstallResult = status.Result;
            }
        }

        private void installThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown during the run forces the overall result to Failed and is shown
            // to the user.
            if (e.Error != null)
            {
                Controller.Data.InstallResult = InstallResults.Failed;
                MessageBox.Show(
                    String.Format("An error occurred during installation:{0}{1}", Environment.NewLine, e.Error.Message),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (Controller.Data.InstallResult != InstallResults.Failed)
            {
                // Because only Failed is recorded during progress, a run whose components ended
                // only in Success or warnings finishes as Success.
                Controller.Data.InstallResult = InstallResults.Success;
            }

            // Next is re-enabled in every outcome, so the wizard can always move on.
            Controller.Navigation.SetButtonEnabled(Syrinex.Gui.Wizard.NavigationButtons.Next, true);
        }

        protected virtual void InstallComponents(BackgroundWorker sender, DoWorkEventArgs e)
        {
            // The enumerator is disposed by the using block, even on an early return or an
            // exception.
            using (UltraListViewItemsCollection.UltraListViewItemEnumerator enumerator =
                                ultraListView1.Items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    UltraListViewItem item = enumerator.Current;
                    // Cancellation is checked before each row, and the remaining rows are left
                    // untouched.
                    if (sender.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // The counter is incremented before the Installing report, so the first row
                    // reports 1.
                    _installCount++;
                    ReportProgress(sender, item, InstallProgress.Installing);
                    InstallResults result = InstallComponent(item, sender, e);
                    ReportProgress(sender, item, InstallProgress.Completed, result);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. It sets the component's and its tier's Install flags, then
        /// returns whatever result the engine gives for that component.
        /// </summary>
        protected virtual InstallResults InstallComponent(UltraListViewItem item, BackgroundWorker sender, DoWorkEventArgs e)
        {
            InstallComponent component = item.Tag as InstallComponent;
            component.Install = true;
            component.Tier.Install = true;
            
            return Controller.Engine.RunInstallEngine(component);
        }

        /// <summary>
        /// The default Success result is ignored by SetInstallStatus unless the status is
        /// Completed.
        /// </summary>
        private void ReportProgress(BackgroundWorker sender, UltraListViewItem item, InstallProgress status)
        {
            ReportProgress(sender, item, status, InstallResults.Success);
        }

        private void ReportProgress(BackgroundWorker sender, UltraListViewItem item, InstallProgress status, InstallResults result)
        {
            // A new object per report keeps each queued report's values intact, since
            // ProgressChanged runs later on the UI thread while the worker continues.
            InstallationProgress progress = new InstallationProgress();
            progress.Item = item;
            progress.Status = status;
            progress.Result = result;
            sender.ReportProgress(_installCount, progress);
        }
        #endregion
    }
}
