/*
 * Finds SQL Server Reporting Services instances on the local machine through WMI, then deploys a
 * report component to the instance marked for publishing. The static constructor runs detection
 * once. It lists the RS instance names, queries MSReportServer_Instance in every version namespace
 * for each name, and merges the results into a static list with one entry per InstanceName. It
 * then fills in each entry's URLs, config file path and database name. An installer object reads
 * its parameters from Configuration, starts the ReportServer service and waits for the web service
 * to answer. It runs each executable action through ExecuteProcess, then applies config edits and
 * upgrade transforms through the UpgradeLogicController, which must be assigned through
 * UpgradeController before installing.
 */
using System;
// ReSharper disable AccessToDisposedClosure
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Management;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Ionic.Zip;
using System.Linq;
using System.ServiceProcess;

namespace Syrinex.Install
{
    public class ReportingServicesInstaller
    {
        /// <summary>
        /// Namespace templates: {0} is the machine name and {1} is an instance name from
        /// GetInstalledRSInstances. The 2005 template has no {1}, so DetectRsInstances queries it
        /// once, outside the per-instance loop.
        /// </summary>
        public const string WmiRsInstance2005Namespace = @"\\{0}\root\Microsoft\SqlServer\ReportServer\v9";
        public const string WmiRsInstance2008Namespace = @"\\{0}\root\Microsoft\SqlServer\ReportServer\RS_{1}\v10";
        public const string WmiRsInstance2012Namespace = @"\\{0}\root\Microsoft\SqlServer\ReportServer\RS_{1}\v11";
        public const string WmiRsInstance2014Namespace = @"\\{0}\root\Microsoft\SqlServer\ReportServer\RS_{1}\v12";
        public const string WmiRsInstance2016Namespace = @"\\{0}\root\Microsoft\SqlServer\ReportServer\RS_{1}\v13";
        public const string WmiRsInstance2019Namespace = @"\\{0}\root\Microsoft\SqlServer\ReportServer\RS_{1}\v15";
        
        public const string DefaultRsInstanceName = @"MSSQLSERVER";
        /// <summary>
        /// Shared by every installer object and filled by the static constructor. Entries are
        /// unique by InstanceName, and Initialize uses the first entry with UseForPublish set.
        /// </summary>
        private static readonly List<DetectedReportServer> _installedInstances;

        /// <summary>
        /// Initialize fills every field here except the two report paths, which are set through
        /// PathToReportsRoot and PathToReportFiles.
        /// </summary>
        private string _reportServerInstancePath = string.Empty, _reportServerBinPath = string.Empty, _reportServerUrl = string.Empty, _pathToReportsRoot = string.Empty, _pathToReportFiles = string.Empty, _reportServerName= string.Empty, _dbServiceUser=string.Empty, _instanceName = string.Empty;
        /// <summary>
        /// Both buffers are static so the static data handlers can reach them. Each ExecuteProcess
        /// call replaces them with new empty builders.
        /// </summary>
        private static StringBuilder s_consoleOutput;
        private static StringBuilder s_consoleError;
        private Configuration _configuration;
        private UpgradeLogicController _logicController;

        public static List<DetectedReportServer> InstalledInstances
        {
            get { return _installedInstances; }
        }

        /// <summary>
        /// Runs once, before the class is first used, so the instance list reflects the machine at
        /// that moment unless DetectRsInstances is called again.
        /// </summary>
        static ReportingServicesInstaller()
        {
            _installedInstances = new List<DetectedReportServer>();
            DetectRsInstances(DefaultRsInstanceName);
        }

