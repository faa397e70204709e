/*
 * Entry point that picks a console install or the wizard. ParseArguments scans the arguments first
 * and fills the static silent-mode flag and the SilentInstaller's config path, so it must run
 * before Initialize. In silent mode the installer runs every component, copies the install log to
 * the console and sets exit code 1 on an exception or a failed component. Otherwise it applies an
 * optional SQL timeout and runs the form. Both paths then save the results file if it holds any
 * results, and exit with the code.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Syrinex.Install;

namespace DirectInstaller
{
    internal static class Program
    {
        /// <summary>
        /// Created at type load, so ParseArguments can set ConfigFilePath on it before Main calls
        /// Initialize.
        /// </summary>
        private static SilentInstaller _silentInstaller = new SilentInstaller();
        private static bool _silentMode = false;

        [STAThread]
        static void Main(string[] args)
        {
            int returnCode = 0;
            ParseArguments(args);

            if (_silentMode)
            {
                try
                {
                    // Receives the full argument list again so that name:value arguments can set
                    // config parameters.
                    _silentInstaller.Initialize(args);
                    _silentInstaller.StartInstall();

                    // Read the log file and write out all of the lines to the Console
                    string logFilePath = InstallLogger.LogFilePath;
                    // Replays the log written during the install to the console.
                    if (System.IO.File.Exists(logFilePath))
                    {
                        foreach (string line in System.IO.File.ReadAllLines(logFilePath))
                        {
                            System.Console.WriteLine(line);
                        }
                    }

                    // A component that failed also turns into exit code 1.
                    if (_silentInstaller.ComponentFailed)
                    {
                        returnCode = 1;
                    }
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.ToString());
                    // Any exception during initialization or install also yields exit code 1.
                    returnCode = 1;
                }
            }
            else // Normal UI install
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                MainForm mainForm = new MainForm();
                string sqlCommandTimeoutString = System.Configuration.ConfigurationManager.AppSettings["SqlCommandTimeout"];
                // Applied only when the setting parses as an int. For example, "120" sets 120,
                // while "abc" or an empty value leaves the engine's default in place.
                if (string.IsNullOrEmpty(sqlCommandTimeoutString) == false)
                {
                    int seconds = 0;
                    if (int.TryParse(sqlCommandTimeoutString, out seconds))
                    {
                        // Set before Application.Run, so it is in effect for the whole wizard
                        // session.
                        mainForm.Controller.Engine.DataController.SqlCommandTimeout = seconds;
                    }
                }

                Application.Run(mainForm);
            }

            // Write the results file to determine success
            try
            {
                // The results file is written only if at least one result was recorded. Errors
                // while saving are swallowed so that they never change the exit code.
                if (InstallLogResultsFile.Instance.InstallResults.Count > 0)
                {
                    InstallLogResultsFile.Instance.EndTime = DateTime.Now;

                    // Write the file...
                    InstallLogResultsFile.Instance.Save();
                }
            }
            catch (Exception)
            {
                // Squelch ...
            }

            // Ends the process with 0 for success or 1 for failure in silent mode. The UI path
            // always returns 0.
            Environment.Exit(returnCode);
        }

        /// <summary>
        /// Each argument is lower-cased before it is checked, so matches ignore case and the stored
        /// config path is lower case too.
        /// </summary>
        static void ParseArguments(string[] args)
        {
            InstallLogger.Log("Parsing Arguments", TraceEventType.Information);
            // Just look for anything contining the word noui anywhere in the args
            for (int i = 0; i < args.Length; i++)
            {
                // Set to lower case for easier comparisons...
                string arg = args[i].ToLower();
                // Matches "noui" anywhere in an argument. For example, "/NoUI" and "-noui" both
                // turn on silent mode.
                if (arg.Contains("noui"))
                {
                    _silentMode = true;
                    InstallLogger.Log("Running in silent mode", TraceEventType.Information);
                }
                // Check for PathToConfigFile
                if (arg.StartsWith("pathtoconfigfile"))
                {
                    // Parameter passing mechanism is PathToConfigFile:<filename>
                    // Start after PathToConfigFile: (17 chars)
                    _silentInstaller.ConfigFilePath = arg.Substring(17, arg.Length - 17);
                    // For example, "PathToConfigFile:C:\Cfg.xml" stores "c:\cfg.xml", because the
                    // 16-letter name plus its separator is skipped.
                    InstallLogger.Log(string.Format("Setting config file to use to {0}", _silentInstaller.ConfigFilePath)
                        , TraceEventType.Information);
                }
            }
        }
    }
}
