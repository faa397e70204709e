/*
 * Runs the component installs for this installer, with an optional simulated mode.
 * InstallComponents reads the "DemoMode" global setting once before handing off to the base
 * install loop, and the per-item InstallComponent override then sends every item to
 * InstallComponentDemo instead of the real install whenever the _demo field is set. Demo results
 * depend on the inherited _installCount counter.
 */
using System.ComponentModel;
using System.Threading;
using Infragistics.Win.UltraWinListView;
using Syrinex.Install;
using Syrinex.Install.Gui.Pages;

namespace DirectInstaller.Pages
{
    /// <summary>
    /// This page is used to launch the install and track/display its status.
    /// </summary>
    public class DSIInstallPage : InstallPage
    {
        #region Component Designer generated code

        /// <summary>
        /// Set in InstallComponents before the base loop starts and read for each item; nothing
        /// here sets it back to false.
        /// </summary>
        bool _demo = false;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors

        public DSIInstallPage()
        {
            InitializeComponent();
        }

        public DSIInstallPage(DSIController controller)
            : base(controller)
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public DSIController Controller
        {
            get { return base.Controller as DSIController; }
        }

        #endregion

        #region Methods
        protected override void InstallComponents(BackgroundWorker sender, DoWorkEventArgs e)
        {
            GlobalSetting demo = Controller.Config.FindSetting("DemoMode");
            // The comparison lowercases the value, so "True" or "TRUE" also turn demo mode on; a
            // missing setting leaves it off.
            if (demo != null && demo.Value.ToLower() == "true")
            {
                _demo = true;
            }
            base.InstallComponents(sender, e);
        }

        protected override InstallResults InstallComponent
            (UltraListViewItem item, BackgroundWorker sender, DoWorkEventArgs e)
        {
            if (_demo)
            {
                return InstallComponentDemo(item, sender, e);
            }

            return base.InstallComponent(item, sender, e);
        }

        private InstallResults InstallComponentDemo
            (UltraListViewItem item, BackgroundWorker sender, DoWorkEventArgs e)
        {
            // Pauses one second per item so the demo shows visible progress.
            Thread.Sleep(1000);
            // Traced by count: 3 or 6 succeed, 4 fails, and 1, 2 or 5 are skipped.
            if (_installCount % 3 == 0)
            {
                InstallComponent ic = (item.Tag as InstallComponent);
                // Only the first upgrade's first backup file is changed, and only when both lists
                // are non-empty, so the Alternate status and sample backup path show up in the
                // demo results.
                if (ic.Component.Upgrades.Count > 0 && ic.Component.Upgrades[0].BackupFiles.Count > 0)
                {
                    ic.Status = InstallStatus.Alternate;
                    ic.Component.Upgrades[0].BackupFiles[0].RelativeBackupLocation = @"testlocation\testfile.config";
                }
                return InstallResults.Success;
            }

            if (_installCount == 4)
            {
                return InstallResults.Failed;
            }

            return InstallResults.Skipped;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #endregion
    }
}
