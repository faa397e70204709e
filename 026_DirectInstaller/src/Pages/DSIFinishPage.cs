/*
 * Extends the finish page with two optional panels, one to launch a signing utility and one to
 * launch a validation utility. LoadPage reads two global settings and, for each one, either fills
 * the panel's texts from the page's resources or hides the whole panel. A shown panel is enabled
 * only when its precondition holds: code signing is selected in the install data, or the validator
 * file exists. The button handlers start the matching executable, which is resolved against the
 * current directory, and report any failure in a warning box instead of throwing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Syrinex.EvvaDex.Extensions;
using Syrinex.Install;
using Syrinex.Install.Gui;
using Syrinex.Install.Gui.Pages;

namespace DirectInstaller.Pages
{
    public partial class DSIFinishPage : FinishPage
    {
        /// <summary>
        /// Keys looked up in ControlResource. The executable entries hold paths, not display text.
        /// </summary>
        internal static class ResourceSettings
        {
            /// <summary>
            /// Returned as ResourceName below, so it selects which resource set ControlResource
            /// reads.
            /// </summary>
            public const string ControlName = "DSIFinishPage";
            public const string SmartSignLabel = "SmartSignLabel";
            public const string SmartSignDescription = "SmartSignDescription";
            public const string SmartSignButtonText = "SmartSignButtonText";
            public const string SmartSignExecutable = "SmartSignExecutable";
            public const string ValidateExecutable = "ValidateExecutable";
            public const string ValidateButtonText = "ValidateButtonText";
            public const string ValidateLabel = "ValidateLabel";
        }

        public DSIFinishPage()
        {
            InitializeComponent();
        }

        public DSIFinishPage(DSIController controller) :
            base(controller)
        {
            InitializeComponent();
        }

        public new DSIController Controller
        {
            get { return base.Controller as DSIController; }
        }

        protected override string ResourceName
        {
            get { return ResourceSettings.ControlName; }
        }

        /// <summary>
        /// A missing setting counts as "show". Otherwise only a case-insensitive "true" shows the
        /// panel. For example, "TRUE" shows it, while "false" or "yes" hides it.
        /// </summary>
        public override void LoadPage()
        {
            base.LoadPage();

            GlobalSetting smartSignSetting = Controller.Config.FindSetting(GlobalSettings.ShowManifestSigning);
            GlobalSetting validateSetting = Controller.Config.FindSetting(GlobalSettings.ShowValidationUtility);

            if (smartSignSetting == null ||
                string.Equals(smartSignSetting.Value, "true", StringComparison.CurrentCultureIgnoreCase))
                ShowSmartSign();
            else
                HideSmartSign();

            if (validateSetting == null ||
                string.Equals(validateSetting.Value, "true", StringComparison.CurrentCultureIgnoreCase))
                ShowValidate();
            else
                HideValidate();
        }

        /// <summary>
        /// Hides the panel itself as well as its child controls.
        /// </summary>
        private void HideValidate()
        {
            btnValidate.Visible = false;
            labelValidateTag.Visible = false;
            panelValidate.Visible = false;
        }

        private void HideSmartSign()
        {
            labelSmartSignTag.Visible = false;
            labelSmartSignDescription.Visible = false;
            btnSmartSign.Visible = false;
            panelSmartSign.Visible = false;
        }

        /// <summary>
        /// A disabled panel disables its button, so signing can only be launched when CodeSigning
        /// is true.
        /// </summary>
        private void ShowSmartSign()
        {
            labelSmartSignTag.Text = ControlResource[ResourceSettings.SmartSignLabel];
            labelSmartSignDescription.Text = ControlResource[ResourceSettings.SmartSignDescription];
            btnSmartSign.Text = ControlResource[ResourceSettings.SmartSignButtonText];
            panelSmartSign.Enabled = Controller.Data.CodeSigning;
        }

        /// <summary>
        /// File.Exists resolves a relative resource path against the current directory.
        /// OpenValidationUtility combines the same value with that directory, so both look at the
        /// same file.
        /// </summary>
        private void ShowValidate()
        {
            btnValidate.Text = ControlResource[ResourceSettings.ValidateButtonText];
            labelValidateTag.Text = ControlResource[ResourceSettings.ValidateLabel];
            panelValidate.Enabled =
                File.Exists(ControlResource[ResourceSettings.ValidateExecutable]);
        }

        private void btnSmartSign_Click(object sender, EventArgs e)
        {
            OpenSmartClientSigning();
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            OpenValidationUtility();
        }

        /// <summary>
        /// Path.Combine keeps the resource value unchanged if it is already absolute. Any exception
        /// raised inside the try, including one from ThrowIfNotValidFilePath or Process.Start, ends
        /// in the warning box.
        /// </summary>
        private void OpenSmartClientSigning()
        {
            try
            {
                var startInfo = new ProcessStartInfo
                {
                    FileName = Path.Combine(Directory.GetCurrentDirectory(),
                        ControlResource[ResourceSettings.SmartSignExecutable]).ThrowIfNotValidFilePath()
                };
                // Runs the tool from its own folder, so it finds files that sit beside it.
                startInfo.WorkingDirectory = Path.GetDirectoryName(startInfo.FileName);
                startInfo.WindowStyle = ProcessWindowStyle.Normal;

                // Does not wait for the tool to exit, so the wizard stays responsive.
                Process.Start(startInfo);
            }
            catch (Exception e)
            {
                MessageBox.Show($"Could not start the Smart Deposit Manifest Utility:{Environment.NewLine}{e.Message}",
                    "Smart Deposit Signing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Mirrors OpenSmartClientSigning but uses the validator's resource key and its own message
        /// texts.
        /// </summary>
        private void OpenValidationUtility()
        {
            try
            {
                var startInfo = new ProcessStartInfo
                {
                    FileName = Path.Combine(Directory.GetCurrentDirectory(),
                    ControlResource[ResourceSettings.ValidateExecutable]).ThrowIfNotValidFilePath()
                };
                startInfo.WorkingDirectory = Path.GetDirectoryName(startInfo.FileName);
                startInfo.WindowStyle = ProcessWindowStyle.Normal;

                Process.Start(startInfo);
            }
            catch (Exception e)
            {
                MessageBox.Show(
                    $"Could not start the Direct Suite Validation Utility:{Environment.NewLine}{e.Message}",
                    "Direct Suite Validation Utility", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
