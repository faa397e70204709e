using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Syrinex.Install;
using Syrinex.Install.Gui;
using Syrinex.Install.Gui.Handlers;

using Syrinex.EvvaDex.Extensions;
using DirectInstaller;
using System.Net.NetworkInformation;
using System.Xml;



namespace DirectInstaller.Handlers {
    /// <summary>
    /// Implement input handler for UI display of form elements and acceptance of input values.
    /// </summary>

    public class DSIConfigurationInputHandler : ConfigurationInputHandler {

        #region Internal Resource Settings

        /// <summary>
        /// Define control-specific constants that allow for external resource mapping.
        /// </summary>
        internal static class ResourceSettings
        {
            /// <summary>
            /// Define control name mapped to this class in the ControlResource.xml file.
            /// </summary>
            public const string ControlName = "DSIConfigurationInputHandler";

            /// <summary>
            /// Set resource key for value of the Generate Machine Key button text.
            /// </summary>
            public const string GenerateMachineKeyButtonText = "GenerateMachineKeyButtonText";

            /// <summary>
            /// Set resource key for value for the machinekey.exe file path.
            /// </summary>
            public const string MachineKeyExecutable = "MachineKeyExecutable";
        }

		#endregion
		#region Constructors

		/// <summary>
		/// Prevent the public use of a default constructor. 
		/// </summary>

		private DSIConfigurationInputHandler() {
		}

        public DSIConfigurationInputHandler(ConfigParameter parameter, DSIController controller) : base(parameter, controller) {

        }
        #endregion

        #region Properties

