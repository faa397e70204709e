/*
 * Starts the branch client and runs its login and main-window cycle. Unless an isolation key is
 * given, it refuses to start when another process has the same name; with a key, it routes log
 * files and install settings to that key. It then loads install settings, creates missing
 * directories, sets up logging and tracing, and loops through login. Each pass builds a BranchForm
 * around a BranchManager, checks capture-engine compatibility and pending updates, applies title,
 * support mode and icon, and runs the form. A Retry result disposes the manager and starts another
 * login with a new one, while any other result ends the process.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

using Syrinex.Gui.Forms;
using Syrinex.Direct;
using Syrinex.Direct.Client;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Branch.App.Properties;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using LogicaCMG.EnterpriseLibraryExtensions.Logging.Configuration;

namespace Syrinex.Direct.Branch
{
	static class Program
    {
        /// <summary>
        /// Read once in Main and handed to the login screen, the first manager and each main form's
        /// capture control.
        /// </summary>
        public static Image SplashImage;
        /// <summary>
        /// Set in Main before ReadSplashImage and GetNewManager read it; if reading fails the
        /// process exits with code 2 before either runs.
        /// </summary>
        private static BranchClientInstallSettings InstallSettings;

        /// <summary>
        /// Assigned in Main before InitializeTracing, which reads EnableLogging from it.
        /// </summary>
        public static IBranchAppSettings AppSettings { get; set; }

		[STAThread]
		public static void Main(string[] cmdlineArgs)
		{
			Application.EnableVisualStyles();

            var args = CommandLineArguments.FromArray(cmdlineArgs);
            if (!args.IsIsolated)
            {
                // The count includes this process, so a result above one means another copy with
                // the same process name is already running.
                if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
                {
                    GenericMessageBox.Show(Resources.ApplicationRunningMessage, Resources.ApplicationRunningHeaderMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(1);
                }
            }
            else
            {
                // Puts each rolling log file in a subfolder named by the isolation key, so
                // C:\Logs\branch.log with key K becomes C:\Logs\K\branch.log. Both delegates must
                // be set before the log writer is created below.
                RollingFileTraceListenerData.GetFileName = fileName => Path.Combine(Path.GetDirectoryName(fileName), args.IsolationKey, Path.GetFileName(fileName));
                RollingXmlTraceListenerData.GetFileName = fileName => Path.Combine(Path.GetDirectoryName(fileName), args.IsolationKey, Path.GetFileName(fileName));
            }

            // Both are registered before any Auditor event can reach
            // ExceptionPolicy.HandleException in Auditor_ErrorOccurred.
            Logger.SetLogWriter(new LogWriterFactory().Create(), true);
            ExceptionPolicy.SetExceptionManager(new ExceptionPolicyFactory().CreateManager(), true);

            try
            {
                // An isolated instance gets the same settings passed through Isolate with its key.
                InstallSettings = args.IsIsolated ?
                    BranchConfigurationRepository.ReadInstallSettings().Isolate(args.IsolationKey) :
                    BranchConfigurationRepository.ReadInstallSettings();
            }
            catch
			{
                // Any failure while reading settings is reported as a missing configuration file,
                // and the process exits with code 2.
                GenericMessageBox.Show(Resources.BranchConfigFileMissing, Resources.ApplicationRunningHeaderMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(2);
            }

            // Only directories that do not exist are created; existing ones are left as they are.
            foreach (DirectoryInfo d in InstallSettings.GetDirectories().Where(d => !d.Exists))
                d.Create();

            AppSettings = new BranchAppSettingsReader();
            Syrinex.Direct.Branch.BranchUI.DisplayProperties.DefaultVirtualItemLocation = AppSettings.DefaultVirtualItemLocation;

			// Must follow the AppSettings assignment, because InitializeTracing reads
			// EnableLogging from it.
			InitializeTracing();
			Trace.WriteLine(String.Format("------------------------ Application Started {0} {1} ------------------------",DateTime.Now.ToLongTimeString(),DateTime.Now.ToShortDateString()),"Debug");
			Trace.WriteLine("Enter Program.Main()","Debug");
            BranchManager mgr = GetNewManager(AppSettings, InstallSettings);

            // The handler only writes a trace line; it does not keep the process from terminating.
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(Main_UnhandledException);

            SplashImage = ReadSplashImage();
            mgr.SplashImage = SplashImage;

            Syrinex.Direct.Client.CaptureManagerBase.DefaultWorkTypeName = "None";
            mgr.AutoParseTransactions = AppSettings.EnableTransactionSupport;

            // Each pass starts with a login; when PerformLogin returns false the loop ends and the
            // process exits.
            while (PerformLogin(mgr) == true)
            {
                // A virtual endorsement with no template name only produces a warning; the session
                // continues.
                if (mgr.Configs.BranchConfig.DeviceConfiguration.BOFDEndorsement == BOFDEndorsementType.Virtual &&
                    string.IsNullOrEmpty(mgr.Configs.BranchConfig.DeviceConfiguration.DeviceConfig.BOFDEndorsementTemplate.Name))
                {
                    GenericMessageBox.Show(Resources.UnableToInitializeVirtualEndorsement, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // The form is built before the checks below, and if either check fails the loop
                // breaks without showing it.
                BranchForm mainForm = new BranchForm(mgr);

                if (IsCompatibleWithCaptureEngine(mgr) == false)
                {
                    mgr.Dispose();
                    break;
                }

                if (UpdateCheck(mgr) == false)
                {
                    mgr.Dispose();
                    break;
                }

                mainForm.CaptureControl.SplashImage = SplashImage;
                ThreadHandle.SetInvokeControl(mainForm);
                try
                {
                    mainForm.Text = mgr.Configs.BranchConfig.BranchProfile.BranchClientSettings.ApplicationTitle;
                    // Item XML is deleted unless the settings ask to preserve it.
                    mgr.DeleteXCaptureItemXML = !AppSettings.PreserveXCaptureItemXML;
                    if(AppSettings.SupportMode)
                    {
                        mainForm.CaptureControl.EnableSupportMode();
                    }

                    // Either flag marks the title as support mode and shows the notice.
                    if(AppSettings.PreserveXCaptureItemXML | AppSettings.SupportMode)
                    {
                        mainForm.Text += " (Support Mode)";
                        GenericMessageBox.Show(Resources.RunningInSupportMode, "Support Mode Enabled", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    // A custom icon is used only when icon bytes are present and non-empty. A
                    // failure here or while setting the title falls into the empty catch, and the
                    // form keeps its defaults.
                    if (mgr.Configs.BranchConfig.BranchProfile.BranchClientSettings.ApplicationIconBytes != null && mgr.Configs.BranchConfig.BranchProfile.BranchClientSettings.ApplicationIconBytes.Length > 0)
                    {
                        Stream iconStream = new MemoryStream(mgr.Configs.BranchConfig.BranchProfile.BranchClientSettings.ApplicationIconBytes);
                        mainForm.Icon = new Icon(iconStream);

                        // Also sets the static icon used by DuplicateItemReviewForm.
                        Syrinex.Direct.Gui.Forms.DuplicateItemReviewForm.FormIcon = mainForm.Icon;
                    }

                }
                catch
                {
                    // Do Nothing, If app title is missing, this should not prevent
                    // the application from continuing and running.
                }
                
                try
                {
                    Application.Run(mainForm);
                }
                catch (System.Exception)
                {
                    throw;
                }


                // Retry means the user wants to log in again, so the old manager is disposed and a
                // new one built for the next pass; any other result ends the loop.
                if (mainForm.DialogResult != DialogResult.Retry)
                {
                    mgr.Dispose();
                    break;
                }
                else
                {
                    mgr.Dispose();
                    mgr = GetNewManager(AppSettings, InstallSettings);
                }
            }

			Trace.WriteLine("Exit Program.Main()","Debug");
            Trace.WriteLine(String.Format("------------------------ Application Stopped {0} {1} ------------------------",DateTime.Now.ToLongTimeString(),DateTime.Now.ToShortDateString()),"Debug");
			// Every path that leaves the loop reaches this exit with code 1.
			Environment.Exit(1);
        }

        private static bool PerformLogin(Syrinex.Direct.Branch.BranchManager mgr)
        {
            return ClientUI.PerformLogin(mgr, SplashImage);
        }

        private static void Main_UnhandledException(Object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
			Trace.WriteLine(((DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss.fff")) + 
                " (Main_UnhandledException) " + ex.ToString()), "Debug");
        }

        /// <summary>
        /// Returns false only when an update is available and the user answers No; otherwise
        /// startup continues.
        /// </summary>
        private static bool UpdateCheck(BranchManager mgr)
        {
            if (mgr.IsUpdateAvailable())
            {
                if (GenericMessageBox.Show(Resources.UpdateNotInstalledContinue, "Update Available", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsCompatibleWithCaptureEngine(BranchManager mgr)
        {
            // Reads the entry assembly's file version. When the attribute is missing or appears
            // more than once, the build counts as compatible.
            Assembly inAssy = Assembly.GetEntryAssembly();
            AssemblyFileVersionAttribute[] attributes = inAssy.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false) as AssemblyFileVersionAttribute[];

            if (attributes == null || attributes.Length != 1)
            {
                return true;
            }

            // The manager's adapter decides whether this version works with the capture engine; a
            // mismatch shows an error and stops startup.
            if(mgr.Adapter.IsVersionCompatible(attributes[0].Version) == false)
            {
                GenericMessageBox.Show(Resources.CaptureEngineVersionWrong, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        private static void InitializeTracing()
        {
            try
            {
                // With logging enabled, Auditor events are hooked and every existing trace
                // listener is replaced by a single BCTraceListener.
                if (AppSettings.EnableLogging)
                {
                    Auditor.EventLogTraceEvent += Auditor_EventLogTraceEvent;
                    Auditor.ExceptionLogged += Auditor_ErrorOccurred;
                    Trace.Listeners.Clear();
                    Trace.Listeners.Add(new BCTraceListener());
                }
                Trace.WriteLine("Initializing Branch tracing", "Information");
            }
            catch (Exception ex)
            {
                // On failure the error goes to the Windows event log under the source "Branch
                // Client" and to a message box. Trace listeners are then cleared, so later trace
                // writes reach no listener.
                var error = string.Format(Resources.UnableToInitializeLoggingMessageFormat, ex.Message);
                EventLog.WriteEntry("Branch Client", error, EventLogEntryType.Error);
                GenericMessageBox.Show(error, "Logging Initialization", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Auditor.EventLogTraceEvent -= Auditor_EventLogTraceEvent;
                Trace.Listeners.Clear();
            }
        }

        private static void Auditor_ErrorOccurred(object sender, Syrinex.Direct.EventArgs<System.Exception> e)
        {
            try
            {
                // Passes the exception to the "LogAndContinue" policy; if that handling throws,
                // the second exception is logged through Auditor.
                ExceptionPolicy.HandleException(e.EventData, "LogAndContinue");
            }
            catch (Exception ex)
            {
                Auditor.LogMessage("Error handling exception: " + ex.ToString());
            }
        }

        private static void Auditor_EventLogTraceEvent(string message, EventLogEntryType type)
        {
            Diagnostics.Trace(message, type);
        }

        private static Image ReadSplashImage()
        {
            try
            {
                // Uses BranchSplashImage.bin in the configuration path when it exists and is
                // non-empty. A missing, empty or unreadable file falls back to the embedded
                // DirectBranch image.
                string filePath = Path.Combine(InstallSettings.ConfigurationPath, "BranchSplashImage.bin");

                if (File.Exists(filePath))
                {
                    byte[] fileBytes = File.ReadAllBytes(filePath);
                    if (fileBytes == null || fileBytes.Length == 0)
                        return Syrinex.Direct.Branch.App.Properties.Resources.DirectBranch;

                    // Image.FromStream needs its stream to stay open for the image's lifetime, so
                    // the stream is not disposed here.
                    Stream fileStream = new MemoryStream(fileBytes);
                    return Image.FromStream(fileStream);
                }
                else
                {
                    return Syrinex.Direct.Branch.App.Properties.Resources.DirectBranch;
                }
            }
            catch
            {
            }

            return Syrinex.Direct.Branch.App.Properties.Resources.DirectBranch;
        }

        private static BranchManager GetNewManager(IBranchAppSettings settings, BranchClientInstallSettings installSettings)
        {
            // Copies only the install settings and the transaction flag into the new manager; Main
            // sets anything else it needs.
            BranchManager newMgr = new BranchManager()
            {
                InstallSettings = installSettings,
                AutoParseTransactions = settings.EnableTransactionSupport
            };

            return newMgr;
        }
	}
}
