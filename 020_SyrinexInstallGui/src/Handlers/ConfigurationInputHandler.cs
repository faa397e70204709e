/*
 * Builds the WinForms input controls for one configuration parameter and moves its value between
 * those controls and the parameter. The constructor stores the controller and then builds a label,
 * a primary control chosen from the parameter's Type, and a secondary panel. That panel holds
 * browse buttons, a show-password checkbox or machine-key buttons, and the primary control is then
 * filled from the parameter's value. Edits stay in the controls until SaveInput copies Value back
 * to the parameter. ValidateInput checks the current control value by type unless the parameter is
 * nullable, and subclasses can override the resource name, control factories, value reading and
 * validation.
 */
#region Using Directives

using Syrinex.EvvaDex;
using Syrinex.EvvaDex.Extensions;
using Syrinex.Gui.Wizard.Resources;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace Syrinex.Install.Gui.Handlers
{
    public class ConfigurationInputHandler
    {
        #region Constructors

        /// <summary>
        /// Leaves every field unset, so members that switch on _parameter.Type or touch the
        /// controls would throw until they are assigned.
        /// </summary>
        protected ConfigurationInputHandler() { }

        /// <summary>
        /// The controller must be stored before LoadControl runs, because building a MachineKey
        /// panel reads _installController.Config.ReleasePath.
        /// </summary>
        public ConfigurationInputHandler(ConfigParameter parameter, InstallUIController controller)
        {
            _installController = controller;
            LoadControl(parameter);
        }

        #endregion


        #region Properties
        
        /// <summary>
        /// Key handed to Resource.GetControlResource, the same text as
        /// ResourceSettings.ControlName; a subclass can override it to read a different resource
        /// set.
        /// </summary>
        protected virtual string ResourceName
        {
            get { return "ConfigurationInputHandler"; }
        }

        protected ControlResource ControlResource
        {
            get 
            {
                // The lookup runs on first access and the result is reused afterwards; if the
                // lookup yields null, it is repeated on the next access.
                if (_controlResource == null)
                {
                    _controlResource = Resource.GetControlResource(ResourceName);
                }

                return _controlResource;
            }
        }

        public ConfigParameter Parameter
        {
            get { return _parameter; }
        }

        public Control PrimaryControl
        {
            get { return _primaryControl; }
        }

        public Control SecondaryControl
        {
            get { return _secondaryControl; }
        }

        public Label Label
        {
            get { return _label; }
        }

        /// <summary>
        /// Reads and writes the on-screen control, not the parameter, so setting Value changes
        /// nothing stored until SaveInput is called.
        /// </summary>
        public string Value
        {
            get { return GetInputValue(); }
            set { SetInputValue(value); }
        }

        /// <summary>
        /// Resolved through the controller on every access; in this class only DataServer
        /// validation uses it.
        /// </summary>
        protected DataLogicController DataController
        {
            get { return _installController.Engine.DataController; }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Validates the text currently in the control, not the value saved on the parameter, and
        /// returns true when it passes.
        /// </summary>
        public bool ValidateInput(out string error)
        {
            string value = GetInputValue();

            // Preset so the caller still receives a message when a validator returns false without
            // writing its own.
            error = string.Format("The value for parameter '{0}' is not valid.", _parameter.DisplayName);

            bool isValid = true;

            // Nullable parameters skip every check, so any value passes, including an empty text
            // box or an unreachable server.
            if (!_parameter.Nullable)
            {
                isValid = ValidateInputHandler(value, ref error);
            }

            return isValid;
        }

        /// <summary>
        /// Performs no validation itself; whatever the control holds is copied, so ValidateInput
        /// has to be called first if only checked values should be stored.
        /// </summary>
        public void SaveInput()
        {
            _parameter.Value = Value;
        }
        
        /// <summary>
        /// Safe to call from a worker thread: when off the UI thread it re-enters itself through
        /// Invoke, which blocks until the UI thread has run it.
        /// </summary>
        public void SetFocus()
        {
            if (_primaryControl.InvokeRequired)
            {
                _primaryControl.Invoke(new ThreadStart(() => SetFocus()));
            }
            else
            {
                // Selecting all the text first means typing after focus replaces the old value
                // instead of appending to it.
                TextBox textbox = _primaryControl as TextBox;

                if (textbox != null)
                {
                    textbox.SelectAll();
                }

                _primaryControl.Focus();
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// _parameter is assigned first because the control factories and SetInputValue all switch
        /// on its Type, and the initial value is written last because it needs the primary control
        /// to exist.
        /// </summary>
        private void LoadControl(ConfigParameter parameter)
        {
            _parameter = parameter;

            _label = new Label();
            _label.AutoSize = true;
            _label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _label.Text = _parameter.DisplayName;

            // Label and input each get their own ToolTip carrying the parameter description, so
            // hovering either one shows the same text.
            ToolTip tooltip = new ToolTip();
            tooltip.SetToolTip(_label, _parameter.Description);

            _primaryControl = GetPrimaryControl();
            _primaryControl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            
            ToolTip tooltip2 = new ToolTip();
            tooltip2.SetToolTip(_primaryControl, _parameter.Description);
            
            _secondaryControl = GetSecondaryControl();

            // Starts the control from the parameter's stored value, which is also what the
            // machine-key handlers restore when a choice is rejected.
            SetInputValue(_parameter.Value);
        }

        /// <summary>
        /// Writes a value into the primary control according to the parameter type; it never
        /// touches the parameter itself.
        /// </summary>
        protected void SetInputValue(string value)
        {
            switch (_parameter.Type)
            {
                // The value argument is not read for Bool: the checkbox takes the parameter's
                // stored value from ToObjectType, and the cast needs that to be a boxed bool.
                case "Bool":
                    (_primaryControl as CheckBox).Checked = (bool)_parameter.ToObjectType();
                    return;

                case "String":
                case "Integer":
                case "Decimal":
                case "Password":
                case "Folder":
                case "File":
                case "Server":
                case "DataServer":
                default:                
                    // The exact type check means a primary control that is not a plain TextBox,
                    // such as one a subclass returns from GetPrimaryControl, is left unchanged.
                    if (_primaryControl.GetType().Equals(typeof(TextBox)))
                    {
                        (_primaryControl as TextBox).Text = value;
                    }

                    return;
            }
        }

        /// <summary>
        /// Returns the control's current value as text; every type that is not Bool, including
        /// MachineKey, falls to the text box branch.
        /// </summary>
        protected virtual string GetInputValue()
        {
            switch (_parameter.Type)
            {
                // bool.ToString yields "True" or "False", which bool.TryParse in ValidateBool
                // accepts, so a Bool parameter always passes its own validation.
                case "Bool":
                    return (_primaryControl as CheckBox).Checked.ToString();

                case "String":
                case "Integer":
                case "Decimal":
                case "Password":
                case "Folder":
                case "File":
                case "Server":
                case "DataServer":
                default:                
                    if (_primaryControl.GetType().Equals(typeof(TextBox)))
                    {
                        return (_primaryControl as TextBox).Text;
                    }

                    return string.Empty;
            }
        }

        /// <summary>
        /// Every type except Bool gets a text box, and Password's is masked; unknown types and
        /// MachineKey take the default branch.
        /// </summary>
        protected virtual Control GetPrimaryControl()
        {
            switch (_parameter.Type)
            {
                case "Bool":
                    return new CheckBox();

                // The masking set here is what the show-password checkbox later turns off and on
                // again.
                case "Password":
                    return new TextBox { UseSystemPasswordChar = true };

                case "String":
                case "Integer":
                case "Decimal":
                case "Folder":
                case "File":
                case "Server":
                case "DataServer":
                default:
                    return new TextBox();
            }
        }

        /// <summary>
        /// Always returns a panel, which stays empty for String, Integer, Decimal, Bool, Server,
        /// DataServer and unknown types, so the result is never null.
        /// </summary>
        protected virtual Control GetSecondaryControl()
        {
            Panel panel = CreatePanel();

            Button button;
            switch (_parameter.Type)
            {
                case "Folder":
                    button = CreateBrowseButton(new EventHandler(FolderButton_Click));
                    panel.Controls.Add(button);
                    break;

                case "File":
                    button = CreateBrowseButton(new EventHandler(FileButton_Click));
                    panel.Controls.Add(button);
                    break;

                case "Password":
                    // Starts unchecked, matching the masked text box; checking it reveals the
                    // password.
                    var checkbox = CreateCheckBox(ControlResource[ResourceSettings.PasswordCheckBoxText], new EventHandler(PasswordCheckBox_CheckChanged));
                    panel.Controls.Add(checkbox);
                    break;

                case "MachineKey":
                    panel.Controls.Add(GetMachineKeyControl());
                    break;
            }

            return panel;
        }

        /// <summary>
        /// A 1x1 size with GrowAndShrink auto-sizing lets an empty panel take almost no space and
        /// grow to fit the buttons added to it.
        /// </summary>
        protected Panel CreatePanel()
        {
            return new Panel
            {
                Width = 1,
                Height = 1,
                Padding = Padding.Empty,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Anchor = AnchorStyles.Left,
                Dock = DockStyle.Fill
            };
        }

        /// <summary>
        /// Shared setup for open and save dialogs; the filter starts as a single all-files entry
        /// that SelectFile may prefix.
        /// </summary>
        private void InitFileDialog(FileDialog fileDialog)
        {
            fileDialog.Title = _parameter.Description;
            fileDialog.CheckPathExists = true;
            fileDialog.AddExtension = true;
            fileDialog.RestoreDirectory = true;
            fileDialog.Filter = "All files (*.*)|*.*";
        }

        /// <summary>
        /// Seeds the dialog from the current text, so "C:\keys\mk.xml" opens in "C:\keys" with
        /// "mk.xml" preselected; an empty box leaves the dialog defaults.
        /// </summary>
        private bool RunFileDialog(FileDialog fileDialog)
        {
            string currentValue = GetInputValue();
            if (!string.IsNullOrEmpty(currentValue))
            {
                fileDialog.InitialDirectory = Path.GetDirectoryName(currentValue);
                fileDialog.FileName = Path.GetFileName(currentValue);
            }

            // Only Cancel counts as a refusal; any other result writes the chosen name into the
            // control, but not into the parameter.
            if (fileDialog.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            SetInputValue(fileDialog.FileName);

            return true;
        }

        /// <summary>
        /// Opens a single-selection file picker and returns true when a file was chosen and written
        /// into the control.
        /// </summary>
        protected bool SelectFile()
        {
            var fileD = new OpenFileDialog { };
            InitFileDialog(fileD);
            fileD.Multiselect = false;

            var textbox = PrimaryControl as TextBox;
            if (textbox != null)
            {
                // The current text's extension becomes an extra filter ahead of all files:
                // "C:\cfg\key.xml" gives "XML files (*.xml)|*.xml|All files (*.*)|*.*".
                string extension = Path.GetExtension(textbox.Text);
                if (!string.IsNullOrEmpty(extension))
                {
                    extension = extension.TrimStart('.');
                    fileD.Filter = string.Format("{0} files (*.{1})|*.{1}|{2}", extension.ToUpper(), extension, fileD.Filter);
                }
            }
            return RunFileDialog(fileD);
        }

        /// <summary>
        /// Uses the same seeding and result handling as SelectFile, but with no extension filter
        /// added.
        /// </summary>
        protected bool SaveFile()
        {
            var saveD = new SaveFileDialog { };
            InitFileDialog(saveD);
            return RunFileDialog(saveD);
        }

        /// <summary>
        /// Starts the folder browser at the current text and, unless cancelled, writes the chosen
        /// folder back into the control.
        /// </summary>
        private bool SelectFolder()
        {
            var browserD = new FolderBrowserDialog
            {
                Description = _parameter.Description,
                SelectedPath = GetInputValue(),
                ShowNewFolderButton = true
            };

            if (browserD.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            SetInputValue(browserD.SelectedPath);

            return true;
        }

        /// <summary>
        /// Builds the generate and browse buttons for a MachineKey parameter and records the
        /// generator path that GetMachineKeyStartInfo later reuses, so it must run before any
        /// generate click.
        /// </summary>
        private Control GetMachineKeyControl()
        {
            Panel panel = CreatePanel();
            Button button = CreateGenerateMachineKeyButton();

            // With a release path set, the resource value is joined onto it; without one, the bare
            // resource value is resolved against the current directory.
            if (!string.IsNullOrEmpty(_installController.Config.ReleasePath))
            {
                pathToMachineKeyGenerator = Path.Combine(_installController.Config.ReleasePath, ControlResource[ResourceSettings.MachineKeyExecutable]);
            }
            else
            {
                pathToMachineKeyGenerator = ControlResource[ResourceSettings.MachineKeyExecutable];
            }

            // The file is checked only once, when the control is built; if it appears or
            // disappears later, the button state does not change.
            button.Enabled = File.Exists(pathToMachineKeyGenerator);

            panel.Controls.Add(button);
            panel.Controls.Add(CreateBrowseButton(new EventHandler(MachineKeyBrowseButton_Click)));

            return panel; 
        }

        /// <summary>
        /// Builds the start settings for the generator using the path stored by
        /// GetMachineKeyControl, with a matching working directory.
        /// </summary>
        private ProcessStartInfo GetMachineKeyStartInfo()
        {
            var info = new ProcessStartInfo();
            info.FileName = pathToMachineKeyGenerator;
            if (!string.IsNullOrEmpty(_installController.Config.ReleasePath))
            {
                info.WorkingDirectory = _installController.Config.ReleasePath;
            }
            else
            {
                info.WorkingDirectory = Directory.GetCurrentDirectory();
            }            
            info.ErrorDialog = false;
            info.CreateNoWindow = true;
            // Redirecting output requires UseShellExecute to be false; the click handler reads all
            // of this output and saves it as the key file.
            info.RedirectStandardOutput = true;
            info.UseShellExecute = false;

            return info;
        }

        /// <summary>
        /// Dispatches on Type; String, Password and any unrecognized type only need to be
        /// non-empty.
        /// </summary>
        protected virtual bool ValidateInputHandler(string value, ref string error)
        {
            switch (_parameter.Type)
            {
                case "Integer":
                    return ValidateInteger(value, ref error);

                case "Decimal":
                    return ValidateDecimal(value, ref error);

                case "Bool":
                    return ValidateBool(value, ref error);

                case "DataServer":
                    return ValidateDatabaseConnection(value, ref error);

                case "File":
                    return ValidateFile(value, ref error);

                case "Folder":
                    return ValidateFolder(value, ref error);

                case "Server":
                    return ValidateServer(value, ref error);

                case "MachineKey":
                    return ValidateMachineKey(value, ref error);

                case "String":
                case "Password":
                default:
                    return ValidateString(value, ref error);
            }
        }

        /// <summary>
        /// Pings the text as a host name or address; an unsuccessful status or any exception, such
        /// as an unresolvable name, asks the user whether to accept the value anyway.
        /// </summary>
        private bool ValidateServer(string value, ref string error)
        {
            try
            {
                Ping ping = new Ping();
                PingReply reply = ping.Send(value);
                if (reply.Status != IPStatus.Success)
                {
                    error = string.Format("Could not Ping server: {0}.\nError: {1}", value, reply.Status);

                    // Answering Yes returns true even though error has already been replaced, so
                    // the caller sees a passing value alongside a failure message.
                    if (MessageBox.Show(string.Format("Could not ping server {0}. Would you like to continue?", value), "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                // Only reached on Success, so this always returns true.
                return reply.Status == IPStatus.Success;
            }
            catch
            {
                error = string.Format("Could not Ping server: {0}.", value);

                if (MessageBox.Show(string.Format("Could not ping server {0}. Would you like to continue?", value), "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Checks only the path's form: "data\logs" fails as not rooted, and the folder does not
        /// have to exist.
        /// </summary>
        private bool ValidateFolder(string value, ref string error)
        {
            if (!Path.IsPathRooted(value))
            {
                error = string.Format("Path is not rooted: {0}", value);
                return false;
            }

            // Reports the first invalid character found, not all of them.
            int indexError = value.IndexOfAny(Path.GetInvalidPathChars());
            if (indexError >= 0)
            {
                error = string.Format("Path has invalid character: {0}", value[indexError]);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parses using the current culture; values outside the Int32 range, such as "3000000000",
        /// fail.
        /// </summary>
        private bool ValidateInteger(string value, ref string error)
        {
            int result;
            bool isValid = int.TryParse(value, out result);

            if (!isValid)
            {
                error = string.Format("Could not parse integer {0}", value);
            }

            return isValid;
        }

        /// <summary>
        /// Parses using the current culture, so which separators are accepted depends on the
        /// machine's settings.
        /// </summary>
        private bool ValidateDecimal(string value, ref string error)
        {
            decimal result;
            bool isValid = decimal.TryParse(value, out result);

            if (!isValid)
            {
                error = string.Format("Could not parse decimal {0}", value);
            }

            return isValid;
        }

        /// <summary>
        /// Accepts "True" or "False" in any letter case, which covers both outputs of a checkbox.
        /// </summary>
        private bool ValidateBool(string value, ref string error)
        {
            bool result;
            bool isValid = bool.TryParse(value, out result);

            if (!isValid)
            {
                error = string.Format("Could not parse boolean {0}", value);
            }

            return isValid;
        }

        /// <summary>
        /// Only null or empty text fails; a value made of spaces passes.
        /// </summary>
        private bool ValidateString(string value, ref string error)
        {
            bool isValid = !string.IsNullOrEmpty(value);

            if (!isValid)
            {
                error = "String is empty, but a value is required";
            }

            return isValid;
        }

        /// <summary>
        /// Passes the raw text to the data controller and treats false as a failed connection.
        /// </summary>
        private bool ValidateDatabaseConnection(string value, ref string error)
        {
            bool result = DataController.ValidateDatabaseConnection(value);

            if (!result)
            {
                error = string.Format("Could not open connection to database '{0}'.", value);
            }

            return result;
        }

        /// <summary>
        /// File.Exists returns false rather than throwing for empty, malformed or inaccessible
        /// paths, so each of those ends up with this message.
        /// </summary>
        private bool ValidateFile(string value, ref string error)
        {
            bool result = File.Exists(value);

            if (!result)
            {
                error = string.Format("File {0} does not exist", value);
            }

            return result;
        }

        /// <summary>
        /// Treats the value as a path to an XML file and accepts it only if the file loads and its
        /// root element is named machinekey in any letter case.
        /// </summary>
        private bool ValidateMachineKey(string value, ref string error)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                // With no resolver set, external DTDs and entities are not fetched while the file
                // loads.
                document.XmlResolver = null;
                document.Load(value);

                if (document.DocumentElement.Name.ToLower() != "machinekey")
                {
                    // Thrown so that a wrong root element leads to the same catch and message as a
                    // file that cannot be read or parsed.
                    throw new Exception("Invalid machine key");
                }

                return true;
            }
            catch
            {
                error = "The specified file does not contain a valid Machine Key";
                return false;
            }
            
        }

        private Button CreateGenerateMachineKeyButton()
        {
            return CreateButton(ControlResource[ResourceSettings.GenerateMachineKeyButtonText], new EventHandler(GenerateMachineKeyButton_Click));
        }

        protected Button CreateBrowseButton(EventHandler eventHandler)
        {
            return CreateButton(ControlResource[ResourceSettings.BrowseButtonText], eventHandler);
        }

        /// <summary>
        /// Each call builds a new auto-sized button with the shared left-docked layout and wires
        /// the supplied click handler.
        /// </summary>
        protected Button CreateButton(string text, EventHandler eventHandler)
        {
            var button = new Button();
            InitControl(button);
            button.AutoSize = true;
            button.UseVisualStyleBackColor = false;
            button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            button.BackColor = SystemColors.Control;
            button.Text = text;
            // Subscribes the delegate's Invoke method, which runs the same handler that was passed
            // in.
            button.Click += eventHandler.Invoke;            

            return button;
        }

        /// <summary>
        /// Builds a left-docked checkbox that starts unchecked and wires the supplied handler to
        /// its CheckedChanged event.
        /// </summary>
        private CheckBox CreateCheckBox(string text, EventHandler eventHandler)
        {
            var checkBox = new CheckBox();
            InitControl(checkBox);
                        
            // This first Text assignment is replaced a few lines down, so the caption comes from
            // the text argument.
            checkBox.Text = string.Empty;
            checkBox.Checked = false;
            checkBox.UseVisualStyleBackColor = false;
            checkBox.BackColor = Color.White;
            checkBox.Text = text;
            checkBox.TextAlign = ContentAlignment.MiddleRight;
            checkBox.CheckedChanged += eventHandler.Invoke;
            checkBox.Margin = new Padding(0, 0,0 ,0);
            checkBox.Dock = DockStyle.Left;

            return checkBox;
        }

        /// <summary>
        /// Docking left with no margin makes controls added to the same panel sit side by side
        /// against its left edge.
        /// </summary>
        private void InitControl(Control control)
        {
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            control.Margin = new Padding(0, 0, 0, 0);
            control.Dock = DockStyle.Left;
        }


        #endregion


        #region Event Handlers

        private void FileButton_Click(object sender, EventArgs e)
        {
            this.SelectFile();
        }

        private void FolderButton_Click(object sender, EventArgs e)
        {
            this.SelectFolder();
        }

        /// <summary>
        /// Checking the box turns masking off and unchecking turns it back on; the type and cast
        /// checks make it do nothing for other controls.
        /// </summary>
        private void PasswordCheckBox_CheckChanged(object sender, EventArgs e)
        {
            if (_parameter.Type == "Password")
            {
                var pwdControl = _primaryControl as TextBox;
                var checkBox = sender as CheckBox;

                if (pwdControl != null && checkBox != null)
                {
                    pwdControl.UseSystemPasswordChar = !checkBox.Checked;
                }
            }
        }

        /// <summary>
        /// After a file is picked, ValidateInput runs on it and an invalid choice is replaced by
        /// the parameter's last saved value; the error text is not shown.
        /// </summary>
        private void MachineKeyBrowseButton_Click(object sender, EventArgs e)
        {
            string error = string.Empty;

            if (SelectFile())
            {
                // For a nullable parameter validation is skipped, so any picked file stays in the
                // text box.
                if (!ValidateInput(out error))
                {
                    SetInputValue(_parameter.Value);
                }
            }
        }

        /// <summary>
        /// Asks where to save, runs the generator and writes its standard output to that file;
        /// cancelling restores the saved value.
        /// </summary>
        private void GenerateMachineKeyButton_Click(object sender, EventArgs e)
        {
            // If the save dialog is cancelled, the text box is reset to the parameter's saved
            // value.
            if (!SaveFile())
            {
                SetInputValue(_parameter.Value);
                return;
            }

            var processStartInfo = GetMachineKeyStartInfo();

            try
            {
                // The chosen path is passed through the EvvaDex path extensions before the file is
                // written, and any exception they raise is caught below.
                var machineKeyGenerator = Process.Start(processStartInfo);
                File.WriteAllText(GetInputValue().ThrowIfNotValidFilePath().Sanitize(ParameterInputType.FilePath), machineKeyGenerator.StandardOutput.ReadToEnd());
                // Reading to the end before waiting drains the redirected output, so a full pipe
                // cannot stall the child; the wait is capped at 30000 ms, which is 30 seconds.
                machineKeyGenerator.WaitForExit(30000);
                if (!machineKeyGenerator.HasExited)
                {
                    throw new Exception(string.Format("A timeout occurred while generating machine key."));
                }
            }
            catch (Exception ex)
            {
                // On any failure the text box keeps the chosen path even though the key file may
                // not have been written.
                MessageBox.Show(string.Format("Could not generate machine key:{0}{1}", Environment.NewLine, ex.Message), "Generate Machine Key", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        #endregion
        
        #region Variables
        
        Control _primaryControl;
        Control _secondaryControl;
        Label _label;
        /// <summary>
        /// Protected so that subclass overrides of the factory and validation methods can switch on
        /// the parameter's Type.
        /// </summary>
        protected ConfigParameter _parameter;
        InstallUIController _installController;
        ControlResource _controlResource;
        #endregion

        /// <summary>
        /// Set only by GetMachineKeyControl; it stays empty for every other parameter type.
        /// </summary>
        string pathToMachineKeyGenerator = string.Empty;

        /// <summary>
        /// Keys read through the ControlResource indexer to get button texts and the generator
        /// executable name.
        /// </summary>
        internal static class ResourceSettings
        {
            public const string ControlName = "ConfigurationInputHandler";
            public const string PasswordCheckBoxText = "PasswordCheckBoxText";
            public const string BrowseButtonText = "BrowseButtonText";
            public const string GenerateMachineKeyButtonText = "GenerateMachineKeyButtonText";
            public const string MachineKeyExecutable = "MachineKeyExecutable";
        }
    }
}
