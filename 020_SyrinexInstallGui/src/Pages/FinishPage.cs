/*
 * Shows the installation's final outcome and offers a way to open the log. When the page loads, it
 * picks a resource key from the result recorded on the controller's data. It then looks up that
 * message and the log button's caption through ControlResource. Clicking the button passes the
 * request to the controller's ViewLogFile.
 */
using System;
using System.Windows.Forms;

namespace Syrinex.Install.Gui.Pages
{
    public partial class FinishPage : BasePage
    {
        public FinishPage()
        {
            InitializeComponent();
        }

        public FinishPage(InstallUIController controller)
            : base(controller)
        {
            InitializeComponent();
        }

        protected override string ResourceName
        {
            get { return "FinishPage"; }
        }

        #region BasePage members

        public override void LoadPage()
        {
            base.LoadPage();
            string messageResource = String.Empty;
            // The result recorded during installation decides which message key is looked up. A
            // value not listed below leaves the key as initialised.
            switch (Controller.Data.InstallResult)
            {
                case InstallResults.Success:
                    messageResource = ResourceSettings.SuccessMessage;
                    break;

                case InstallResults.Failed:
                    messageResource = ResourceSettings.FailedMessage;
                    break;

                // Warning and RebootRequired fall through to share the same warning message.
                case InstallResults.Warning:
                case InstallResults.RebootRequired:
                    messageResource = ResourceSettings.WarningMessage;
                    break;
            }
            labelInstallResult.Text = ControlResource[messageResource];
            // The button caption is resolved on every load, like the message, rather than being
            // taken from the designer text.
            buttonViewLog.Text = ControlResource[ResourceSettings.ViewLogButtonText];
        }

        public override bool LeavePage()
        {
            return base.LeavePage();
        }

        #endregion
        #region Events

        private void buttonViewLog_Click(object sender, EventArgs e)
        {
            Controller.ViewLogFile();
        }

        #endregion

        /// <summary>
        /// These constants are the keys handed to ControlResource when the page fills in its text.
        /// </summary>
        internal static class ResourceSettings
        {
            public const string ControlName = "FinishPage";
            public const string SuccessMessage = "SuccessMessage";
            public const string FailedMessage = "FailedMessage";
            public const string WarningMessage = "WarningMessage";
            public const string ViewLogButtonText = "ViewLogButtonText";
        }
    }
}