        /// <summary>
        /// Returns the part of each object name after its first three characters, skipping "v9".
        /// For example, "RS_SSRS" becomes "SSRS". Any exception, including a name shorter than
        /// three characters, discards everything found so far and returns an empty list.
        /// </summary>
        private static List<string> GetInstalledRSInstances()
        {
            try
            {
                // The timeout comes from the WmiConnectionTimeoutSeconds app setting and defaults
                // to 30 when that setting is missing or empty. A non-numeric value throws and ends
                // in the catch below.
                var wmiConnectionTimeout = string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["WmiConnectionTimeoutSeconds"]) ? 30 : Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["WmiConnectionTimeoutSeconds"]);
                var options = new ConnectionOptions { Authentication = AuthenticationLevel.PacketPrivacy, Timeout = new TimeSpan(0, 0, wmiConnectionTimeout) };

                var path =
                    new ManagementScope(string.Format(@"\\{0}\root\Microsoft\SqlServer\ReportServer",
                        Environment.MachineName), options);

                // Connect throws when the ReportServer namespace does not exist. The catch turns
                // that into an empty list.
                path.Connect();
                var searcher = new ManagementObjectSearcher(path, new ObjectQuery("Select * from __SystemClass"));
                var instances = new List<string>();

                foreach (ManagementObject wmiObject in searcher.Get())
                {
                    if (!wmiObject.GetPropertyValue("name").ToString().Equals("v9"))
                    {
                        var instanceName = wmiObject.GetPropertyValue("name").ToString().Substring(3);
                        instances.Add(instanceName);
                        InstallLogger.Log(string.Format("Added rs instance {0}", instanceName), TraceEventType.Verbose);
                    }
                }