        /// <summary>
        /// This property allows direct access to the control specific resource group without
        /// using a hard coded string index.
        /// </summary>
        protected override string ResourceName {
            get {
                return ResourceSettings.ControlName;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Validate the installation parameter as entered by the user.
        /// </summary>
        /// <param name="value">The value being validated.</param>
        /// <param name="error">If the value is invalid, this should output a user-friendly 
        /// version of the error.</param>
        /// <returns>True if valid; otherwise false.</returns>

        protected override bool ValidateInputHandler(string value, ref string  error) {
            switch(_parameter.Type) {
                case DSIConfigParameterTypes.MachineKey:
                    return ValidateMachineKey(value, ref error);
				case "Server":
					// Server-type parameters are matched by a literal string here rather than a
					// constant in DSIConfigParameterTypes.
					return ValidateServer(value, ref error);
				default:
                    return base.ValidateInputHandler(value, ref error);
            }
        }

        /// <summary>
        /// Never hard-fails on its own: an unreachable or unresolvable host only produces a Yes/No
        /// prompt, and answering Yes accepts the value, so a server that is offline during
        /// installation can still be entered.
        /// </summary>
        protected bool ValidateServer(string value, ref string error) {
            // Check to see if the Server can be pinged

            try {
                Ping pingSender = new Ping();
                // Send can throw for an empty or unresolvable host name rather than returning a
                // failed status; the catch below treats both cases the same way.
                PingReply reply = pingSender.Send(value);

                if (reply.Status != IPStatus.Success) {
                    // The error text is set before the prompt, so it is filled in even when the
                    // user chooses to continue.
                    error = String.Format("Could not Ping server: {0}.\nError: {1}", value, reply.Status.ToString());
                    if (MessageBox.Show(String.Format("Could not ping server {0}. Would you like to continue?", value), "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                        return true;
                    } else
                        return false;
                }

                // the Status value will be Success if the message is sent and an echo is returned.
                return reply.Status == IPStatus.Success;

            } catch {
                // No status is available once Send has thrown, so this message omits the reason.
                error = String.Format("Could not Ping server: {0}.",value);
                if (MessageBox.Show(String.Format("Could not ping server {0}. Would you like to continue?", value), "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    return true;
                } else
                    return false;
            }            
        }

        /// <summary>
        /// Control handlers can override and implement a Windows Forms secondary or tertiary
        /// control that provide support for the main browse text box.
        /// </summary>
        /// <returns>By default null.</returns>

        protected override System.Windows.Forms.Control GetSecondaryControl() {
            switch(_parameter.Type) {
                case DSIConfigParameterTypes.MachineKey:
                    return GetMachineKeyControl();
                default:
                    return base.GetSecondaryControl();
            }
        }

        #endregion

        #region Machine Key

        /// <summary>
        /// Validate if the input value is a valid machine key.
        /// </summary>
        /// <param name="value">The value to test for validity.</param>
        /// <param name="error">Provides an indication of the reason why the key is not valid.</param>
        /// <returns>True if valid; otherwise false.</returns>

        private bool ValidateMachineKey(string value, ref string error) {
            try {
                // With XmlResolver set to null, no external DTDs or entities are fetched while the
                // user-chosen file is loaded.
                var document = new XmlDocument() { XmlResolver = null };
                document.Load(value);
                // Only the root element name is checked, without regard to case, so any
                // well-formed XML whose root is machineKey passes; its content is not examined.
                if(document.DocumentElement.Name.ToLower() != "machinekey") {
                    // The thrown message is discarded by the catch below, which reports one fixed
                    // error for every failure, including a missing file or malformed XML.
                    throw new Exception("Invalid machine key");
                }
                return true;
            }
            catch {
                error = "The specified file does not contain a valid Machine Key";
                return false;
            }
        }

        private System.Windows.Forms.Control GetMachineKeyControl() {
            var panel = CreatePanel();
            var generateButton = CreateGenerateMachineKeyButton();
            // The button is enabled only if the tool path from the resources exists when the
            // control is built; it is not rechecked later.
            generateButton.Enabled = File.Exists(ControlResource[ResourceSettings.MachineKeyExecutable]);
            panel.Controls.Add(generateButton);
            panel.Controls.Add(CreateBrowseButton(MachineKeyBrowseButton_Click));

            return panel;
        }

        private Button CreateGenerateMachineKeyButton() {
            return CreateButton(ControlResource[ResourceSettings.GenerateMachineKeyButtonText], GenerateMachineKeyButton_Click);
        }

        private void MachineKeyBrowseButton_Click(object sender, EventArgs e) {
            var errorMessage = string.Empty;
            if(!SelectFile()) {
                return;
            }
            if(!ValidateInput(out errorMessage)) {
               // An invalid file choice is reverted to the parameter's current value instead of
               // staying in the box.
               SetInputValue(_parameter.Value);
            }
        }

        private void GenerateMachineKeyButton_Click(object sender, EventArgs e) {
            // Cancelling the save dialog restores the earlier value and never starts the tool.
            if(!SaveFile()) {
                SetInputValue(_parameter.Value);
                return;
            }

            var startInfo = GetMachineKeyStartInfo();

            try {
                // Standard output is read to the end before waiting, so a full output pipe cannot
                // block the child while this thread waits on it.
                var process = Process.Start(startInfo);
                // The target file is written from the tool's output before exit status or the
                // timeout is checked, so a partial key file can be left behind if the tool fails.
                File.WriteAllText(GetInputValue().ThrowIfNotValidFilePath(), process.StandardOutput.ReadToEnd());
                // 30000 ms gives the tool 30 seconds after its output has closed.
                process.WaitForExit(30000);

                if(!process.HasExited) {
                    // Only a timeout is reported as a failure; a nonzero exit code is not checked.
                    throw new Exception(string.Format("A timeout occurred while generating machine key."));
                }            
            }
            catch(Exception exception) {
                MessageBox.Show(string.Format("Could not generate machine key:{0}{1}", Environment.NewLine, exception.Message), "Generate Machine Key", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// UseShellExecute must be false for RedirectStandardOutput to work; CreateNoWindow hides
        /// the console window of the tool.
        /// </summary>
        private ProcessStartInfo GetMachineKeyStartInfo() {
            return new ProcessStartInfo {
                FileName = ControlResource[ResourceSettings.MachineKeyExecutable].ThrowIfNotValidFileName(),
				WorkingDirectory = Directory.GetCurrentDirectory(),
				ErrorDialog = false,
				CreateNoWindow = true,
				RedirectStandardOutput = true,
                UseShellExecute = false
			};
        }

        #endregion
    }
}
