/*
 * Installs one component at a time and records how each went. RunInstallEngine opens a
 * results-file entry, sends hotfixes to RunHotfix and every other type to RunComponent, then runs
 * validations unless the install already failed; an exception from any step becomes Failed.
 * RunComponent keeps a fixed order: before-actions, tier and component file tasks, package,
 * new-install step, config encryption, type-specific work, zip, counters, PATH, then
 * after-actions. Both controllers share the engine's Configuration and folders, so CurrentConfig
 * must be set before a component runs. Step results merge through Worse, so a later step can only
 * make the outcome worse.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Ionic.Zip;
using Syrinex.Install.Msi;

namespace Syrinex.Install
{
    /// <summary>
    /// Runs the steps of one install component: its package (MSI or EXE, with upgrade backup, uninstall and
    /// restore), file-system tasks, config-file edits, services, IIS settings, performance counters, PATH,
    /// config protection, data, reporting, hotfix and zip steps, then its validations. Each result goes to the
    /// log and to the results file.
    /// </summary>
    public class InstallEngine
    {
        /// <summary>
        /// Null until CurrentConfig is set; the data, web, service, validation and zip steps read
        /// it.
        /// </summary>
        private Configuration _config;
        private readonly UpgradeLogicController _upgradeController = new UpgradeLogicController();
        private readonly DataLogicController _dataController = new DataLogicController();

        public InstallEngine()
        {
            // Every folder starts as an empty string rather than null, since Path.Combine throws
            // on null; an empty PathToPackages leaves the package name relative to the current
            // directory.
            PathToPackages = PathToHotfixFiles = PathToMigrationFiles = PathToSupportFiles = string.Empty;
            PathToDatabaseRoot = PathToReportsRoot = PathToReportFiles = string.Empty;
            // Because this virtual call is made from the constructor, an override runs before a
            // derived class's own constructor body, so it cannot rely on fields that body sets.
            SetConfiguration();
        }

        public Configuration CurrentConfig
        {
            get { return _config; }
            // The same object goes into both controllers, so all three work from one
            // configuration; setting it again replaces it in all of them.
            set
            {
                _config = value;
                _upgradeController.Configuration = value;
                _dataController.Configuration = value;
            }
        }

        public DataLogicController DataController
        {
            get { return _dataController; }
        }

        /// <summary>
        /// The upgrade controller holds this folder, not the engine, so its backup, hotfix and file
        /// steps and the engine's package path read the same value.
        /// </summary>
        public string PathToPackages
        {
            get { return _upgradeController.PathToPackages; }
            set { _upgradeController.PathToPackages = value; }
        }

        public string PathToHotfixFiles
        {
            get { return _upgradeController.PathToHotfixFiles; }
            set { _upgradeController.PathToHotfixFiles = value; }
        }

        public string PathToMigrationFiles
        {
            get { return _upgradeController.PathToMigrationFiles; }
            set { _upgradeController.PathToMigrationFiles = value; }
        }

        public string PathToSupportFiles
        {
            get { return _upgradeController.PathToSupportFiles; }
            set { _upgradeController.PathToSupportFiles = value; }
        }

        /// <summary>
        /// Held on the data controller, which is also reachable through DataController.
        /// </summary>
        public string PathToDatabaseRoot
        {
            get { return _dataController.PathToDatabaseRoot; }
            set { _dataController.PathToDatabaseRoot = value; }
        }

        /// <summary>
        /// Plain properties; they are copied into each ReportingServicesInstaller that RunComponent
        /// creates.
        /// </summary>
        public string PathToReportsRoot { get; set; }

        public string PathToReportFiles { get; set; }

        /// <summary>
        /// Sets the engine's folders (the PathTo* properties) when it is made.
        /// </summary>
        protected virtual void SetConfiguration()
        {
        }

        /// <summary>
        /// Finds the installed product of each component that has a package, by its upgrade code, and keeps the
        /// highest version as the component's MsiProduct and install folder.
        /// </summary>
        public static void DetectInstalledComponents(Configuration config)
        {
            foreach (InstallTier tier in config.InstallConfig.Tiers)
            {
                foreach (InstallComponent installComponent in tier.Components)
                {
                    Component component = installComponent.Component;
                    // Components without a package or upgrade code cannot be looked up and keep
                    // whatever MsiProduct they had.
                    if (component == null || !component.HasInstallPackage || string.IsNullOrEmpty(component.InstallPackage.UpgradeCode)) continue;
                    try
                    {
                        TorvodexProduct product = InstalledProduct(component.InstallPackage.UpgradeCode);
                        installComponent.MsiProduct = product;
                        // A product found without a location leaves the configured InstallDir as
                        // it was.
                        if (product != null && !string.IsNullOrEmpty(product.InstallLocation))
                        {
                            component.InstallDir = product.InstallLocation;
                            component.HasInstallDir = true;
                        }
                        InstallLogger.Log(string.Format("Component '{0}': {1}", installComponent.Name, product == null ? "not installed" : "version " + product.VersionString + " installed"), TraceEventType.Information);
                    }
                    catch (Exception ex)
                    {
                        // The catch is per component, so one failed lookup is logged as a warning
                        // and the remaining components are still checked.
                        InstallLogger.Log(string.Format("Could not detect component '{0}': {1}", installComponent.Name, InstallLogger.GetCombinedExceptionMessage(ex)), TraceEventType.Warning);
                    }
                }
            }
        }

        private static TorvodexProduct InstalledProduct(string upgradeCode)
        {
            // Versions are compared as Version objects, not strings: "10.0" ranks above "9.5",
            // which a string sort would reverse. A VersionString that Version cannot parse throws
            // here. With no related product the result is null.
            return ProductController.FindRelatedTORVODEXProducts(upgradeCode).OrderByDescending(p => new Version(p.VersionString)).FirstOrDefault();
        }

        public InstallResults RunInstallEngine(InstallComponent installComponent)
        {
            Component component = installComponent.Component;
            // The entry is made before any step runs, so a component that throws still appears in
            // the results file.
            InstallLogResult logResult = InstallLogResultsFile.Instance.NewLogEntry(installComponent);
            InstallLogger.Log(string.Format("Installing component '{0}' ({1})", installComponent.Name, installComponent.Status), TraceEventType.Information);
            InstallResults result;
            try
            {
                result = component.Type == ComponentTypes.Hotfix ? RunHotfix(component) : RunComponent(installComponent);
                // Validations are skipped after a Failed install; a reboot or warning result still
                // lets them run.
                if (component.HasValidation && result != InstallResults.Failed)
                {
                    result = Worse(result, RunValidations(installComponent));
                }
            }
            catch (Exception ex)
            {
                string message = InstallLogger.GetCombinedExceptionMessage(ex);
                InstallLogger.Log(string.Format("Installation of component '{0}' failed: {1}", installComponent.Name, message), TraceEventType.Error);
                logResult.Messages.Add(message);
                // Any exception, from the package, file tasks, data scripts or validations, ends
                // the component as Failed with its message on the entry.
                result = InstallResults.Failed;
            }
            logResult.Result = result;
            // Warning and RebootRequired both count as installed; on Failed the status stays as it
            // was, for example Upgrade.
            if (result != InstallResults.Failed) installComponent.Status = InstallStatus.Installed;
            InstallLogger.Log(string.Format("Component '{0}' finished: {1}", installComponent.Name, result), TraceEventType.Information);
            return result;
        }

        private InstallResults RunComponent(InstallComponent installComponent)
        {
            Component component = installComponent.Component;
            // Upgrade here comes from the status alone; InstallPackage narrows it further by also
            // requiring a detected product.
            bool upgrade = installComponent.Status == InstallStatus.Upgrade;
            RunActions(component, upgrade ? InstallSequence.BeforeUpgrade : InstallSequence.BeforeInstall, upgrade);

            InstallResults result = InstallResults.Success;
            // Tier tasks run for every component that has a tier; a false return lowers the result
            // to Warning but does not stop the install.
            if (installComponent.Tier != null && !_upgradeController.CompleteFileSystemTasks(installComponent.Tier)) result = InstallResults.Warning;

            if (component.HasInstallPackage)
            {
                result = Worse(result, InstallPackage(installComponent, upgrade));
                // A failed package returns at once, so file tasks, type steps and the
                // after-actions are skipped.
                if (result == InstallResults.Failed) return result;
            }
            else if (!string.IsNullOrEmpty(component.InstallDir))
            {
                // A component with no package but a configured folder gets it resolved to a full
                // path so later steps such as ProtectConfigFiles can combine with it.
                component.InstallDir = _upgradeController.ResolveFullPath(component.InstallDir);
                component.HasInstallDir = true;
            }

            if (!_upgradeController.CompleteFileSystemTasks(installComponent)) result = Worse(result, InstallResults.Warning);
            // Skipped only when the status is Upgrade and a package exists, even if InstallPackage
            // found no installed product and did a plain install.
            if (!upgrade || !component.HasInstallPackage) _upgradeController.CompleteNewInstall(component);
            // Runs after the package and file tasks, so encryption applies to the config files
            // those steps have put in place.
            ProtectConfigFiles(component);

            switch (component.Type)
            {
                case ComponentTypes.Data:
                    // Returns no result; a data failure shows only as an exception, which
                    // RunInstallEngine turns into Failed.
                    RunDataComponent(installComponent, upgrade);
                    break;
                case ComponentTypes.Reporting:
                    result = Worse(result, new ReportingServicesInstaller { Configuration = _config, UpgradeController = _upgradeController, PathToReportsRoot = PathToReportsRoot, PathToReportFiles = PathToReportFiles }.InstallReportingServicesComponent(component));
                    break;
                case ComponentTypes.Zip:
                    result = Worse(result, RunZip(component));
                    break;
                case ComponentTypes.Web:
                    ConfigureWeb(component);
                    break;
                case ComponentTypes.Service:
                    ConfigureServiceAccount(component);
                    break;
            }
            // A Zip component already ran RunZip in the switch; this check keeps it from building
            // the archive twice.
            if (component.HasZipSettings && component.Type != ComponentTypes.Zip) result = Worse(result, RunZip(component));

            if (component.HasPerformanceCounterData) CreatePerformanceCounters(component);
            foreach (EnvironmentVariable variable in component.EnvironmentVariables ?? new List<EnvironmentVariable>())
            {
                // Only variables named Path are acted on; any other environment variable in the
                // list is ignored.
                if (variable.Name == EnvironmentVariableTypes.Path) Utility.AppendToPath(_upgradeController.ResolveValue(variable.Value));
            }

            // Reached only when the package did not fail, so after-actions never run for a failed
            // install.
            RunActions(component, upgrade ? InstallSequence.AfterUpgrade : InstallSequence.AfterInstall, upgrade);
            return result;
        }

        /// <summary>
        /// Installs the component's package. On upgrade the files its upgrades name are backed up first, the
        /// installed product is removed when the package says so, and after the install they are restored and
        /// migrated.
        /// </summary>
        private InstallResults InstallPackage(InstallComponent installComponent, bool upgrade)
        {
            Component component = installComponent.Component;
            TorvodexProduct installed = installComponent.MsiProduct;
            // Without a detected product there is nothing to back up or remove, so the package
            // installs as new.
            upgrade = upgrade && installed != null;
            if (upgrade)
            {
                // Backups and later restores use the folder the product actually sits in, not the
                // configured one.
                if (!string.IsNullOrEmpty(installed.InstallLocation)) component.InstallDir = installed.InstallLocation;
                // Started with the old version before any uninstall, so the files to keep are
                // backed up while they still exist.
                _upgradeController.StartUpgrade(component, installed.VersionString);
                if (component.InstallPackage.UninstallOnUpgrade)
                {
                    MsiReturnCodes removed = ProductController.UninstallTorvodexProduct(installed.ProductCode);
                    InstallLogger.Log(string.Format("Uninstalled {0} {1}: {2}", installed.InstalledProductName, installed.VersionString, removed), TraceEventType.Information);
                    // Any uninstall code other than success or reboot-required fails the
                    // component; the package is not installed and FinishUpgrade is not called.
                    if (removed != MsiReturnCodes.Success && removed != MsiReturnCodes.RebootRequired) return InstallResults.Failed;
                }
            }

            string packagePath = Path.Combine(PathToPackages, component.InstallPackage.Name);
            // Each argument becomes a bare name when its value is empty, otherwise NAME="value"
            // with the value resolved: {ALLUSERS, ""} gives ALLUSERS, and {PORT, "80"} gives
            // PORT="80" if ResolveValue returns 80. They are joined with spaces.
            List<string> arguments = component.InstallPackage.Arguments.Select(a => string.IsNullOrEmpty(a.Value) ? a.Name : string.Format("{0}=\"{1}\"", a.Name, _upgradeController.ResolveValue(a.Value))).ToList();
            // REBOOT=ReallySuppress is a Windows Installer property, so it is added only for MSI
            // packages, not executables.
            if (component.InstallPackage.SuppressReboot && !component.Executable) arguments.Add("REBOOT=ReallySuppress");
            MsiReturnCodes code = ProductController.InstallTorvodexProduct(packagePath, string.Join(" ", arguments), UILevel.None);
            // RebootRequired is logged at Error level here, though the next check lets it through
            // as a success.
            InstallLogger.Log(string.Format("Installed package {0}: {1}", packagePath, code), code == MsiReturnCodes.Success ? TraceEventType.Information : TraceEventType.Error);
            if (code != MsiReturnCodes.Success && code != MsiReturnCodes.RebootRequired) return InstallResults.Failed;

            if (_upgradeController.ValidateInstallDirectory(component)) _upgradeController.SetInstallDirectoryParameter(component);
            if (!string.IsNullOrEmpty(component.InstallPackage.UpgradeCode))
            {
                // The record is refreshed so MsiProduct shows the version just installed; a
                // version string that cannot be parsed throws and the component ends as Failed.
                installComponent.MsiProduct = InstalledProduct(component.InstallPackage.UpgradeCode);
            }
            // FinishUpgrade gets the old version, which restore and migration use to choose what
            // to run.
            if (upgrade) _upgradeController.FinishUpgrade(component, installed.VersionString);
            // A pending reboot is passed up as RebootRequired, which Worse ranks above Success but
            // below Warning.
            return code == MsiReturnCodes.RebootRequired ? InstallResults.RebootRequired : InstallResults.Success;
        }

        /// <summary>
        /// Stops the hotfix's host processes, replaces the files whose version or date is newer (backing up the old
        /// ones), and starts the hosts again.
        /// </summary>
        private InstallResults RunHotfix(Component component)
        {
            // The folder is checked before any host is stopped, so a bad folder fails the hotfix
            // without touching running processes.
            if (!_upgradeController.ValidateInstallDirectory(component)) return InstallResults.Failed;
            List<HostProcess> hosts = component.HotFix.HostProcesses ?? new List<HostProcess>();
            RunActions(component, InstallSequence.BeforeHotfix, true);
            // Hosts are stopped before files are replaced and started again afterwards, whatever
            // ProcessHotFixFiles returns.
            hosts.ForEach(h => ChangeHost(h, AppPoolOrServiceActions.Stop));
            InstallResults result = _upgradeController.ProcessHotFixFiles(component);
            hosts.ForEach(h => ChangeHost(h, AppPoolOrServiceActions.Start));
            RunActions(component, InstallSequence.AfterHotfix, true);
            return result;
        }

        private static void ChangeHost(HostProcess host, AppPoolOrServiceActions action)
        {
            try
            {
                // Web hosts are app pools and service hosts are services on this machine; any
                // other host is a process that can only be stopped, so a Start for it does
                // nothing.
                if (host.Type == ComponentTypes.Web) Utility.ChangeAppPoolState(host.Name, action);
                else if (host.Type == ComponentTypes.Service) Utility.ChangeWindowsServiceState(host.Name, Environment.MachineName, action);
                else if (action == AppPoolOrServiceActions.Stop) Utility.StopProcess(host.Name, 30000);
            }
            catch (Exception ex)
            {
                // A host that cannot be changed is logged as a warning and does not affect the
                // hotfix result.
                InstallLogger.Log(string.Format("Could not {0} {1}: {2}", action, host.Name, InstallLogger.GetCombinedExceptionMessage(ex)), TraceEventType.Warning);
            }
        }

        /// <summary>
        /// The service, executable and support-file actions of one point of the install.
        /// </summary>
        private void RunActions(Component component, InstallSequence sequence, bool upgrade)
        {
            if (component.ServiceActions != null)
            {
                foreach (ServiceAction action in component.GetServiceActions(sequence))
                {
                    Utility.ChangeWindowsServiceState(action.ServiceName, action.ServerName, action.Action);
                }
            }
            if (component.ExecutableActions != null)
            {
                // During an upgrade only actions marked Upgrade run; during an install every
                // action runs, whether marked or not.
                foreach (ExecutableAction action in component.GetExecutableActions(sequence).Where(a => a.Upgrade || !upgrade))
                {
                    string path = Path.Combine(_upgradeController.ResolveFullPath(action.ExecutableDirectory), action.ExecutableName);
                    // Stop looks the process up by file name without extension, so
                    // "C:\app\Tool.exe" stops processes named Tool.
                    if (action.Action == AppPoolOrServiceActions.Stop) Utility.StopProcess(Path.GetFileNameWithoutExtension(path), 30000);
                    else Utility.StartProcess(path, _upgradeController.ResolveValue(action.Arguments), action.WaitForExit);
                }
            }
            foreach (SupportFile file in component.GetSupportFiles(sequence))
            {
                // Built as PathToSupportFiles\Path\Name; a null Path adds no folder level.
                string path = Path.Combine(Path.Combine(PathToSupportFiles, file.Path ?? string.Empty), file.Name);
                using (Process process = Utility.StartProcess(path, _upgradeController.ResolveValue(file.Arguments ?? string.Empty), file.WaitForExit))
                {
                    // The exit code is stored on the support file only when the call waited for
                    // the process to end.
                    if (file.WaitForExit) file.ExitCode = process.ExitCode;
                }
            }
        }

        private void ProtectConfigFiles(Component component)
        {
            foreach (ConfigFile configFile in component.ConfigFiles.Where(c => c.HasEncryptedSections))
            {
                // A name holding a .NET special folder is resolved by the controller; any other
                // name is taken relative to the component's InstallDir.
                string path = _upgradeController.ContainsDotNetSpecialFolder(configFile.Name) ? UpgradeLogicController.ResolveFilePath(configFile.Name) : Path.Combine(component.InstallDir, configFile.Name);
                foreach (ConfigFileSection section in configFile.EncryptSections)
                {
                    Utility.ProtectConfiguration(path, section.ConfigSectionName);
                }
            }
        }

        /// <summary>
        /// A new database runs the component's scripts; an existing one is initialised and upgraded from its
        /// version to the newest in its UpgradeConfig.xml.
        /// </summary>
        private void RunDataComponent(InstallComponent installComponent, bool upgrade)
        {
            string server = _config.ReleaseDefinition.FindParameter("DatabaseServerName").Value;
            ConfigParameter nameParameter = _config.ReleaseDefinition.FindParameter("DatabaseName");
            // The release's DatabaseName is used only when the component declares a DatabaseName
            // input and the release defines one; otherwise the component name is the database, so
            // component "Audit" writes to database "Audit".
            bool named = installComponent.Component.InputParameters.Exists(p => p.Name.Equals("DatabaseName", StringComparison.CurrentCultureIgnoreCase));
            string database = named && nameParameter != null ? nameParameter.Value : installComponent.Name;
            // An upgrade whose database initialises goes straight to StartUpgrade from its current
            // version and returns; a new install, or an upgrade where initialising returns false,
            // runs the scripts below.
            if (upgrade && _dataController.InitializeDatabase(server, database, installComponent.Name))
            {
                _dataController.StartUpgrade(_dataController.GetDatabaseVersion(server, database), server, installComponent.Name, database);
                return;
            }
            DataComponentProperties properties = installComponent.Component.Properties as DataComponentProperties;
            // A component whose Properties are not DataComponentProperties runs no scripts.
            foreach (Script script in properties == null ? new List<Script>() : properties.SqlScripts)
            {
                // Each script is read from PathToDatabaseRoot under the script's own Database
                // folder, or under the component name when it has none.
                string folder = Path.Combine(PathToDatabaseRoot, string.IsNullOrEmpty(script.Database) ? installComponent.Name : script.Database);
                _dataController.ProcessUpgradeScript(server, database, File.ReadAllText(Path.Combine(folder, script.Name)));
            }
        }

        private void ConfigureWeb(Component component)
        {
            foreach (MimeType mimeType in component.MimeTypes ?? new List<MimeType>())
            {
                Utility.ProcessMimeType(mimeType.Extension, mimeType.Type);
            }
            if (!string.IsNullOrEmpty(component.VirtualDirectoryName))
            {
                ConfigParameter user = _config.ReleaseDefinition.FindParameter("WindowsUsername");
                ConfigParameter password = _config.ReleaseDefinition.FindParameter("WindowsPassword");
                // Without a WindowsUsername the pool runs as the NetworkService name with an empty
                // password; the virtual directory name is passed both as the first and the last
                // argument.
                Utility.SetAppPoolIdentity(component.VirtualDirectoryName, user == null ? ServiceLogons.NetworkService.ToString() : user.Value,
                    password == null ? string.Empty : password.Value, component.FrameworkVersion, component.VirtualDirectoryName);
            }
        }

        /// <summary>
        /// A service component runs under the WindowsUsername account, which gets the right to log on as a service.
        /// </summary>
        private void ConfigureServiceAccount(Component component)
        {
            ConfigParameter user = _config.ReleaseDefinition.FindParameter("WindowsUsername");
            ConfigParameter password = _config.ReleaseDefinition.FindParameter("WindowsPassword");
            // Without a WindowsUsername or a service name the service keeps its account.
            if (user == null || string.IsNullOrEmpty(component.SpecialName)) return;
            // Built-in account names match ServiceLogons members and need no grant; Enum.IsDefined
            // on a string is case-sensitive, so "networkservice" counts as a user account.
            if (!Enum.IsDefined(typeof(ServiceLogons), user.Value)) Utility.GrantLogOnAsServicePrivilege(user.Value);
            Utility.ChangeWindowsServiceAccount(component.SpecialName, user.Value, password == null ? string.Empty : password.Value);
        }

        private static void CreatePerformanceCounters(Component component)
        {
            PerformanceCounterData data;
            using (FileStream stream = File.OpenRead(component.PerformanceCounterConfigFile))
            {
                data = (PerformanceCounterData)new XmlSerializer(typeof(PerformanceCounterData)).Deserialize(stream);
            }
            // PerformanceCounterCategory.Create throws when the category exists, so an old one is
            // deleted and rebuilt with the counters from the file.
            if (PerformanceCounterCategory.Exists(data.Category.Name)) PerformanceCounterCategory.Delete(data.Category.Name);
            PerformanceCounterCategory.Create(data.Category.Name, data.Category.Description, PerformanceCounterCategoryType.SingleInstance,
                Utility.ConstructPerformanceCounterCreationDataFromXml(data));
        }

        /// <summary>
        /// Builds the component's archive (or updates the one already there): its folders and files, the files
        /// it replaces, and its config files edited inside the archive; saved as a zip or a self-extracting exe.
        /// </summary>
        private InstallResults RunZip(Component component)
        {
            ZipSettings settings = component.ZipSettings;
            string outputPath = Path.Combine(_upgradeController.ResolveFullPath(settings.OutputFolderPath), settings.OutputFileName);
            bool success = true;
            var streams = new List<Stream>();
            // A plain zip already on disk is opened and updated; a self-extracting exe is always
            // built from a new archive.
            ZipFile zip = File.Exists(outputPath) && !settings.SelfExtractingExe ? ZipFile.Read(outputPath) : new ZipFile();
            try
            {
                foreach (ZipSettings.Folder folder in settings.ZipFolders)
                {
                    // Each add is AND-ed into success, so one failed folder or file makes the
                    // whole step a Warning, not a failure.
                    success &= FileSystemOperator.AddFolderToZip(folder.ArchivePath, ReleaseFile(folder.FolderPath), ref zip);
                }
                foreach (ZipSettings.File file in settings.ZipFiles)
                {
                    success &= FileSystemOperator.AddFileToZip(file.ArchivePath, ReleaseFile(file.FilePath), ref zip);
                }
                foreach (ZipSettings.ReplaceFile file in settings.ReplaceZipFiles)
                {
                    // The resolved release path is written back into the settings object before
                    // the replace.
                    file.FilePath = ReleaseFile(file.FilePath);
                    success &= FileSystemOperator.ReplaceFileInZip(file, ref zip);
                }
                foreach (ZipSettings.ModifyFile file in settings.ModifyZipFiles)
                {
                    // Zip entry names use forward slashes: ArchivePath "conf" and Name
                    // "app.config" give "conf/app.config"; a null ArchivePath gives "app.config".
                    string entryName = Path.Combine(file.ArchivePath ?? string.Empty, file.Name).Replace('\\', '/');
                    ZipEntry entry = zip[entryName];
                    if (entry == null)
                    {
                        InstallLogger.Log("The zip archive has no file " + entryName, TraceEventType.Error);
                        success = false;
                        continue;
                    }
                    var content = new MemoryStream();
                    entry.Extract(content);
                    // The entry is read as UTF-8 text, edited by the controller and written back,
                    // replacing the entry's content in the archive.
                    string text = System.Text.Encoding.UTF8.GetString(content.ToArray());
                    _upgradeController.ProcessConfigFileParameters(file, ref text);
                    zip.UpdateEntry(entryName, text);
                }
                // The output folder is created first, since saving to a missing folder fails.
                Directory.CreateDirectory(Path.GetDirectoryName(outputPath));
                if (settings.SelfExtractingExe)
                {
                    zip.SaveSelfExtractor(outputPath, new SelfExtractorSaveOptions { Flavor = SelfExtractorFlavor.ConsoleApplication, PostExtractCommandLine = settings.PostExtractionCommand });
                }
                else
                {
                    zip.Save(outputPath);
                }
            }
            finally
            {
                // The helpers take the archive by ref and may hand back a different instance; the
                // finally disposes whichever one zip holds, even when a save throws.
                zip.Dispose();
            }
            return success ? InstallResults.Success : InstallResults.Warning;
        }

        private string ReleaseFile(string path)
        {
            // Paths are taken relative to the release folder; a resolved path that is already
            // rooted is returned unchanged by Path.Combine.
            return Path.Combine(_config.ReleasePath, _upgradeController.ResolveFullPath(path));
        }

        private InstallResults RunValidations(InstallComponent installComponent)
        {
            // Validations run as the service account, unless that is a built-in one.
            ConfigParameter user = _config.ReleaseDefinition.FindParameter("WindowsUsername");
            ConfigParameter password = _config.ReleaseDefinition.FindParameter("WindowsPassword");
            // "DOMAIN\svc" splits into domain and user, "svc" is paired with this machine's name,
            // and an empty or built-in name gives empty strings.
            string[] account = user == null || string.IsNullOrEmpty(user.Value) || Enum.IsDefined(typeof(ServiceLogons), user.Value) ? new[] { string.Empty, string.Empty }
                : user.Value.Contains("\\") ? user.Value.Split('\\') : new[] { Environment.MachineName, user.Value };
            ValidationEngine engine = new ValidationEngine(account[0], account[1], password == null ? string.Empty : password.Value, _config);
            InstallResults result = InstallResults.Success;
            // Each validation gets its own results-file entry, named after the validation.
            foreach (ValidationComponent validation in installComponent.Component.Validations.ToList())
            {
                InstallLogResult logResult = InstallLogResultsFile.Instance.NewLogEntry(validation.Name);
                logResult.Result = engine.Run(validation, installComponent);
                // A failed validation counts only as a Warning for the component, so validations
                // alone never make it Failed.
                result = Worse(result, logResult.Result == InstallResults.Failed ? InstallResults.Warning : logResult.Result);
            }
            return result;
        }

        private static InstallResults Worse(InstallResults a, InstallResults b)
        {
            // Ranks Failed above Warning above RebootRequired above the rest; on a tie the first
            // argument is kept. Worse(RebootRequired, Warning) gives Warning, so a later warning
            // hides a pending reboot in the result.
            int Rank(InstallResults r) => r == InstallResults.Failed ? 3 : r == InstallResults.Warning ? 2 : r == InstallResults.RebootRequired ? 1 : 0;
            return Rank(b) > Rank(a) ? b : a;
        }
    }
}