                return instances;
            }
            catch (Exception e)
            {
                //Catching here just because this probably will fail on machines that dont have report services at all.
                InstallLogger.Log(string.Format("No report server instances found. Exception: {0}", e), TraceEventType.Verbose);

                return new List<string>();
            }
        }

        /// <summary>
        /// Each probe returns null on failure, and AddIfNotNullOrEmpty drops null or empty results,
        /// so only namespaces that exist and hold instances are kept. For one instance name, five
        /// versioned namespaces are tried. An exception stops further probing, but the collections
        /// gathered so far still reach BuildInstalledReportServersList.
        /// </summary>
        public static void DetectRsInstances(string instanceName)
        {
            var managementObjectCollections = new List<ManagementObjectCollection>();

            try
            {
                managementObjectCollections.AddIfNotNullOrEmpty(GetManagementObjectInstances(string.Format(WmiRsInstance2005Namespace, Environment.MachineName), "MSReportServer_Instance"));

                foreach (var sqlInstanceName in GetInstalledRSInstances())
                {
                    InstallLogger.Log(string.Format("Testing rs instance {0}", sqlInstanceName), TraceEventType.Verbose);

                    managementObjectCollections.AddIfNotNullOrEmpty(GetManagementObjectInstances(string.Format(WmiRsInstance2008Namespace, Environment.MachineName, sqlInstanceName), "MSReportServer_Instance"));
                    managementObjectCollections.AddIfNotNullOrEmpty(GetManagementObjectInstances(string.Format(WmiRsInstance2012Namespace, Environment.MachineName, sqlInstanceName), "MSReportServer_Instance"));
                    managementObjectCollections.AddIfNotNullOrEmpty(GetManagementObjectInstances(string.Format(WmiRsInstance2014Namespace, Environment.MachineName, sqlInstanceName), "MSReportServer_Instance"));
                    managementObjectCollections.AddIfNotNullOrEmpty(GetManagementObjectInstances(string.Format(WmiRsInstance2016Namespace, Environment.MachineName, sqlInstanceName), "MSReportServer_Instance"));
                    managementObjectCollections.AddIfNotNullOrEmpty(GetManagementObjectInstances(string.Format(WmiRsInstance2019Namespace, Environment.MachineName, sqlInstanceName), "MSReportServer_Instance"));
                }
            }
            catch (Exception e)
            {
                InstallLogger.Log(string.Format("Error detecting report server instances. Exception: {0}", e), TraceEventType.Verbose);
            }

            // Runs even when detection threw, so a partial result still populates the list.
            BuildInstalledReportServersList(managementObjectCollections.ToArray());
        }

        /// <summary>
        /// Copies InstanceName, ReportManagerUrl and ReportServerUrl from each WMI object, falling
        /// back to the GetReportServerUrls method when either URL is empty. Collections arrive in
        /// probe order: 2005 first, then v10 to v15 for each name. The first object seen for an
        /// instance name is the one kept.
        /// </summary>
        private static void BuildInstalledReportServersList(params ManagementObjectCollection[] rsInstances)
        {
            foreach (var rsInstanceCollection in rsInstances)
            {
                if (rsInstanceCollection != null)
                {
                    foreach (ManagementBaseObject managementObject in rsInstanceCollection)
                    {
                        var detectedReportServer = new DetectedReportServer
                        {
                            ParentNamespacePath = managementObject.ClassPath.NamespacePath
                        };

                        foreach (PropertyData propertyData in managementObject.Properties)
                        {
                            if (propertyData.Name == "InstanceName") {
                                detectedReportServer.InstanceName = propertyData.Value?.ToString();
                            }

                            if (propertyData.Name == "ReportManagerUrl") {
                                detectedReportServer.ReportManagerUrl = propertyData.Value?.ToString();
                            }

                            if (propertyData.Name == "ReportServerUrl") {
                                detectedReportServer.ReportServerWebServiceUrl = propertyData.Value?.ToString();
                            }
                        }

                        if (string.IsNullOrEmpty(detectedReportServer.ReportServerWebServiceUrl) || string.IsNullOrEmpty(detectedReportServer.ReportManagerUrl))
                        {
                            GetReportServerUrls((ManagementObject)managementObject, detectedReportServer);
                        }

                        // This also makes a second entry with a null InstanceName count as a
                        // duplicate, so it is skipped.
                        if (_installedInstances.All(r => r.InstanceName != detectedReportServer.InstanceName))
                        {
                            _installedInstances.Add(detectedReportServer);
                        }
                    }
                }
            }

            // Configuration is fetched for every entry in the list, including entries added by
            // earlier detection runs.
            foreach(var reportServer in _installedInstances)
                GetConfigurationForReportServer(reportServer);
        }

        /// <summary>
        /// The WMI method returns two parallel arrays, so URLs[i] belongs to ApplicationName[i]. It
        /// overwrites any URL already set, and if an application appears twice the later URL wins.
        /// On failure the error is logged and rs keeps whatever it already had.
        /// </summary>
        private static void GetReportServerUrls(ManagementObject instance, DetectedReportServer rs)
        {
            try
            {
                var urlsOutput = instance.InvokeMethod("GetReportServerUrls", null, null);
                var applications = (string[])urlsOutput["ApplicationName"];
                var urls = (string[])urlsOutput["URLs"];

                for (var i = 0; i < applications.Length; i++)
                {
                    if (applications[i] == "ReportManager") {
                        rs.ReportManagerUrl = urls[i];
                    }

                    if (applications[i] == "ReportServerWebService") {
                        rs.ReportServerWebServiceUrl = urls[i];
                    }
                }
            }
            catch (Exception e)
            {
                InstallLogger.Log(string.Format("Could not execute method {0} for report server instance {1}. Exception: {2}", "GetReportServerUrls", rs.InstanceName, e), TraceEventType.Verbose);
            }
        }

        /// <summary>
        /// Reads PathName into ConfigFilePath, which Initialize later turns into the instance
        /// folder, and reads DatabaseName. Only settings whose InstanceName equals this server's
        /// contribute. A null collection, or a setting without an InstanceName property, throws
        /// inside the try and is logged.
        /// </summary>
        private static void GetConfigurationForReportServer(DetectedReportServer reportServer)
        {
            try
            {
                foreach (ManagementObject instance in GetManagementObjectInstances(reportServer.AdminNamespacePath, "MSReportServer_ConfigurationSetting"))
                {
                    // Get refreshes the object from WMI before its properties are read.
                    instance.Get();
                    var properties = instance.Properties;

                    // Equals(object, object) compares the property value with the instance name by
                    // value, so string contents decide the match.
                    if (Equals(properties.OfType<PropertyData>().First(p => string.Equals(p.Name, "InstanceName")).Value, reportServer.InstanceName)) {
                        foreach (var property in properties) {
                            if (string.Equals(property.Name, "PathName") && property.Value!=null) {
                                reportServer.ConfigFilePath = property.Value.ToString();
                            }

                            if (string.Equals(property.Name, "DatabaseName") && property.Value!=null) {
                                reportServer.DatabaseName = property.Value.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                InstallLogger.Log(string.Format("Could not get properties for reporting server instance {0}. Exception: {1}", reportServer.InstanceName, e), TraceEventType.Verbose);
            }
        }


        /// <summary>
        /// Returns every instance of the named class, or null on any failure such as a missing
        /// namespace, a missing class or a timeout, so callers must handle null.
        /// </summary>
        public static ManagementObjectCollection GetManagementObjectInstances(string wmiNamespace, string managementPath)
        {
            try
            {
                var wmiConnectionTimeout = string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["WmiConnectionTimeoutSeconds"]) ? 30 : Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["WmiConnectionTimeoutSeconds"]);
                var options = new ConnectionOptions {Authentication = AuthenticationLevel.PacketPrivacy, Timeout = new TimeSpan(0, 0, wmiConnectionTimeout)};
                var managementScope = new ManagementScope(wmiNamespace, options);

                managementScope.Connect();

                var path = new ManagementPath(managementPath);
                var getOptions = new ObjectGetOptions();
                var wmiClass = new ManagementClass(managementScope, path, getOptions);

                // Binding the class here makes a missing class throw inside this try rather than
                // later, when the caller enumerates the result.
                wmiClass.Get();

                return wmiClass.GetInstances();
            }
            catch (Exception e)
            {
                InstallLogger.Log(string.Format("Could not connect to wmi with namespace {0} and management path {1}. Exception: {2}", wmiNamespace, managementPath, e), TraceEventType.Verbose);
                return null;
            }
        }

        /// <summary>
        /// The first line reads through the Configuration property, which loads the configuration
        /// if needed, so the next two lines can use the _configuration field directly. First throws
        /// InvalidOperationException if no detected instance has UseForPublish set, and nothing
        /// here catches it. For example, a ConfigFilePath of
        /// D:\RS\ReportServer\rsreportserver.config gives an instance path of D:\RS\ReportServer
        /// and a bin path of D:\RS\ReportServer\Bin.
        /// </summary>
        private void Initialize()
        {
            _instanceName = Configuration.ReleaseDefinition.FindParameter("RsInstanceName").Value;
            _reportServerName = _configuration.ReleaseDefinition.FindParameter("ReportServerName").Value;
            _dbServiceUser = _configuration.ReleaseDefinition.FindParameter("WindowsUsername").Value;
            _reportServerUrl = _installedInstances.First(i => i.UseForPublish).ReportServerWebServiceUrl;
            _reportServerInstancePath = Path.GetDirectoryName(_installedInstances.First(i => i.UseForPublish).ConfigFilePath);
            _reportServerBinPath = Path.Combine(_reportServerInstancePath, @"Bin");

            // The real machine name replaces "localhost" so that service control and the account
            // prefix below use an actual host name.
            if (_reportServerName.Equals(@"localhost", StringComparison.CurrentCultureIgnoreCase)) {
                _reportServerName = Environment.MachineName;
            }

            // A user without a domain gets the server name as a prefix, so "svcRs" on server
            // "RS01" becomes "RS01\svcRs". A value that is empty or already qualified is left as
            // is.
            if (!_dbServiceUser.Contains("\\") && !string.IsNullOrEmpty(_dbServiceUser)) {
                _dbServiceUser= string.Format(@"{0}\{1}", _reportServerName, _dbServiceUser);
            }
        }

        public string PathToReportsRoot
        {
            get { 
                //The Reports Root needs to be a fully qualified path to use for upgrade mappings, etc.
                //We introduced an enhancement to allow a relative path to Reports Root in the XML file, and automatically converting it to a full path at runtime
                if (!Path.IsPathRooted(_pathToReportsRoot))
                {
                    // The resolved path is stored back into the field, so it is computed only
                    // once. For example, "Reports" with ReleasePath C:\Release becomes
                    // C:\Release\Reports, and an empty value becomes the ReleasePath itself. This
                    // reads the _configuration field rather than the property, so the
                    // configuration must already be loaded or assigned.
                    _pathToReportsRoot = Path.Combine(_configuration.ReleasePath, _pathToReportsRoot);
                }
                return _pathToReportsRoot;
            }
            set { _pathToReportsRoot = value; }
        }
        public string PathToReportFiles
        {
            get
            {
                //The Reports Folder needs to be a fully qualified path to use.  
                //We introduced an enhancement to allow a relative path to Reports in the XML file, and automatically converting it to a full path at runtime
                if (!Path.IsPathRooted(_pathToReportFiles))
                {
                    // Same resolution as PathToReportsRoot. A relative or empty value is combined
                    // with ReleasePath and the result is stored back in the field.
                    _pathToReportFiles = Path.Combine(_configuration.ReleasePath, _pathToReportFiles);
                }
                return _pathToReportFiles;
            }
            set { _pathToReportFiles = value; }
        }

        public Configuration Configuration
        {
            // Loads the configuration lazily on first access and reuses it afterwards.
            get { return _configuration ?? (_configuration = Configuration.LoadConfiguration()); }
            set
            {
                _configuration = value;
            }
        }
        
        /// <summary>
        /// Order: Initialize, a 5-second pause, then starting the ReportServer service, where any
        /// failure returns Failed. Next it checks that the web service responds, runs the
        /// executable actions, and finally applies config edits and transforms. When both
        /// ConfigFiles and Upgrades are non-empty, the transform result replaces the
        /// ModifyReportFiles result as the returned value.
        /// </summary>
        public InstallResults InstallReportingServicesComponent(Component component)
        {
            Initialize();
            Thread.Sleep(5000);
            try
            {
                Utility.ChangeWindowsServiceState(@"ReportServer", _reportServerName, AppPoolOrServiceActions.Start);
            }
            catch (Exception)
            {
                InstallLogger.Log(@" Unable to Start Reporting Services. Can not proceed!", TraceEventType.Error);
                return InstallResults.Failed;
            }

            InstallResults installResults;
            // Probes the ReportService2005.asmx endpoint under the detected web service URL. If
            // there is no response, it waits another 40 seconds and tries once more before giving
            // up.
            if (Utility.IsRespondingToPingRequest(_reportServerUrl + "/ReportService2005.asmx", 2))//service must be started
            {
                installResults = InstallReports(component);
            }
            else
            {
                //Wait for some additional time.
                Thread.Sleep(40000);
                if (Utility.IsRespondingToPingRequest(_reportServerUrl + "/ReportService2005.asmx", 2))
                {
                    installResults = InstallReports(component);
                }
                else
                {
                    InstallLogger.Log(@" Unable to communicate with Reporting Services. Can not proceed!", TraceEventType.Error);
                    return InstallResults.Failed;
                }
            }
            

            if (installResults == InstallResults.Success)
            {
                // These steps run only after every executable action succeeded.
                if (component.ConfigFiles.Count > 0) { installResults = ModifyReportFiles(component); }
                if (component.Upgrades.Count > 0) { installResults = TransformReportFiles(component); }
            }

            return installResults;
        }

        private InstallResults ModifyReportFiles(Component component)
        {
            // The parent of the Bin folder is the instance folder taken from ConfigFilePath.
            component.InstallDir = Directory.GetParent(_reportServerBinPath).ToString();
            // Any exception from CompleteNewInstall returns Warning rather than Failed, so the
            // overall install is not marked failed.
            try
            {
                UpgradeController.CompleteNewInstall(component);
                return InstallResults.Success;
            }
            catch (Exception)
            {
                InstallLogger.Log(@" Unable to Stop Reporting Services. Transforms Can not proceed!", TraceEventType.Error);
                return InstallResults.Warning;
            }
        }

        /// <summary>
        /// Stops the service before the transform and restarts it in the finally block, whether the
        /// transform succeeds or returns Warning. If the stop fails, the method returns before the
        /// try, so no restart is issued.
        /// </summary>
        private InstallResults TransformReportFiles(Component component)
		{
			try {
				Utility.ChangeWindowsServiceState(@"ReportServer", _reportServerName, AppPoolOrServiceActions.Stop);
			} catch (Exception) {
				InstallLogger.Log(@" Unable to Stop Reporting Services. Transforms Can not proceed!", TraceEventType.Error);
				return InstallResults.Failed;
			}

		    try
			{
                //Found the the machine can process our secondary transforms actions quicker then the report server can release the files. Changing the folder name allows for the upgrades to proceed in lockstep with each action being complete 
                var pathToMigrationFilesSwitch = _logicController.PathToMigrationFiles;

                // Points the controller at the reports root for this upgrade. The previous value
                // saved just above is put back once both upgrade calls succeed.
                _logicController.PathToMigrationFiles = PathToReportsRoot;
                
                // A new GUID on every run gives each transform pass its own upgrade code.
                component.InstallPackage.UpgradeCode = Guid.NewGuid().ToString();

                component.InstallDir = Directory.GetParent(_reportServerBinPath).ToString();
                _logicController.StartUpgrade(component, "0.0.0.0");
		        _logicController.FinishUpgrade(component, "0.0.0.0");

                _logicController.PathToMigrationFiles = pathToMigrationFilesSwitch;

		        return InstallResults.Success;
			} catch (Exception e) {
                InstallLogger.Log(string.Format(@"Report Services XSL TRansform/Install of RsReportServer.Config or RsSrvPolicy.Config failed. Exception: {0}", InstallLogger.GetCombinedExceptionMessage(e)), TraceEventType.Warning);
			    return InstallResults.Warning;
			} finally {
				Utility.ChangeWindowsServiceState(@"ReportServer", _reportServerName, AppPoolOrServiceActions.Restart);
				// Gives the restarted service 5 seconds before the caller goes on.
				Thread.Sleep(5000);
			}
		}
        /// <summary>
        /// Runs actions in order with the reports root as the working directory, without a shell or
        /// window and with both streams redirected. Arguments go through the controller's
        /// ResolveValue first, so UpgradeController must be set. The first failing action returns
        /// Failed, and actions that already ran are not undone.
        /// </summary>
        public InstallResults InstallReports(Component component)
        {
            foreach (var action in component.ExecutableActions)
            {
                var args = _logicController.ResolveValue(action.Arguments);
                if (ExecuteProcess(action.ExecutableName, args, PathToReportsRoot, false,true,true,true))
                {
                    InstallLogger.Log(string.Format(@"Completed Reporting Services Step {0}", action.Description), TraceEventType.Information);
                }
                else
                {
                    InstallLogger.Log(string.Format(@"Could Not Complete Reporting Services Step {0}", action.Description), TraceEventType.Error);
                    return InstallResults.Failed;
                }
            }
            return InstallResults.Success;
        }

        /// <summary>
        /// Used by InstallReports, ModifyReportFiles and TransformReportFiles, so it must be
        /// assigned before InstallReportingServicesComponent is called.
        /// </summary>
        public UpgradeLogicController UpgradeController { get => _logicController; set => _logicController = value; }

        /// <summary>
        /// Success depends only on the process writing nothing to standard error; the exit code is
        /// not read. BeginOutputReadLine and BeginErrorReadLine throw unless both streams are
        /// redirected and useShellExecute is false, and that exception is caught and returns false.
        /// </summary>
        public static bool ExecuteProcess(string exePath, string arguments, string runningDirectory, bool useShellExecute, bool createNoWindow, bool redirectStdOutput, bool redirectStdError)
        {
            try
            {
                // Create the process object and setup the start parameters.
                var exeProcess = new Process();
                var exePi = new ProcessStartInfo();
                // Fresh buffers for each run, so error text from an earlier process cannot make
                // this one fail.
                s_consoleOutput = new StringBuilder();
                s_consoleError = new StringBuilder();
                exePi.Arguments = arguments;
                exePi.CreateNoWindow = createNoWindow;
                exePi.FileName = exePath;
                exePi.RedirectStandardError = redirectStdError;
                exePi.RedirectStandardOutput = redirectStdOutput;
                exePi.UseShellExecute = useShellExecute;
                exePi.WorkingDirectory = runningDirectory;
                exeProcess.StartInfo = exePi;
                // The data handlers are attached before Start so that no output line is missed.
                exeProcess.EnableRaisingEvents = true;
                exeProcess.ErrorDataReceived += process_ErrorDataReceived;
                exeProcess.OutputDataReceived += process_OutputDataReceived;

                // Start the process.
                exeProcess.Start();
                exeProcess.BeginOutputReadLine();
                exeProcess.BeginErrorReadLine();

                //This method blocks until the process exits.
                exeProcess.WaitForExit();

                // The parameterless WaitForExit above also waits for the asynchronous stream
                // readers to finish, so s_consoleError is complete by the time it is checked.
                exeProcess.Close();

                if (string.IsNullOrEmpty(s_consoleError.ToString()))
                {
                    return true;
                }
                InstallLogger.Log(string.Format(@"Could not execute RS.exe. The system returned the following error: {0}", s_consoleError), TraceEventType.Error);
                return false;
            }
            catch (Exception ex)
            {                
                InstallLogger.Log(string.Format(@"Could not execute RS.exe. Details: {0}", InstallLogger.GetCombinedExceptionMessage(ex)), TraceEventType.Error);
                return false;
            }
        }

        /// <summary>
        /// Skips null or empty lines, which include the final null that marks end of stream. Each
        /// kept line is appended after a newline and a space.
        /// </summary>
        private static void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                s_consoleError.Append(Environment.NewLine + @" " + e.Data);
            }
        }

        /// <summary>
        /// Same as the error handler. The collected output is not read anywhere in this class.
        /// </summary>
        private static void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                s_consoleOutput.Append(Environment.NewLine + @" " + e.Data);
            }
        }
    }

    /// <summary>
    /// Helper used by DetectRsInstances to keep the probe list free of null and empty results.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// This is an extension method wherein it checks whether the ManagementObjectCollection variable is null before adding it to the list collection
        /// passing multiple objects to this variable is also supported as it recieves params in its signature 
        /// </summary>
        /// <param name="collection">the readonly collection containing  an ManagementObjectCollection objects</param>
        /// <param name="collectionToAdd">the item to test for null</param>  
        public static void AddIfNotNullOrEmpty(this List<ManagementObjectCollection> collection, ManagementObjectCollection collectionToAdd)
        {
            try
            {
                // Reading Count runs the WMI enumeration. An error raised there is swallowed by
                // the empty catch, and the collection is left out.
                if (collection != null && collectionToAdd != null && collectionToAdd.Count > 0)
                    collection.Add(collectionToAdd);
            }
            catch { }
        }
    }
}
