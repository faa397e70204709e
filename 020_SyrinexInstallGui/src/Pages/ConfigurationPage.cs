/*
 * Builds a wizard page with one input row for each visible configuration parameter of the selected
 * components, and validates those rows before the wizard moves on. LoadPage calls
 * LoadConfigParams, which fills _controlMap and the three-column table through AddConfigParam; if
 * no row was added, the controller skips the page. LeavePage returns at once and starts a
 * BackgroundWorker, which runs ValidateInput back on the UI thread. Its completion handler then
 * adds the data component check and the Windows credential check, pushes the report server
 * settings, and calls MoveNext only if every check passed. _valid carries the result from one step
 * to the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Syrinex.EvvaDex;
using Syrinex.EvvaDex.Extensions;
using Syrinex.Gui.Wizard;
using Syrinex.Install.Gui.Forms;
using Syrinex.Install.Gui.Handlers;
using Syrinex.Install.Msi;

namespace Syrinex.Install.Gui.Pages
{
    public class ConfigurationPage : BasePage
    {
        /// <summary>
        /// Holds the resource key that ResourceName returns.
        /// </summary>
        internal static class ResourceSettings
        {
            public const string ControlName = "ConfigurationPage";
        }

        /// <summary>
        /// Set by AddConfigParam when a visible WindowsUsername or WindowsPassword parameter
        /// appears; those parameters get no row and are checked by GetAndValidateUserCredentials
        /// instead.
        /// </summary>
        private bool _requiresWindowsIdentity;
        private BackgroundWorker _validationThread;
        /// <summary>
        /// Set by ValidateInput, then narrowed by the completion handler before navigation.
        /// </summary>
        private bool _valid;

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Keyed by parameter name, so a parameter shared by several components gets only one
        /// handler and one row.
        /// </summary>
        protected Dictionary<string, ConfigurationInputHandler> _controlMap =
            new Dictionary<string, ConfigurationInputHandler>();

        public ConfigurationPage()
        {
            InitializeComponent();
        }

        public ConfigurationPage(InstallUIController controller)
            : base(controller)
        {
            InitializeComponent();
        }

        protected override string ResourceName
        {
            get
            {
                return ResourceSettings.ControlName;
            }
        }

        public override void LoadPage()
        {
            base.LoadPage();
            LoadConfigParams();
            // An empty map means no selected component produced a visible parameter, so the page
            // has nothing to show.
            if (_controlMap.Count < 1)
            {
                Controller.SkipPage();
            }
        }

        public override bool LeavePage()
        {
            // Back stays disabled until the completion handler re-enables it, so the user cannot
            // leave during validation.
            Controller.Navigation.SetButtonEnabled(NavigationButtons.Back, false);
            Cursor = Cursors.WaitCursor;
            _validationThread = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            _validationThread.DoWork += ValidateInput;
            _validationThread.RunWorkerCompleted += LeavePage;
            _validationThread.RunWorkerAsync();
            // Returning false keeps the wizard on this page; only the completion handler advances
            // it, through MoveNext.
            return false;
        }

        private void LeavePage(object sender, RunWorkerCompletedEventArgs e)
        {
            // The && chain short-circuits: if input validation failed, neither the data component
            // detection nor the credential prompt runs.
            _valid = _valid && Controller.DetectDataComponentInstallStatus() && ValidateUserCredentials();
            // Runs whether or not validation passed.
            SetInternalReportingParameters();
            Controller.Navigation.SetButtonEnabled(NavigationButtons.Back, true);
            Cursor = Cursors.Default;
            if (_valid && base.LeavePage())
            {
                Controller.MoveNext();
            }
        }

        /// <summary>
        /// Each handler that validates has its input saved. A failing handler gets focus and a
        /// message box, and the loop goes on, so several boxes can appear. A failing DataServer
        /// parameter only clears _valid when the Data tier is selected, though its message is still
        /// shown. The machine key is read only when every handler passed.
        /// </summary>
        protected virtual bool ValidateInput()
        {
            string errors = string.Empty;
            _valid = true;
            foreach (ConfigurationInputHandler handler in _controlMap.Values)
            {
                if (handler.ValidateInput(out errors))
                {
                    handler.SaveInput();
                    continue;
                }
                if (handler.Parameter.Type == "DataServer")
                {
                    if (IsDataTierSelected())
                    {
                        errors += "\nValid Database Connection required.";
                        _valid = false;
                    }
                }
                else
                {
                    _valid = false;
                }
                handler.SetFocus();
                MessageBox.Show(errors, string.Format("Invalid Parameter: {0}", handler.Parameter.DisplayName));
            }
            if (_valid)
            {
                _valid = SaveMachineKey();
            }
            return _valid;
        }

        private void ValidateInput(object sender, DoWorkEventArgs e)
        {
            // Invoke runs validation on the UI thread because it touches controls and shows
            // message boxes; the bool it returns is dropped and the result travels through _valid.
            Invoke(new Func<bool>(ValidateInput));
        }

        private bool IsDataTierSelected()
        {
            return Controller.Data.SelectedTiers.IsSelected(Controller.Config.InstallConfig.FindTier("Data"));
        }

        private bool ValidateUserCredentials()
        {
            // With no Windows identity parameter on the page, this passes without any prompt.
            bool rv = (!_requiresWindowsIdentity || GetAndValidateUserCredentials());
            return rv;
        }

        /// <summary>
        /// Fails if either parameter is missing. When both are hidden, their stored values are
        /// tried first. Otherwise, or when those values fail, a UserCredentialsForm is shown, and
        /// the values it accepts are written back into the two parameters.
        /// </summary>
        private bool GetAndValidateUserCredentials()
        {
            bool validated = false;

            ConfigParameter user = Controller.Config.ReleaseDefinition.FindParameter("WindowsUsername");
            ConfigParameter pass = Controller.Config.ReleaseDefinition.FindParameter("WindowsPassword");
            if (user == null || pass == null)
            {
                return false;
            }
            if (!user.Visible && !pass.Visible)
            {
                validated = Utility.ValidateCredentials(user.Value, pass.Value);
            }
            if (!validated)
            {
                UserCredentialsForm credentialsForm = new UserCredentialsForm();
                credentialsForm.ShowForm();
                validated = credentialsForm.IsValidated;
                if (validated)
                {
                    user.Value = credentialsForm.DomainedUser;
                    pass.Value = credentialsForm.Password;
                }
            }
            return validated;
        }

        protected virtual void LoadConfigParams()
        {
            // Clearing both first lets a reload rebuild every row from scratch.
            _controlMap.Clear();
            tableLayoutPanel1.Controls.Clear();
            foreach (InstallComponent iComponent in Controller.Data.SelectedComponents)
            {
                foreach (InputParameter iParameter in iComponent.Component.InputParameters)
                {
                    // Parameters of new or installed components are always added; for
                    // HigherVersion only parameters flagged Upgrade are added, and other statuses
                    // add none.
                    if (iComponent.Status ==  InstallStatus.NewInstall || iComponent.Status == InstallStatus.Installed ||
                        (iComponent.Status == InstallStatus.HigherVersion && iParameter.Upgrade))
                    {
                        AddConfigParam(iParameter);
                    }
                }
            }
        }

        private void AddConfigParam(InputParameter parameter)
        {
            if (parameter == null)
            {
                return;
            }
            // Looks the name up in the release definition; a missing match gives null, which the
            // overload ignores.
            var configParam = Controller.Config.ReleaseDefinition.FindParameter(parameter.Name);
            AddConfigParam(configParam);
        }

        protected virtual void AddConfigParam(ConfigParameter parameter)
        {
            if (parameter == null || !parameter.Visible)
            {
                return;
            }

            if (parameter.Name == "WindowsUsername" || parameter.Name == "WindowsPassword")
            {
                _requiresWindowsIdentity = true;
                return;
            }
            if (parameter.Name == "InstallPath")
            {
                // Replaces any earlier value with the Program Files folder on each load.
                parameter.Value = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            }
            ConfigurationInputHandler handler;
            // The first handler for a name wins, and later duplicates are dropped.
            if (_controlMap.TryGetValue(parameter.Name, out handler))
            {
                return;
            }
            handler = CreateConfigurationInputHandler(parameter);
            _controlMap.Add(parameter.Name, handler);
            // Label, primary and secondary control fill one row of the three-column table.
            tableLayoutPanel1.Controls.Add(handler.Label);
            tableLayoutPanel1.Controls.Add(handler.PrimaryControl);
            tableLayoutPanel1.Controls.Add(handler.SecondaryControl);
        }

        private void SetInternalReportingParameters()
        {
            ConfigurationInputHandler inputHandler;
            // Report server settings are pushed only when a ReportServerName row exists.
            if (_controlMap.TryGetValue("ReportServerName", out inputHandler))
            {
                var serverParameter = inputHandler.Parameter;
                Controller.Config.SetReportServerParameters(serverParameter);
            }
        }

        protected virtual ConfigurationInputHandler CreateConfigurationInputHandler(ConfigParameter parameter)
        {
            return new ConfigurationInputHandler(parameter, Controller);
        }

        /// <summary>
        /// With no MachineKeyFile row, this succeeds without doing anything. Otherwise it sanitizes
        /// and checks the path, then stores the whole text of the file in the MachineKey parameter.
        /// </summary>
        protected virtual bool SaveMachineKey()
        {
            ConfigurationInputHandler inputHandler = null;
            try
            {
                if (!_controlMap.TryGetValue("MachineKeyFile", out inputHandler))
                {
                    return true;
                }
                var parameter = Controller.Config.ReleaseDefinition.FindParameter("MachineKey");
                inputHandler.Value = ParameterValidator.Sanitize(inputHandler.Value, ParameterInputType.FilePath);
                using (var keyFile = File.Open(inputHandler.Value.ThrowIfNotValidFilePath(), FileMode.Open, FileAccess.Read))
                {
                    var reader = new StreamReader(keyFile);
                    parameter.Value = reader.ReadToEnd();
                    reader.Close();
                }
                return true;
            }
            catch
            {
                // Any exception in the try block, such as an unreadable file, ends here with a
                // warning, and the method returns false.
                MessageBox.Show(
                    string.Format("Could not read the Machine Key from the file {0}.",
                        (inputHandler != null ? inputHandler.Value : string.Empty)),
                    "Invalid Machine Key", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return false;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// panel1 fills the page and autoscrolls around the auto-sized table, so long parameter
        /// lists scroll; the middle column takes the remaining width.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelComponents.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelComponents
            // 
            this.panelComponents.Controls.Add(this.panel1);
            this.panelComponents.Padding = new System.Windows.Forms.Padding(15, 8, 15, 8);
            this.panelComponents.Size = new System.Drawing.Size(305, 307);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(275, 24);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(15, 8);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(275, 291);
            this.panel1.TabIndex = 1;
            // 
            // ConfigurationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ConfigurationPage";
            this.Size = new System.Drawing.Size(305, 328);           
            this.panelComponents.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
