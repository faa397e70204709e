/*
 * Handles the file-level side of installing, upgrading and hotfixing a component. It backs up
 * files before an upgrade, restores them and migrates them with XSL afterwards, rewrites config
 * files from release-definition parameters, applies hotfix files and runs declarative file system
 * tasks. StartUpgrade copies each upgrade's backup and migrate items into a product-specific
 * folder under the app-data backup root and trims the lists to what was actually copied.
 * FinishUpgrade later restores and transforms from that same folder, so the two run in that order
 * on the same component objects. Many helpers read the backup folder from
 * _productSpecificBackupLocation instead of taking it as a parameter, and path tokens such as
 * {!Folder}, {%Var}, {^...} and {Param} are resolved against the environment and the loaded
 * Configuration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Xml;
using System.Xml.Xsl;
using Syrinex.EvvaDex;




namespace Syrinex.Install
{
    /// <summary>
    /// Holds per-run state (configuration, resolved paths, current backup folder), so one instance
    /// serves one component operation at a time; the public entry points overwrite the
    /// backup-folder field as they start.
    /// </summary>
    public class UpgradeLogicController
    {
        /// <summary>
        /// Read directly by the path getters, SetInstallDirectoryParameter and
        /// ProcessConfigFileParameters, none of which trigger the lazy load in the Configuration
        /// property. It must therefore be supplied through the constructor or that property, or
        /// that property must have been read, before those members run.
        /// </summary>
        private Configuration _configuration;
        /// <summary>
        /// Starts empty; the getter turns an empty or relative value into a path under ReleasePath
        /// the first time it is read.
        /// </summary>
        private string _pathToPackages = String.Empty;
        private string _pathToMigrationFiles = String.Empty;
        private string _pathToHotfixFiles = String.Empty;
        private string _pathToSupportFiles = String.Empty;
        /// <summary>
        /// Empty until BackupDirectoryRoot is first read, which then computes and creates the
        /// folder once and caches it for the instance's lifetime.
        /// </summary>
        private string _backupDirectoryRoot = String.Empty;
        /// <summary>
        /// Current product backup folder; FinishUpgrade, StartUpgrade, ProcessHotFixFiles and
        /// CompleteNewInstall set it, and BackupFileForUpgrade, BackupFilesRecursivelyForUpgrade
        /// and StageConfigFileTransform read it.
        /// </summary>
        private string _productSpecificBackupLocation;
        /// <summary>
        /// Product Version Specific Backup Location.
        /// </summary>
        public string ProductSpecificBackupLocation
        {
            get { return _productSpecificBackupLocation;}
            set { _productSpecificBackupLocation = value; }
        }

        public string PathToSupportFiles
        {
            /*
            1. Check if _pathToSupportFiles is Rooted, if yes, then it's a full and absolute path that already exists, return that path.
            2. If not, then combine the root release path, with the support files path that's been calculated.
            */

            get
            {
                // The combined value is written back into the field, so after the first read the
                // path is rooted and later reads skip the combine; a value set later through the
                // setter is resolved again on its next read.
                if (! Path.IsPathRooted(_pathToSupportFiles))
                {
                    // With the empty default, Path.Combine(ReleasePath, "") yields ReleasePath
                    // itself, so an unset support path means the release root.
                    _pathToSupportFiles = Path.Combine(_configuration.ReleasePath, _pathToSupportFiles);
                }
                
                return _pathToSupportFiles;
            }
            set
            {
                _pathToSupportFiles = value;
            }
        }

        public string PathToHotfixFiles
        {
            /*
            1. Check if _pathToHotfixFiles is Rooted, if yes, then it's a full and absolute path that already exists, return that path.
            2. If not, then combine the root release path, with the hotfix files path that's been calculated.
            */

            get
            {
                // Caching works as in PathToSupportFiles: for example "Hotfix" with ReleasePath
                // C:\Rel becomes C:\Rel\Hotfix on first read and stays that way.
                if (! Path.IsPathRooted(_pathToHotfixFiles))
                {
                    _pathToHotfixFiles = Path.Combine(_configuration.ReleasePath, _pathToHotfixFiles);
                }
                
                return _pathToHotfixFiles;
            }
            set
            {
                _pathToHotfixFiles = value;
            }
        }

        public string PathToPackages
        {
            /*
            1. Check if _pathToPackages is Rooted, if yes, then it's a full and absolute path that already exists, return that path.
            2. If not, then combine the root release path, with the packagepath that's been calculated.
            */

            get
            {
                // A rooted value set through the setter is returned untouched; Path.Combine also
                // returns the second argument unchanged when that argument is rooted.
                if (! Path.IsPathRooted(_pathToPackages))
                {
                    _pathToPackages = Path.Combine(_configuration.ReleasePath, _pathToPackages);
                }
                
                return _pathToPackages;
            }
            set
            {
                _pathToPackages = value;
            }
        }

        public string PathToMigrationFiles
        {
            /*
            1. Check if _pathToMigrationFilesis Rooted, if yes, then it's a full and absolute path that already exists, return that path.
            2. If not, then combine the root release path, with the Migartion Files path that's been calculated.
            */

            get
            {
                // Hotfix XSL transforms and migration transforms both take their stylesheet names
                // relative to this folder.
                if (! Path.IsPathRooted(_pathToMigrationFiles))
                {
                    _pathToMigrationFiles = Path.Combine(_configuration.ReleasePath, _pathToMigrationFiles);
                }
                
                return _pathToMigrationFiles;
            }
            set
            {
                _pathToMigrationFiles = value;
            }
        }


        public string BackupDirectoryRoot
        {
            get
            {
                // Null or empty both trigger the computation, so the root is fixed by the
                // AppDataPath and ReleaseVersion seen on the first read; later changes to either
                // are not picked up.
                if (string.IsNullOrEmpty(_backupDirectoryRoot))
                {
                    // ReleaseVersion is concatenated through its parameterless ToString, giving
                    // AppDataPath\Backup\<version text>; the folder is created here, so reading
                    // this property has a side effect on disk.
                    _backupDirectoryRoot = Path.Combine(_configuration.AppDataPath, "Backup\\" + _configuration.ReleaseVersion);
                    if (!Directory.Exists(_backupDirectoryRoot))
                    {
                        Directory.CreateDirectory(_backupDirectoryRoot);
                    }
                }
                return _backupDirectoryRoot;
            }
        }

        public Configuration Configuration
        {
            get
            {
                // Lazy load on first read; assigning null through the setter makes the next read
                // load the configuration again.
                if (_configuration == null)
                {
                    _configuration = Configuration.LoadConfiguration();
                }
                return _configuration;
            }
            set { _configuration = value; }
        }

        public UpgradeLogicController()
        {
        }

        public UpgradeLogicController(Configuration configuration)
        {
            // Goes through the property setter, so passing null leaves loading to the first read
            // of Configuration.
            Configuration = configuration;
        }

        /// <summary>
        /// Second half of an upgrade: for each qualifying upgrade it restores Restore-flagged
        /// backups, then transforms migrate files from their backup copies, then rewrites config
        /// files and copies the results into the backup folder. Restore runs before migration so
        /// the migrated files are written over restored content rather than the reverse.
        /// </summary>
        public void FinishUpgrade(Component component, string versionString)
        {
            // Uses the same folder StartUpgrade computed for this component, so restores and
            // transforms read what that call backed up.
            this._productSpecificBackupLocation = this.GetProductSpecificBackupLocation(component.Name);
            VersionInfo currentProductVersion = new VersionInfo();
            string[] versionParts = versionString.Split('.');
            currentProductVersion.Major = Convert.ToInt32(versionParts[0]);
            currentProductVersion.Minor = Convert.ToInt32(versionParts[1]);
            currentProductVersion.Revision = Convert.ToInt32(versionParts[2]);
            try
            {
                currentProductVersion.Build = Convert.ToInt32(versionParts[3]);
            }
            catch (IndexOutOfRangeException)
            {
                currentProductVersion.Build = 0;
            }

            //order the upgrades by version number
            component.Upgrades.Sort();
            
            for (int i = 0; i < component.Upgrades.Count; i++)
            {
                if (currentProductVersion.CompareTo(component.Upgrades[i].Version) < 1)
                {
                    for (int m = 0; m < component.Upgrades[i].BackupFiles.Count; m++)
                    {
                        // Entries without Restore stay only in the backup folder; StartUpgrade has
                        // already dropped entries whose backup was skipped, so every item seen
                        // here was copied.
                        if (component.Upgrades[i].BackupFiles[m].Restore)
                        {
                            StartProcessRestoreFile(component.Upgrades[i].BackupFiles[m], component.InstallDir, this._productSpecificBackupLocation);
                        }
                    }
                    for (int n = 0; n < component.Upgrades[i].MigrateFiles.Count; n++)
                    {
                        // Reuses RelativeBackupLocation that the backup step stored on each
                        // MigrateFile, so source and target line up with where the backup was
                        // written.
                        StartProcessMigrateFile(component.Upgrades[i].MigrateFiles[n], component.InstallDir, this._productSpecificBackupLocation);
                    }
                    foreach (ConfigFile configFile in component.Upgrades[i].ConfigFiles)
                    {
                        // Passing the backup location makes the rewritten config also be copied
                        // into the backup folder after it is saved.
                        ProcessConfigFileUpdateForNewInstall(configFile, component.InstallDir, this.ProductSpecificBackupLocation);
                    }
                }
            }
        }

        /// <summary>
        /// Used for a fresh install: each migrate file is backed up and immediately transformed
        /// from that backup, then config files are rewritten in place without a backup copy.
        /// </summary>
        public void CompleteNewInstall(Component component)
        {
            // Keeps a backup location that a caller already set and otherwise derives it from the
            // component name.
            ProductSpecificBackupLocation = string.IsNullOrEmpty(ProductSpecificBackupLocation) ? GetProductSpecificBackupLocation(component.Name) : ProductSpecificBackupLocation;

            foreach (MigrateFile migrateFile in component.MigrateFiles)
            {
                // Sets migrateFile.RelativeBackupLocation and writes to the same folder held in
                // the field, which the transform on the next line reads back.
                BackupFileForUpgrade(migrateFile, component.InstallDir);
                StartProcessMigrateFile(migrateFile, component.InstallDir, ProductSpecificBackupLocation);
            }

            foreach (ConfigFile configFile in component.ConfigFiles)
            {
                // No backup location is passed here, so the optional parameter stays empty and the
                // rewritten config is not copied anywhere.
                ProcessConfigFileUpdateForNewInstall(configFile, component.InstallDir);
            }
        }

        /// <summary>
        /// Applies each hotfix file according to its type and reports Success, RebootRequired or
        /// Failed. A per-file exception is logged and sets Failed, but the loop continues with the
        /// next file. returnValue holds the outcome most recently assigned by any file.
        /// </summary>
        public InstallResults ProcessHotFixFiles(Component component)
        {
            InstallResults returnValue = InstallResults.Success;

            // HasInstallDir is set by ValidateInstallDirectory; without it no file is touched and
            // the result is Failed.
            if (component.HasInstallDir)
            {
                // Nests backups under the deployment package id, e.g. BackupRoot\<component
                // name>\<DeploymentPkgId>, so backups from different hotfix packages of one
                // product are kept apart.
                this._productSpecificBackupLocation = Path.Combine(GetProductSpecificBackupLocation(component.Name), 
                                                                   component.DeploymentPkgId);

                if (!Directory.Exists(this._productSpecificBackupLocation))
                {
                    Directory.CreateDirectory(this._productSpecificBackupLocation);
                }

                foreach (HotFixFile hotFixFile in component.HotFix.HotFixFiles)
                {
                    //Backup and then replace old file

                    try
                    {
                        switch (hotFixFile.Type)
                        {
                            case HotfixFileTypes.Dll:
                            case HotfixFileTypes.Config:
                            case HotfixFileTypes.EXE:
                                // Source is looked up by bare file name in the hotfix folder,
                                // while the target uses the file's static or dynamic relative path
                                // under the install directory.
                                string sourceFilePath = Path.Combine(PathToHotfixFiles, hotFixFile.Name);
                                string targetFilePath = Path.Combine(component.InstallDir, GetRelativeFilePath(hotFixFile, component.InstallDir));

                                // Nothing is backed up or copied unless HotFixFile.ReplaceExisting
                                // returns true for this source and target pair.
                                if (HotFixFile.ReplaceExisting(sourceFilePath, targetFilePath))
                                {
                                    if (File.Exists(targetFilePath))
                                    {
                                        // Writes into the package-specific folder set above,
                                        // because BackupFileForUpgrade reads the field rather than
                                        // taking a location.
                                        BackupFileForUpgrade(hotFixFile, component.InstallDir);
                                    }

                                    try
                                    {
                                        File.Copy(sourceFilePath, targetFilePath, true);
                                    }
                                    catch
                                    {
                                        // When the direct copy fails, for example because the
                                        // target is in use, MoveFileEx with
                                        // MOVEFILE_DELAY_UNTIL_REBOOT registers the source to be
                                        // moved over the target at the next restart; if even that
                                        // registration fails, the original exception goes to the
                                        // outer catch and the result becomes Failed.
                                        if (NativeMethods.MoveFileEx(sourceFilePath, targetFilePath, NativeMethods.MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT))
                                        {
                                            returnValue = InstallResults.RebootRequired;
                                        }
                                        else
                                        {
                                            throw;
                                        }
                                    }
                                }
                                break;
                            case HotfixFileTypes.Sql: // these files have not been backed up!!!
                                // ProcessSQLHotFix only acts on files that have dynamic path info;
                                // others fall through without effect.
                                ProcessSQLHotFix(hotFixFile, component.InstallDir);
                                break;

                            case HotfixFileTypes.Xsl:
                                //These files have to be backup first, then apply the hot fix
                                BackupFileForUpgrade(hotFixFile, component.InstallDir);
                                // The transform reads the copy just placed in the backup folder
                                // and writes the migrated result to the live path under the
                                // install directory; the stylesheet comes from the migration-files
                                // folder, not the hotfix folder.
                                string existingCgfFileLocation = Path.Combine(this._productSpecificBackupLocation, 
                                                                              GetRelativeFilePath(hotFixFile, component.InstallDir));
                                string newCgfFileLocation = Path.Combine(component.InstallDir, GetRelativeFilePath(hotFixFile, component.InstallDir));
                                string configFile = hotFixFile.XslFile;

                                StartTransformConfigFile(existingCgfFileLocation, newCgfFileLocation, Path.Combine(PathToMigrationFiles, hotFixFile.XslFile));
                                break;

                            default:
                                // Caught by the handler below, so an unknown type is logged and
                                // marks the run Failed instead of stopping the loop.
                                throw new Exception(String.Format("An error occured applying the hotfix file {0}. Unknown File Type {1}", hotFixFile.Name, hotFixFile.Type));
                        }
                    }
                    catch (Exception ex)
                    {
                        InstallLogger.Log(String.Format("An error occured applying the hotfix file {0}. Exception: {1}", hotFixFile.Name, InstallLogger.GetCombinedExceptionMessage(ex)), TraceEventType.Error);
                        returnValue = InstallResults.Failed;
                    }
                }
            }
            else
            {
                returnValue = InstallResults.Failed;
            }

            return returnValue;
        }

        /// <summary>
        /// Works out the component's install directory from the installed-products query for its
        /// upgrade code and returns whether one was found; it sets InstallDir and HasInstallDir as
        /// side effects.
        /// </summary>
        public bool ValidateInstallDirectory(Component component)
        {
            // Without an install package or upgrade code there is nothing to query, so the method
            // stops and leaves the component's fields unchanged.
            if (component.InstallPackage == null || string.IsNullOrEmpty(component.InstallPackage.UpgradeCode))
            {
                InstallLogger.Log(String.Format("Unable to validate InstallDir UpgradeCode is not valid for Component {0}.", component.Name), TraceEventType.Error);
                return false;
            }

            if (!string.IsNullOrEmpty(component.InstallPackage.UpgradeCode))
            {
                //Is this component already installed in the same directory as it was previously installed?
                List<Msi.TorvodexProduct> products = Msi.ProductController.FindRelatedTORVODEXProducts(component.InstallPackage.UpgradeCode);

                // Only an unambiguous single match is used; with zero or several related products
                // HasInstallDir keeps whatever value it had before.
                if (products.Count == 1)
                {
                    if (!string.IsNullOrEmpty(products[0].InstallLocation))
                    {
                        // The recorded InstallLocation is preferred; the INSTALLDIR package
                        // argument is the fallback when that location is empty.
                        component.InstallDir = products[0].InstallLocation;
                        component.HasInstallDir = true;
                    }
                    else
                    {
                        Argument arg = component.InstallPackage.Arguments.Find(a => a.Name == "INSTALLDIR");

                        if (arg != null)
                        {
                            // The argument value may hold tokens such as {!Folder} or {Param};
                            // ResolveFullPath throws ArgumentException for an unknown parameter
                            // name.
                            component.InstallDir = ResolveFullPath(arg.Value);
                            component.HasInstallDir = true;
                        }
                    }
                }

                // Only hotfix components get an error logged; for other types a missing directory
                // is reported solely through the return value.
                if (!component.HasInstallDir && component.Type == ComponentTypes.Hotfix)
                {
                    InstallLogger.Log(String.Format("An error occured applying the hotfix. Invalid InstallDir path {0}.", component.InstallDir), TraceEventType.Error);
                }
            }

            return component.HasInstallDir;
        }

        /// <summary>
        /// Copies the detected install directory into the release definition's InstallDir
        /// parameter, so later {InstallDir} tokens resolve to where the product already lives; it
        /// returns false when either side is missing.
        /// </summary>
        public bool SetInstallDirectoryParameter(Component component)
        {
            //Is there an Install Directory Parameter
            if (string.IsNullOrEmpty(component.InstallDir))
            {
                InstallLogger.Log(String.Format("Empty or null InstallDir for component {0}", component.Name), TraceEventType.Information);
                return false;
            }

            // Uses the field directly, so the configuration has to be loaded before this call.
            ConfigParameter installDirParameter = this._configuration.ReleaseDefinition.FindParameter("InstallDir");
            if (installDirParameter != null)
            {
                InstallLogger.Log(String.Format("Setting the InstallDir config parameter to the detected install directory of component {0}", component.Name), TraceEventType.Information);
                installDirParameter.Value = component.InstallDir;
                
                return true;
            }
            InstallLogger.Log(String.Format("Null InstallDir parameter for component", component.Name), TraceEventType.Error);
            return false;
        }

        /// <summary>
        /// For a dynamic SQL hotfix, reads a node value from the XML file named in DynamicPathInfo
        /// and hands it, together with the full script text, to
        /// DataLogicController.ProcessUpgradeScript; files without dynamic path info are ignored.
        /// </summary>
        public void ProcessSQLHotFix(HotFixFile hotfixFile, string installDir)
        {
            if (IsDynamic(hotfixFile))
            {
                //Figure out what the dynamic path will be
                string nodeValue = ConstructDynamicPath(hotfixFile, installDir);

                string hotFixData = string.Empty;

                // The script is read from the hotfix folder by bare file name, in whole, before it
                // is handed on.
                using (StreamReader streamReader = File.OpenText(Path.Combine(PathToHotfixFiles, hotfixFile.Name)))
                {
                    hotFixData = streamReader.ReadToEnd();
                }

                DataLogicController.ProcessUpgradeScript(nodeValue, hotFixData);

                return;
            }
            
        }

        /// <summary>
        /// First half of an upgrade: backs up every file and folder the applicable upgrades name,
        /// then replaces each upgrade's lists with only the items that were actually copied, so
        /// FinishUpgrade never restores or migrates something that has no backup.
        /// </summary>
        public void StartUpgrade(Component component, string versionString)
        {
            VersionInfo currentProductVersion = new VersionInfo();
            // Version parsing matches FinishUpgrade, so both pick the same set of upgrades for the
            // same version string.
            string[] versionParts = versionString.Split('.');
            currentProductVersion.Major = Convert.ToInt32(versionParts[0]);
            currentProductVersion.Minor = Convert.ToInt32(versionParts[1]);
            currentProductVersion.Revision = Convert.ToInt32(versionParts[2]);
            try
            {
                currentProductVersion.Build = Convert.ToInt32(versionParts[3]);
            }
            catch (IndexOutOfRangeException)
            {
                currentProductVersion.Build = 0;
            }


            if (component != null)
            {
                // Runs before any backup so properties reflecting the current layout are recorded
                // on the component first.
                DetectSmartClientDeployment(component);

                component.Upgrades.Sort();
                this._productSpecificBackupLocation = GetProductSpecificBackupLocation(component.Name);

                // Keeps upgrades at or above the current version that name at least one backup or
                // migrate file; an upgrade holding only config files is skipped here.
                List<Upgrade> upgradeList = component.Upgrades.FindAll(u => currentProductVersion.CompareTo(u.Version) < 1 && (u.BackupFiles.Count > 0 || u.MigrateFiles.Count > 0));

                if (upgradeList != null && upgradeList.Count > 0)
                {
                    foreach (Upgrade upgrade in upgradeList)
                    {
                        List<BackupFile> backupFileResults = new List<BackupFile>();
                        foreach (BackupFile backupFile in upgrade.BackupFiles)
                        {
                            // A false return means a non-required item was missing and is dropped;
                            // copy failures throw instead and end the whole upgrade.
                            if (StartProcessBackupFile(backupFile, component.InstallDir, this._productSpecificBackupLocation))
                            {
                                backupFileResults.Add(backupFile);
                            }
                            
                        }
                        // Clearing and refilling the same list keeps the Upgrade object shared
                        // with the caller while filtering its contents.
                        upgrade.BackupFiles.Clear();
                        upgrade.BackupFiles.AddRange(backupFileResults);

                        List<MigrateFile> migrateFileResults = new List<MigrateFile>();
                        foreach (MigrateFile migrateFile in upgrade.MigrateFiles)
                        {
                            // Migrate files are backed up too, because FinishUpgrade transforms
                            // from the backup copy; the call also records RelativeBackupLocation
                            // on the item for that later step.
                            if (StartProcessBackupFile(migrateFile, component.InstallDir, this._productSpecificBackupLocation))
                            {
                                migrateFileResults.Add(migrateFile);
                            }
                        }
                        upgrade.MigrateFiles.Clear();
                        upgrade.MigrateFiles.AddRange(migrateFileResults);
                    }
                }
            }
            else
            {
                throw new ArgumentException("Invalid reference to the Component object passed.", "component");
            }
        }

        /// <summary>
        /// Hotfixing Smart Client.  Due to the changes of the Smart Client Component (- Component  -> StringComponentProperties). This method is used to retrieve the Smart Client properties information.  
        /// </summary>
        /// <param name="component">First Created by the Smart Client Merchant Deposti Proxy</param>
        private void DetectSmartClientDeployment(Component component)
        {
            // Exact, case-sensitive match on the component name; every other component returns
            // here untouched.
            if (component.Name != "Merchant Smart Deposit Proxy")
            {
                return;
            }

            StringComponentProperties smartClientProperties = new StringComponentProperties();

            // A null InstallDir makes Path.Combine throw ArgumentNullException.
            DirectoryInfo directoryInfo = new DirectoryInfo(Path.Combine(component.InstallDir, "Client"));
            if (directoryInfo.Exists)
            {
                // Each subfolder that exists under the install directory becomes a property with
                // the value "true"; an absent folder adds nothing.
                smartClientProperties.Properties.Add(new StringProperty("Client", "true"));
            }

            DirectoryInfo directoryInfox86 = new DirectoryInfo(Path.Combine(component.InstallDir, "Clientx86"));
            if (directoryInfox86.Exists)
            {
                smartClientProperties.Properties.Add(new StringProperty("Clientx86", "true"));
            }


            if (smartClientProperties.Properties.Count > 0)
            {
                // Existing string properties are kept and the detected ones appended, so repeated
                // calls can add duplicate entries.
                if (component.Properties is StringComponentProperties)
                {
                    (component.Properties as StringComponentProperties).Properties.AddRange(smartClientProperties.Properties);
                }
                else
                {
                    // Any properties object of another type is replaced outright and its contents
                    // are lost.
                    component.Properties = smartClientProperties;
                }
            }
        }

        /// <summary>
        /// Runs all of the tier's file system tasks once; the tier is marked complete only when
        /// every task succeeded, so a later call repeats every task, including those that succeeded
        /// before.
        /// </summary>
        public bool CompleteFileSystemTasks(InstallTier tier)
        {
            bool returnValue = true;

            if (tier.IsFileSystemTasksComplete)
            {
                return true;
            }

            foreach (FileSystemTask fsTask in tier.FileSystemTasks)
            {
                // &= evaluates ProcessFileSystemTask each time, so one failure does not stop the
                // remaining tasks.
                returnValue &= ProcessFileSystemTask(fsTask);
            }

            tier.IsFileSystemTasksComplete = returnValue;

            return returnValue;
        }

        /// <summary>
        /// The component overload keeps no completion flag, so each call runs every task again.
        /// </summary>
        public bool CompleteFileSystemTasks(InstallComponent installComponent)
        {
            bool returnValue = true;

            foreach (FileSystemTask fsTask in installComponent.Component.FileSystemTasks)
            {
                returnValue &= ProcessFileSystemTask(fsTask);
            }
            
            return returnValue;
        }

        #region Misc
        /// <summary>
        /// Resolves the given string by replacing tokens matching DotNet SpecialFolders expressions or parameter expressions.
        /// </summary>
        /// <param name="s">The string to resolve.</param>
        /// <returns></returns>
        public static string ResolveFilePath(string s, params object[] replacementList)
        {
            // Only {!Folder}, {%Var} and {digit...} tokens are handled here; other tokens, such as
            // config parameters, are left in the string as written.
            string[] encodings = GetEncodings(s);

            foreach (string encoding in encodings)
            {
                string value;
                if (DecodeExpression(encoding, out value, replacementList))
                {
                    // Replace swaps every occurrence of the token, so a token repeated in the
                    // string is resolved once and substituted everywhere.
                    s = s.Replace(encoding, value);
                }
            }

            return s;
        }

        /// <summary>
        /// Resolves the value against config system parameters in download config file
        /// </summary>
        /// <param name="s">The expression to resolve.</param>
        /// <returns>The resolved value.</returns>
        public string ResolveValue(string s, params object[] replacementList)
        {
            // Like ResolveFilePath but falls back to release-definition parameters, e.g.
            // "{InstallDir}\logs" with InstallDir = C:\App gives C:\App\logs; unresolved tokens
            // stay as written.
            string[] encodings = GetEncodings(s);
            foreach (string encoding in encodings)
            {
                string value;
                bool isValueResolved = false;

                isValueResolved = DecodeExpression(encoding, out value, replacementList);

                if (!isValueResolved)
                {
                    // The braces are trimmed so the bare name is looked up; "ReleasePath" also
                    // resolves here even when no parameter of that name exists.
                    isValueResolved = GetConfigParameterValue(encoding.Trim(new char[] { '{', '}' }), out value);
                }

                if (isValueResolved)
                {
                    s = s.Replace(encoding, value);
                }
            }

            return s;
        }

        /// <summary>
        /// Splits out brace tokens left to right without nesting: "a{x}b{y}" yields "{x}" and
        /// "{y}", while "{a{b}" yields the single token "{a{b}" because the close brace is searched
        /// for after the first open brace. A trailing "{" with no close ends the scan. A null
        /// string throws.
        /// </summary>
        public static string[] GetEncodings(string s)
        {
            List<string> encodingList = new List<string>();

            int encodingStart = s.IndexOf('{');
            int encodingEnd = -1;
            
            if (encodingStart >= 0)
            {
                encodingEnd = s.IndexOf('}', encodingStart);
            }

            while (encodingStart >= 0 && encodingEnd >= 0)
            {
                encodingList.Add(s.Substring(encodingStart, encodingEnd - encodingStart + 1));

                // The search resumes at the close brace itself, which cannot be an open brace, so
                // adjacent tokens like "{x}{y}" are both found.
                encodingStart = s.IndexOf('{', encodingEnd);
                if (encodingStart >= 0)
                {
                    encodingEnd = s.IndexOf('}', encodingStart);
                }
            }

            return encodingList.ToArray();
        }

        public static bool DecodeExpression(string expression, out string value, params object[] replacementList)
        {
            try
            {
                // The second character selects the kind; a string shorter than two characters
                // throws IndexOutOfRangeException, which the catch turns into a false result.
                switch (expression[1])
                {
                    case '!':
                        // Strips the leading "{!" and the trailing "}" to get the enum name; an
                        // unknown name makes Enum.Parse throw and the method returns false.
                        expression = expression.Substring(2, expression.Length - 3);
                        Environment.SpecialFolder special = (Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), expression);
                        value = Environment.GetFolderPath(special);
                        return true;
                    case '%':
                        // "{%TEMP}" becomes "%TEMP" here and "%TEMP%" once the closing percent is
                        // appended; an undefined variable is left unexpanded by
                        // ExpandEnvironmentVariables and still counts as resolved.
                        expression = expression.Substring(1, expression.Length - 2);
                        value = Environment.ExpandEnvironmentVariables(expression + "%");
                        return true;
                    default:
                        if (Char.IsDigit(expression[1]))
                        {
                            // The whole token is used as the format string, so "{0}" takes the
                            // first replacement argument; too few arguments throw FormatException,
                            // which yields false.
                            value = String.Format(expression, replacementList);
                            return true;
                        }
                        break;
                }
            }
            catch
            {
            }

            value = String.Empty;
            return false;
        }
        #endregion
        private void ResolveInputSourcesAgainstConfigParameters(List<InputSource> inputSources)
        {
            foreach (InputSource inputSource in inputSources)
            {
                foreach (InputSourceArgument argument in inputSource.Arguments)
                {
                    // Only the ResolvedValue is written; the original Value is kept, so resolving
                    // again starts from the raw expression.
                    argument.ResolvedValue = ResolveValue(argument.Value);
                }
            }
        }

        #region Process File System Tasks

        /// <summary>
        /// Runs one file system task and reports success; any exception is logged at Information
        /// level and turned into false rather than thrown. Tasks with SetPermission need the
        /// WindowsUsername parameter, since its value is the account that receives the rights.
        /// </summary>
        private bool ProcessFileSystemTask(FileSystemTask fsTask)
		{
            bool returnValue = true;
            
            try
            {
                InstallLogger.Log(String.Format("** Processing file system task: {0}", fsTask.Name), TraceEventType.Information);

                // The release version is formatted through its own ToString(format) overload; the
                // resulting text is appended to backup names so each release's backup is kept
                // separately.
                string suffixForBackupDir = this.Configuration.ReleaseVersion.ToString("{0}{1}{2}{3}");

                ResolveInputSourcesAgainstConfigParameters(fsTask.InputSources);


                bool winServiceUser = false;
                ConfigParameter windowsService = this.Configuration.ReleaseDefinition.FindParameter("WindowsUsername");

                if (windowsService != null)
                {
                    // When ServiceLogon.IsValid accepts the configured user for LocalSystem,
                    // winServiceUser is true and every ACL step below is skipped.
                    winServiceUser = ServiceLogon.IsValid(windowsService.Value, ServiceLogons.LocalSystem);
                }

                switch (fsTask.Type)
                {
                    case FileSystemTaskType.Copy:
                        if (!fsTask.RecurseSubFolders)
                        {
                            // The source is taken relative to the release folder without token
                            // resolution, while the target is token-resolved; a rooted source wins
                            // in Path.Combine.
                            string sourcePath = Path.Combine(Configuration.ReleasePath, fsTask.Source);
                            string targetPath = ResolveFullPath(fsTask.Target);

                            if (FileSystemOperator.IsFolder(sourcePath)) //Folder Copy
                            {
                                // A folder backup needs all three conditions, e.g. target
                                // C:\App\web becomes the sibling C:\App\webBackup<suffix>, with no
                                // separator added before "Backup".
                                if (fsTask.Overwrite && Directory.Exists(targetPath) && fsTask.BackupBeforeOverwrite)
                                {
                                    FileSystemOperator.CopyFolders(new DirectoryInfo(targetPath), new DirectoryInfo(targetPath + "Backup" + suffixForBackupDir), true);
                                }

                                //Perform Copy
                                FileSystemOperator.CopyFolders(new DirectoryInfo(sourcePath), new DirectoryInfo(targetPath), fsTask.Overwrite);

                                // Set Permission
                                if (!winServiceUser)
                                {
                                    if (fsTask.SetPermission)
                                    {
                                        // Rights go to the configured account with container and
                                        // object inheritance, so subfolders and files created
                                        // later pick them up.
                                        FileSystemOperator.AddDirectorySecurity(targetPath, windowsService.Value,
                                                                                   fsTask.Permissions,
                                                                                   InheritanceFlags.ContainerInherit |
                                                                                   InheritanceFlags.ObjectInherit,
                                                                                   PropagationFlags.None,
                                                                                   AccessControlType.Allow);
                                    }
                                }
                            }
                            else //File Copy
                            {
                                // Overwriting a file always keeps the previous copy as
                                // target.Backup.<suffix>, regardless of BackupBeforeOverwrite;
                                // without Overwrite an existing target is left alone.
                                if (fsTask.Overwrite)
                                {
                                    if (File.Exists(targetPath))
                                    {
                                        File.Copy(targetPath, targetPath + ".Backup." + suffixForBackupDir, true);
                                    }

                                    //Perform Copy
                                    File.Copy(sourcePath, targetPath, true);
                                }
                                else if (!File.Exists(targetPath))
                                {
                                    File.Copy(sourcePath, targetPath);
                                }
                            }
                        }
                        else
                        {
                            // A recursive copy treats the target as a parent folder and writes
                            // into each of its subfolders.
                            ProcessRecursiveOperation(fsTask);
                        }
						break;
                    case FileSystemTaskType.Create:
                        string dirPath = ResolveFullPath(fsTask.Target);

                        if (!Directory.Exists(dirPath))
                        {
                            // CreateDirectory also creates any missing parent folders on the way.
                            Directory.CreateDirectory(dirPath);
                        }

                        if (!winServiceUser)
                        {
                            if (fsTask.SetPermission)
                            {
                                FileSystemOperator.AddDirectorySecurity(dirPath, windowsService.Value,
                                                                           fsTask.Permissions,
                                                                           InheritanceFlags.ContainerInherit |
                                                                           InheritanceFlags.ObjectInherit,
                                                                           PropagationFlags.None,
                                                                           AccessControlType.Allow);
                            }
                        }
                        break;
                    case FileSystemTaskType.SetPermission:
                        string targetDir = ResolveFullPath(fsTask.Target);
                        
                        //Set Permission
                        if (!winServiceUser)
                        {
                            // A SetPermission task still does nothing unless its SetPermission
                            // flag is also true.
                            if (fsTask.SetPermission)
                            {
                                FileSystemOperator.AddDirectorySecurity(targetDir, windowsService.Value,
                                                                           fsTask.Permissions,
                                                                           InheritanceFlags.ContainerInherit |
                                                                           InheritanceFlags.ObjectInherit,
                                                                           PropagationFlags.None,
                                                                           AccessControlType.Allow);
                            }
                        }
                        break;
                    case FileSystemTaskType.Remove:
                        string path = ResolveFullPath(fsTask.Target);

                        if (FileSystemOperator.IsFolder(path))
                        {
                            // Folders are removed with their whole contents.
                            Directory.Delete(path, true);
                        }
                        else
                        {
                            FileSystemOperator.DeleteFile(path);
                        }
						break;
                    case FileSystemTaskType.Move:

                        string moveSourcePath = ResolveFullPath(fsTask.Source);
                        string moveTargetPath = ResolveFullPath(fsTask.Target);

                        if (FileSystemOperator.IsFolder(moveSourcePath)) //Folder Move
                        {
                            // A move is a copy followed by a delete; the source is removed only
                            // when both paths exist afterwards, so a failed copy leaves the source
                            // in place.
                            FileSystemOperator.CopyFolders(new DirectoryInfo(moveSourcePath), new DirectoryInfo(moveTargetPath), fsTask.Overwrite);

                            if (Directory.Exists(moveSourcePath) && Directory.Exists(moveTargetPath))
                            {
                                // The source folder is deleted together with its contents once
                                // the copy is in place.
                                Directory.Delete(moveSourcePath, true);
                            }
                        }
                        else if (File.Exists(moveSourcePath)) //File Move
                        {
                            // With Overwrite false, File.Copy throws when the target exists; the
                            // catch below reports false and the source remains.
                            File.Copy(moveSourcePath, moveTargetPath, fsTask.Overwrite);

                            if (File.Exists(moveSourcePath) && File.Exists(moveTargetPath))
                            {
                                File.Delete(moveSourcePath);
                            }
                        }

						break;
                }
            }
            catch (Exception ex)
            {
                InstallLogger.Log(String.Format("An exception occured while processing file system task: {0}, Details: {1}", fsTask.Name, InstallLogger.GetCombinedExceptionMessage(ex)), TraceEventType.Information);
                returnValue = false;
            }

            return returnValue;
        }

        private void ProcessRecursiveOperation(FileSystemTask fsTask)
        {
            // The source is token-resolved before being combined with ReleasePath; a rooted result
            // replaces the release folder entirely.
            string sourcePath = Path.Combine(Configuration.ReleasePath, ResolveFullPath(fsTask.Source));
            string parentFolderPath = ResolveFullPath(fsTask.Target);

            string targetPath = String.Empty;
            string subFolderPath = String.Empty;

            DirectoryInfo parentFolderDirInfo = new DirectoryInfo(parentFolderPath);
            // The task works on the immediate subfolders of the target; a missing target folder
            // makes GetDirectories throw, which ProcessFileSystemTask reports as a failure.
            DirectoryInfo[] subFolderDirList = parentFolderDirInfo.GetDirectories();

            //Perform recursive copy operation from pathToSourceFolder to targetPath
            if (!FileSystemOperator.IsFolder(sourcePath))
            {
                string srcFileName = new FileInfo(sourcePath).Name;

                if (fsTask.Overwrite)
                {
                    for (int i = 0; i < subFolderDirList.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(fsTask.PathFromParentFolder))
                        {
                            // Example: target C:\Sites with subfolders A and B,
                            // PathFromParentFolder "bin" and source x.dll gives
                            // C:\Sites\A\bin\x.dll and C:\Sites\B\bin\x.dll; a missing bin folder
                            // makes File.Copy throw.
                            subFolderPath = Path.Combine(subFolderDirList[i].FullName, fsTask.PathFromParentFolder);

                            targetPath = Path.Combine(subFolderPath, srcFileName);

                        }
                        else
                        {
                            targetPath = Path.Combine(subFolderDirList[i].FullName, srcFileName);
                        }

                        File.Copy(sourcePath, targetPath, true);
                    }
                }
                else
                {
                    for (int i = 0; i < subFolderDirList.Length; i++)
                    {
                        // Without Overwrite, a file is placed only where none exists yet, using
                        // the same target layout as the overwrite branch.
                        targetPath = String.IsNullOrEmpty(fsTask.PathFromParentFolder) ? Path.Combine(subFolderDirList[i].FullName, srcFileName) : Path.Combine(Path.Combine(subFolderDirList[i].FullName, fsTask.PathFromParentFolder), srcFileName);

                        if (!File.Exists(targetPath))
                        {
                            File.Copy(sourcePath, targetPath);
                        }
                    }
                }
            }
            else
            {
                // A folder source is copied only when Overwrite is set; otherwise this branch does
                // nothing.
                if (fsTask.Overwrite)
                {
                    for (int i = 0; i < subFolderDirList.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(fsTask.PathFromParentFolder))
                        {
                            subFolderPath = Path.Combine(subFolderDirList[i].FullName, fsTask.PathFromParentFolder);
                        }
                        else
                        {
                            subFolderPath = subFolderDirList[i].FullName;
                        }

                        if (Directory.Exists(subFolderPath))
                        {
                            //Backing up previous!!!!

                            FileSystemOperator.CopyFolders(new DirectoryInfo(subFolderPath), new DirectoryInfo(subFolderPath + "Backup"), true);
                        }

                        FileSystemOperator.CopyFolders(new DirectoryInfo(sourcePath), new DirectoryInfo(subFolderPath), fsTask.Overwrite);
                    }
                }
            }
        }
        #endregion



        #region Process Config File
        /// <summary>
        /// Rewrites one config file in place: the name is either a {!Folder} path or relative to
        /// the install directory. The whole text is read, parameters are applied, and the result is
        /// written back. A missing file throws ArgumentException.
        /// </summary>
        private void ProcessConfigFileUpdateForNewInstall(ConfigFile configFile, string installDir, string productSpecificBackupLocation = "")
        {
            FileInfo configFileInfo;
            if (ContainsDotNetSpecialFolder(configFile.Name))
            {
                configFileInfo = new FileInfo(ResolveFilePath(configFile.Name));
            }
            else
            {
                configFileInfo = new FileInfo(Path.Combine(installDir, configFile.Name));
            }
            if (File.Exists(configFileInfo.FullName))
            {
                string configFileContent;

                using (StreamReader streamReader = new StreamReader(File.OpenRead(configFileInfo.FullName)))
                {
                    configFileContent = streamReader.ReadToEnd();
                }
                 

                // All substitutions work on the in-memory string, so the file is rewritten exactly
                // once whatever the number of settings.
                ProcessConfigFileParameters(configFile, ref configFileContent);

                // FileMode.Create truncates the file before writing, and StreamWriter writes with
                // its default UTF-8 encoding whatever the file's original encoding was.
                using (StreamWriter streamWriter = new StreamWriter(File.Open(configFileInfo.FullName, FileMode.Create, FileAccess.ReadWrite)))
                {
                    streamWriter.Write(configFileContent);    
                }

                if (!String.IsNullOrEmpty(productSpecificBackupLocation))
                {
                    // Only the file name is kept, so config files from different subfolders with
                    // the same name overwrite each other in the backup folder.
                    File.Copy(configFileInfo.FullName, Path.Combine(productSpecificBackupLocation, configFileInfo.Name), true);
                }
            }
            else
            {
                throw new ArgumentException("The config file to be modified could not be found");
            }
        }

        /// <summary>
        /// For each config-file parameter, finds the matching release-definition parameter by exact
        /// name and applies each of its settings whose condition holds. Names that are {!Folder} or
        /// {%Var} tokens get a throwaway parameter holding the resolved value; other unmatched
        /// names are skipped.
        /// </summary>
        public void ProcessConfigFileParameters(ConfigFile configFile, ref string fileContent)
        {
            foreach (ConfigFileParameter configFileParameter in configFile.ConfigFileParameters)
            {
                // Circumvent local release definition update for system parameters.
                ConfigParameter configParameter = this._configuration.ReleaseDefinition.ConfigParameters.Find(parameter => parameter.Name == configFileParameter.Name);
                if (configParameter == null)
                {
                    if (ContainsDotNetSpecialFolder(configFileParameter.Name) || ContainsEnvironmentVariable(configFileParameter.Name))                    
                    {
                        // The throwaway parameter is never added to ReleaseDefinition, so the
                        // token is resolved again on each call.
                        configParameter = new ConfigParameter();
                        configParameter.Name = configFileParameter.Name;
                        configParameter.Value = ResolveValue(configFileParameter.Name);
                    }
                    else
                    {
                        continue;
                    }                       
                }

                // But any setting would depend on the release definition data to be modified
                foreach (Setting setting in configFileParameter.Settings)
                {
                    // With no ValueExpression the new value stays empty, so a Replace setting
                    // deletes the found text.
                    string newValue = string.Empty;

                    // To solve the multi-line text replacement problem
                    if (!string.IsNullOrEmpty(setting.ValueExpression))
                    {
                        // The parameter value fills {0}, e.g. ValueExpression "key={0}$$newline"
                        // with value 42 gives "key=42" plus a line break; literal braces must be
                        // doubled or string.Format throws and the exception propagates.
                        newValue = string.Format(setting.ValueExpression, configParameter.Value);
                        newValue = newValue.Replace("$$newline", Environment.NewLine);
                        newValue = newValue.Replace("$$tab", "\t");
                    }

                    // To solve the condition propagation problem
                    bool bPropagate = true;

                    switch (setting.ConditionType)
                    {
                        case ConditionTypes.InstalledProductExists:
                            bPropagate = false;
                            foreach (InstallTier tier in this.Configuration.InstallConfig.Tiers)
                            {
                                // The setting applies when any tier lists a component named by
                                // ConditionExpression that is either selected for install or
                                // already installed.
                                if (tier.Components.Find(_installComponent => _installComponent.Name == setting.ConditionExpression && (_installComponent.Install || _installComponent.Status == InstallStatus.Installed)) != null)
                                {
                                    bPropagate = true;
                                    break;
                                }
                            }

                            break;

                        case ConditionTypes.IfThen:
                            // IfThen applies the setting only when the parameter value equals
                            // ConditionExpression, ignoring case under the current culture.
                            bPropagate = configParameter.Value.Equals(setting.ConditionExpression, StringComparison.CurrentCultureIgnoreCase) ? true : false;

                            break;

                        case ConditionTypes.IfThenElse:
                            // IfThenElse is the inverse: the setting applies only when the value
                            // differs from ConditionExpression.
                            bPropagate = configParameter.Value.Equals(setting.ConditionExpression, StringComparison.CurrentCultureIgnoreCase) ? false : true;

                            break;

                        case ConditionTypes.None:
                            bPropagate = true;

                            break;

                        default:
                            // Unknown condition types suppress the setting.
                            bPropagate = false;

                            break;
                    }

                    if (bPropagate)
                    {
                        switch (setting.Search)
                        {
                            case SearchTypes.Text:
                                // Unknown search types leave the content unchanged.
                                fileContent = TextModify(setting.Type, fileContent, setting.FindExpression, newValue);
                                break;
                            case SearchTypes.XPath:
                                fileContent = XmlModify(setting.Type, fileContent, setting.FindExpression, newValue);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        private static string TextModify(SettingTypes settingType, string text, string find, string newValue)
        {
            // Setting types not listed below return the text unchanged.
            string returnValue = text;

            switch (settingType)
            {
                case SettingTypes.Replace:
                    // Every occurrence is replaced; an empty find string makes string.Replace
                    // throw ArgumentException.
                    returnValue = text.Replace(find, newValue);
                    break;
                case SettingTypes.Remove:
                    returnValue = text.Replace(find, string.Empty);
                    break;
                case SettingTypes.InsertBefore:
                    returnValue = TextInsert(text, find, newValue, true);
                    break;
                case SettingTypes.InsertAfter:
                    returnValue = TextInsert(text, find, newValue, false);
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Inserts newValue at every occurrence of find. After "a;b;" with find ";" and value "X"
        /// gives "a;Xb;X"; before gives "aX;bX;". The index is advanced past each inserted text so
        /// the loop never matches inside it.
        /// </summary>
        private static string TextInsert(string text, string find, string newValue, bool insertBefore)
        {
            string returnValue = text;
            int index = 0;
            while ((index = returnValue.IndexOf(find, index)) != -1)
            {
                if (!insertBefore)
                {
                    index += find.Length;
                }

                returnValue = returnValue.Insert(index, newValue);
                index += newValue.Length;

                if (insertBefore)
                {
                    // After an insert-before the index sits on the match itself; stepping one
                    // character past it prevents finding the same match again and looping forever.
                    ++index;
                }
            }

            return returnValue;
        }

        private static string XmlModify(SettingTypes settingType, string xml, string xpath, string newValue)
        {
            XmlDocument configFileXmlDoc = new XmlDocument();
            // A null resolver means external resources such as DTDs are not fetched while parsing.
            configFileXmlDoc.XmlResolver = null;
            configFileXmlDoc.LoadXml(xml);

            // Only the first node matching the XPath is changed; when nothing matches, the node is
            // null and the switch throws NullReferenceException.
            XmlNode targetXmlNode = configFileXmlDoc.SelectSingleNode(xpath);

            switch (settingType)
            {
                case SettingTypes.Replace:
                    // InnerXml parses newValue as markup, so it must be a well-formed fragment,
                    // and text with unescaped "<" or "&" makes it throw.
                    targetXmlNode.InnerXml = newValue;
                    break;
                case SettingTypes.Remove:
                    targetXmlNode.ParentNode.RemoveChild(targetXmlNode);
                    break;
                default:
                    // InsertBefore and InsertAfter exist only for text search; with XPath they
                    // throw.
                    throw new NotImplementedException("XmlModify has no implementation for SettingType " + settingType.ToString());
            }

            // The document is written back indented, so whitespace in the original file is not
            // preserved even where nothing changed.
            return GetXmlString(configFileXmlDoc);
        }

        private static string GetXmlString(XmlDocument doc)
        {
            StringWriter sw = new StringWriter();
            XmlTextWriter tw = new XmlTextWriter(sw);
            tw.Formatting = System.Xml.Formatting.Indented;
            doc.WriteContentTo(tw);
            return sw.GetStringBuilder().ToString();
        }
        #endregion Process Config File

        #region Tasks

        /// <summary>
        /// Copies one backed-up file or folder from the backup location back to the install
        /// directory, or to RestorePath under it. Copy errors are logged and rethrown. A missing
        /// backup folder is skipped silently, while a missing backup file throws from File.Copy.
        /// </summary>
        private void StartProcessRestoreFile(BackupFile backupfile, string installDir, string productSpecificBackupLocation)
        {
            InstallLogger.Log(string.Format("Starting restore for file {0} at path {1} ", backupfile.Name, backupfile.StaticPath), TraceEventType.Information);

            if (IsFile(backupfile))
            {
                try
                {
                    // A {!Folder} StaticPath makes the resolved folder the target directory and
                    // the bare name the relative path, matching how BackupFileForUpgrade stored
                    // it.
                    if (ContainsDotNetSpecialFolder(backupfile.StaticPath))
                    {
                        // Environment Variable for Destination Path
                        installDir = ResolveFullPath(backupfile.StaticPath);
                        backupfile.RelativeBackupLocation = backupfile.Name;
                    }
                    else if (String.IsNullOrEmpty(backupfile.RelativeBackupLocation))
                    {
                        // A RelativeBackupLocation already set during backup is kept, so restore
                        // reads exactly where the backup wrote.
                        backupfile.RelativeBackupLocation = GetRelativeFilePath(backupfile, installDir);
                    }

                    FileInfo sourceFileInfo;
                    FileInfo targetFileInfo;
                    
                    if (String.IsNullOrEmpty(backupfile.RestorePath))
                    {
                        //File Restoration
                        sourceFileInfo = new FileInfo(Path.Combine(productSpecificBackupLocation, backupfile.RelativeBackupLocation));

                        targetFileInfo = new FileInfo(Path.Combine(installDir, backupfile.RelativeBackupLocation));
                    }
                    else
                    {
                        //Restore To different location
                        sourceFileInfo = new FileInfo(Path.Combine(productSpecificBackupLocation, backupfile.RelativeBackupLocation));

                        // With a RestorePath the file lands in installDir\RestorePath\Name,
                        // dropping its original subfolder.
                        targetFileInfo = new FileInfo(Path.Combine(Path.Combine(installDir, backupfile.RestorePath), backupfile.Name));
                    }

                    File.Copy(sourceFileInfo.FullName, targetFileInfo.FullName, true);
                    Trace.WriteLine(String.Format("Copied '{0}' to '{1}'", sourceFileInfo.FullName, targetFileInfo.FullName), "Debug");
                }
                catch (Exception ex)
                {
                    InstallLogger.Log(string.Format("Restoration of the file {0} failed. Details: {1}", backupfile.Name, InstallLogger.GetCombinedExceptionMessage(ex)), TraceEventType.Error);
                    throw;
                }
            }
            else
            {
                DirectoryInfo sourceFileInfo;
                DirectoryInfo targetFileInfo;

                if (String.IsNullOrEmpty(backupfile.RestorePath))
                {
                    // Folder Restoration
                    sourceFileInfo = new DirectoryInfo(Path.Combine(productSpecificBackupLocation, GetRelativeFolderPath(backupfile, installDir)));
                    targetFileInfo = new DirectoryInfo(Path.Combine(installDir, GetRelativeFolderPath(backupfile, installDir)));
                }
                else
                {
                    // Restore To Different Place
                    sourceFileInfo = new DirectoryInfo(Path.Combine(productSpecificBackupLocation, GetRelativeFolderPath(backupfile, installDir)));

                    targetFileInfo = new DirectoryInfo(Path.Combine(installDir, backupfile.RestorePath));
                }

                if (Directory.Exists(sourceFileInfo.FullName))
                {
                    try
                    {
                        FileSystemOperator.CopyFolders(sourceFileInfo, targetFileInfo, true);
                    }
                    catch (Exception ex)
                    {
                        InstallLogger.Log(string.Format("Restoration of the folder {0} failed. Details: {1}", sourceFileInfo.Name, InstallLogger.GetCombinedExceptionMessage(ex)), TraceEventType.Error);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Backs up one entry from the install directory to the backup location and returns false
        /// only when a non-required item is missing; copy failures are logged and rethrown.
        /// </summary>
        private bool StartProcessBackupFile(FileBase backupFile, string installDir, string productSpecificBackupLocation)
        {
            InstallLogger.Log(string.Format("Starting backup for file\\folder {0} at path {1} ", backupFile.Name, backupFile.StaticPath), TraceEventType.Information);
            bool retVal = true;

            if (!IsFile(backupFile))
            {
                // The relative folder path is stored on the entry so a later restore or transform
                // finds the same location.
                backupFile.RelativeBackupLocation = GetRelativeFolderPath(backupFile, installDir);

                DirectoryInfo sourceFileInfo = new DirectoryInfo(Path.Combine(installDir, backupFile.RelativeBackupLocation));
                DirectoryInfo targetFileInfo = new DirectoryInfo(Path.Combine(productSpecificBackupLocation, backupFile.RelativeBackupLocation));

                if (!sourceFileInfo.Exists && !backupFile.Required)
                {
                    InstallLogger.Log(string.Format("Backup of the folder {0} failed:  Non-required folder does not exist.", sourceFileInfo.Name), TraceEventType.Warning);
                    return false;
                }

                try
                {
                    FileSystemOperator.CopyFolders(sourceFileInfo, targetFileInfo, true);
                }
                catch (Exception ex)
                {
                    InstallLogger.Log(string.Format("Backup of the folder {0} failed:  {1}", sourceFileInfo.Name, InstallLogger.GetCombinedExceptionMessage(ex)), TraceEventType.Error);
                    throw;
                }
            }
            else
            {
                // Only a MigrateFile can ask for a recursive backup; IsRecurseSubFolders would
                // throw on any other type, so the type is checked first.
                if (IsMigrateFile(backupFile))
                {
                    if (IsRecurseSubFolders(backupFile))
                    {
                        retVal = BackupFilesRecursivelyForUpgrade(backupFile, installDir);
                    }
                    else
                    {
                        retVal = BackupFileForUpgrade(backupFile, installDir);
                    }
                }
                else
                {
                    retVal = BackupFileForUpgrade(backupFile, installDir);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Treats the folder holding installDir\relative path as a parent and copies the named file
        /// from each immediate subfolder that has it. For example, StaticPath "Sites" with
        /// subfolders A and B gives Backup\Sites\A\web.config and Backup\Sites\B\web.config. The
        /// method returns true unless a copy throws.
        /// </summary>
        private bool BackupFilesRecursivelyForUpgrade(FileBase backupFile, string installDir)
        {
            backupFile.RelativeBackupLocation = GetRelativeFilePath(backupFile, installDir);
            FileInfo sourceFileInfo = new FileInfo(ParameterValidator.Sanitize(Path.Combine(installDir, backupFile.RelativeBackupLocation), ParameterInputType.FileName));

            DirectoryInfo topFolder = new DirectoryInfo(sourceFileInfo.DirectoryName);

            DirectoryInfo[] directoryList = topFolder.GetDirectories();

            for (int i = 0; i < directoryList.Length; i++)
            {
                if (File.Exists(Path.Combine(Path.Combine(topFolder.ToString(), directoryList[i].ToString()), backupFile.Name)))
                {

                    FileInfo sourceFileInfoList = new FileInfo(Path.Combine(Path.Combine(topFolder.ToString(), directoryList[i].ToString()), backupFile.Name));

                    // The target keeps only the parent folder's name, not its full relative path;
                    // StageConfigFileTransform later reads the same layout back.
                    FileInfo targetFileInfoList = new FileInfo(Path.Combine(Path.Combine(Path.Combine(this._productSpecificBackupLocation, topFolder.Name), directoryList[i].Name), backupFile.Name));

                    if (!Directory.Exists(targetFileInfoList.Directory.ToString()))
                    {
                        Directory.CreateDirectory(targetFileInfoList.Directory.ToString());
                    }

                    if (!sourceFileInfoList.Exists && !backupFile.Required)
                    {
                        InstallLogger.Log(string.Format("Backup of the file {0} failed:  Non-required file does not exist.", sourceFileInfoList.Name), TraceEventType.Warning);
                    }
                    else
                    {
                        try
                        {
                            File.Copy(sourceFileInfoList.FullName, targetFileInfoList.FullName, true);
                        }
                        catch (Exception ex)
                        {
                            InstallLogger.Log(string.Format("Backup of the file {0} failed:  {1}", sourceFileInfoList.Name, InstallLogger.GetCombinedExceptionMessage(ex)), TraceEventType.Error);
                            throw;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies one file from the install directory, or from a {!Folder} path, into the current
        /// backup location and records its relative path on the entry. It returns false when a
        /// non-required file is missing; a missing required file throws from File.Copy, which is
        /// logged and rethrown.
        /// </summary>
        private bool BackupFileForUpgrade(FileBase backupFile, string installDir)
        {
            if (ContainsDotNetSpecialFolder(backupFile.StaticPath))
            {
                int start = backupFile.StaticPath.IndexOf("{");
                int end = backupFile.StaticPath.IndexOf("}");
                // Takes the text between "{!" and the first "}": for "{!ProgramFiles}\X" start is
                // 0 and end is 14, so Substring(2, 12) gives "ProgramFiles".
                string identifier = backupFile.StaticPath.Substring(start + 2, end - start - 2);

                Environment.SpecialFolder special = (Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), identifier);
                installDir = backupFile.StaticPath.Replace("{!" + identifier + "}", Environment.GetFolderPath(special));
                // For a special-folder path the backup is stored under the bare file name, flat in
                // the backup location.
                backupFile.RelativeBackupLocation = backupFile.Name;
            }
            else
            {
                backupFile.RelativeBackupLocation = GetRelativeFilePath(backupFile, installDir);
            }
            InstallLogger.Log(string.Format("Install Directory {0} ", installDir), TraceEventType.Verbose);
            InstallLogger.Log(string.Format("RelativeBackupLocation {0} ", backupFile.RelativeBackupLocation), TraceEventType.Verbose);
            InstallLogger.Log(string.Format("_productSpecificBackupLocation {0} ", this._productSpecificBackupLocation), TraceEventType.Verbose);
            InstallLogger.Log(string.Format("backupFile.RelativeBackupLocation {0} ", backupFile.RelativeBackupLocation), TraceEventType.Verbose);
            FileInfo sourceFileInfo = new FileInfo(ParameterValidator.Sanitize(Path.Combine(installDir, backupFile.RelativeBackupLocation), ParameterInputType.FileName));

            if (!sourceFileInfo.Exists && !backupFile.Required)
            {
                InstallLogger.Log(string.Format("Backup of the file {0} failed:  Non-required file does not exist.", sourceFileInfo.Name), TraceEventType.Warning);
                return false;
            }

            // The field is used, not a parameter, so the caller must have set the backup location
            // before this call.
            FileInfo targetFileInfo = new FileInfo(Path.Combine(this._productSpecificBackupLocation, backupFile.RelativeBackupLocation));

            if (!Directory.Exists(targetFileInfo.Directory.ToString()))
            {
                Directory.CreateDirectory(targetFileInfo.Directory.ToString());
            }

            try
            {
                File.Copy(sourceFileInfo.FullName, targetFileInfo.FullName, true);
            }
            catch (Exception ex)
            {
                InstallLogger.Log(string.Format("Backup of the file {0} failed:  {1}", sourceFileInfo.FullName, InstallLogger.GetCombinedExceptionMessage(ex)), TraceEventType.Error);
                throw;
            }

            return true;
        }

        /// <summary>
        /// Works out where the migrated file goes and hands it to the transform stage. Static
        /// entries reuse RelativeBackupLocation from the backup step when it is set. Dynamic
        /// entries recompute their path from the XML node each time.
        /// </summary>
        private void StartProcessMigrateFile(MigrateFile migrateFile, string installDir, string backupLocation)
        {
            InstallLogger.Log(string.Format("Starting migration for file {0} at path {1} ", migrateFile.Name, migrateFile.StaticPath), TraceEventType.Information);

            string pathToTargetFile = string.Empty;

            if (!IsDynamic(migrateFile))
            {
                // Special-folder handling only happens when no relative path was stored; a value
                // already recorded during backup is used with installDir as passed.
                if (String.IsNullOrEmpty(migrateFile.RelativeBackupLocation))
                {
                    if (ContainsDotNetSpecialFolder(migrateFile.StaticPath))
                    {
                        // Environment Variable for Destination Path
                        installDir = ResolveFullPath(migrateFile.StaticPath);
                        migrateFile.RelativeBackupLocation = migrateFile.Name;
                    }
                    else
                    {
                        migrateFile.RelativeBackupLocation = GetRelativeFilePath(migrateFile, installDir);
                    }
                }
                pathToTargetFile = Path.Combine(installDir, migrateFile.RelativeBackupLocation);
            }
            else
            {
                // Dynamic paths may be rooted, in which case Path.Combine ignores installDir and
                // uses the resolved path as is.
                pathToTargetFile = Path.Combine(installDir, GetRelativeFilePath(migrateFile, installDir));
            }

            StageConfigFileTransform(migrateFile, pathToTargetFile, installDir);
        }

        private void StageConfigFileTransform(MigrateFile migrateFile, string pathToTargetFile, string installDir)
        {
            // Only MigrateFile reaches here, so the cast inside IsRecurseSubFolders holds.
            if (!IsRecurseSubFolders(migrateFile))
            {
                if (String.IsNullOrEmpty(migrateFile.RelativeBackupLocation))
                {
                    migrateFile.RelativeBackupLocation = GetRelativeFilePath(migrateFile, installDir);
                }

                // Reads the old content from the backup copy and writes the transformed result to
                // the live path, using the XSL named on the entry from the migration folder.
                StartTransformConfigFile(Path.Combine(this.ProductSpecificBackupLocation, migrateFile.RelativeBackupLocation), pathToTargetFile, Path.Combine(PathToMigrationFiles, migrateFile.XslFile));
            }
            else
            {
                if (String.IsNullOrEmpty(migrateFile.RelativeBackupLocation))
                {
                    migrateFile.RelativeBackupLocation = GetRelativeFilePath(migrateFile, installDir);
                }

                // Mirrors BackupFilesRecursivelyForUpgrade: each subfolder under the backup's
                // parent folder that holds the file is transformed into the subfolder of the same
                // name under the install directory.
                FileInfo backupFolderPath = new FileInfo(Path.Combine(this._productSpecificBackupLocation, migrateFile.RelativeBackupLocation));

                DirectoryInfo topFolder = new DirectoryInfo(backupFolderPath.DirectoryName);

                string newFolder = Path.GetDirectoryName(Path.Combine(installDir, migrateFile.RelativeBackupLocation));

                DirectoryInfo[] directoryList = topFolder.GetDirectories();

                for (int i = 0; i < directoryList.Length; i++)
                {
                    if (File.Exists(Path.Combine(Path.Combine(topFolder.ToString(), directoryList[i].ToString()), migrateFile.Name)))
                    {
                        FileInfo configFileLocation = new FileInfo(Path.Combine(Path.Combine(topFolder.ToString(), directoryList[i].ToString()), migrateFile.Name));
                        FileInfo newFileLocaiton = new FileInfo(Path.Combine(Path.Combine(newFolder, directoryList[i].ToString()), migrateFile.Name));

                        StartTransformConfigFile(configFileLocation.FullName, newFileLocaiton.FullName, Path.Combine(PathToMigrationFiles, migrateFile.XslFile));
                    }
                }
            }
        }

        /// <summary>
        /// Transforms an existing config file with an XSL into a new path. The pre-transform
        /// content is first kept as existing + "-" + xsl name, e.g. web.config-v2.xsl. After the
        /// sequence, both the existing path and the new path hold the formatted, transformed
        /// output.
        /// </summary>
        private void StartTransformConfigFile(string pathToExistingCgfFile, string pathToNewCfgFile, string pathToTransformFile)
        {
            pathToExistingCgfFile = ParameterValidator.Sanitize(pathToExistingCgfFile, ParameterInputType.FileName);
            pathToNewCfgFile = ParameterValidator.Sanitize(pathToNewCfgFile, ParameterInputType.FileName);
            pathToTransformFile = ParameterValidator.Sanitize(pathToTransformFile, ParameterInputType.FileName);

            string existingConfigFileName = new FileInfo(pathToTransformFile).Name;
            File.Copy(pathToExistingCgfFile, pathToExistingCgfFile + "-" + existingConfigFileName, true);

            XmlOperator.TransformFile(pathToExistingCgfFile, pathToNewCfgFile, pathToTransformFile);

            //Copy the transform file to the existing file
            File.Copy(pathToNewCfgFile, pathToExistingCgfFile, true);

            // Formatting reads from a temporary copy so the output can be written to the new path,
            // then the formatted result is copied over the existing path again and the temporary
            // file is removed.
            File.Copy(pathToNewCfgFile, pathToExistingCgfFile + "temp", true);
            XmlOperator.FormatXmlDocument(pathToExistingCgfFile + "temp", pathToNewCfgFile);

            File.Copy(pathToNewCfgFile, pathToExistingCgfFile, true);
            File.Delete(ParameterValidator.Sanitize(pathToExistingCgfFile + "temp", ParameterInputType.FileName));

        }


        #endregion

        #region Helper Routines

        /// <summary>
        /// Reads the XML file named in DynamicPathInfo from the install directory and returns the
        /// value at its source node, trimmed to the directory part when it holds a separator
        /// ("C:\Data\db.mdf" gives "C:\Data"). When the file is missing and not required, the
        /// missing file's own full path is returned instead.
        /// </summary>
        private string ConstructDynamicPath(FileBase fileBase, string InstallDir)
        {
            string tempNodeValue = String.Empty;
            FileInfo sourceFileInfo = new FileInfo(ParameterValidator.Sanitize(Path.Combine(InstallDir, fileBase.DynamicPathInfo.SourceFile), ParameterInputType.FileName));

            if (!sourceFileInfo.Exists && !fileBase.Required)
            {
                return sourceFileInfo.FullName;
            }

            // A rooted result here makes later Path.Combine calls with installDir return this path
            // unchanged.
            tempNodeValue = XmlOperator.RetrieveXmlNodeValue(sourceFileInfo.FullName, fileBase.DynamicPathInfo.SourceNode, false);

            if (tempNodeValue.IndexOf(Path.DirectorySeparatorChar) > -1)
            {
                tempNodeValue = Path.GetDirectoryName(tempNodeValue);
            }
            return tempNodeValue;
        }

        private bool IsFile(FileBase fileBase)
        {
            // An empty name marks a whole-folder entry; callers branch between file and folder
            // handling on this.
            if (string.IsNullOrEmpty(fileBase.Name))
            {
                return false;
            }
            return true;
        }

        private bool IsDynamic(FileBase fileBase)
        {
            // DynamicPathInfo itself is dereferenced, so every entry must carry that object even
            // when its source file is empty.
            if (string.IsNullOrEmpty(fileBase.DynamicPathInfo.SourceFile))
            {
                return false;
            }
            return true;
        }

        private bool IsMigrateFile(FileBase fileBase)
        {
            if (fileBase as MigrateFile != null)
            {
                return true;
            }
            return false;
        }

        private bool IsRecurseSubFolders(FileBase migrateFile)
        {
            // The as-cast yields null for other types and the property read then throws, so
            // callers pass only MigrateFile instances.
            if ((migrateFile as MigrateFile).RecurseSubFolders)
            {
                return true;
            }
            return false;
        }

        public bool ContainsDotNetSpecialFolder(string file)
        {
            // A prefix test only; a token later in the string is not detected, and null throws.
            return file.StartsWith("{!");
        }

        public bool ContainsEnvironmentVariable(string file)
        {
            return file.StartsWith("{%");
        }

        private string GetRelativeFolderPath(FileBase fileBase, string installDir)
        {
            if (!IsDynamic(fileBase))
            {
                // "." maps to a lone separator and "Logs" maps to "Logs\"; the trailing separator
                // marks the result as a folder.
                if (String.Compare(fileBase.StaticPath, ".") == 0)
                {
                    return Path.DirectorySeparatorChar.ToString();
                }
                else
                {
                    return fileBase.StaticPath + Path.DirectorySeparatorChar;
                }
            }
            else
            {
                return ConstructDynamicPath(fileBase, installDir) + Path.DirectorySeparatorChar;
            }
        }

        private string GetRelativeFilePath(FileBase fileBase, string installDir)
        {
            if (!IsDynamic(fileBase))
            {
                // "." or null puts the file at the root of its base folder; "bin" with "app.dll"
                // gives "bin\app.dll".
                if (String.Compare(fileBase.StaticPath, ".") == 0 || fileBase.StaticPath == null)
                {
                    return fileBase.Name;
                }
                else
                {
                    return Path.Combine(fileBase.StaticPath, fileBase.Name);
                }
            }
            else
            {
                if (String.IsNullOrEmpty(fileBase.StaticPath))
                {
                    return Path.Combine(ConstructDynamicPath(fileBase, installDir), fileBase.Name);
                }
                else
                {
                    // A static prefix is combined before the dynamic part, but a rooted dynamic
                    // path replaces that prefix in Path.Combine.
                    return Path.Combine(Path.Combine(fileBase.StaticPath, ConstructDynamicPath(fileBase, installDir)), fileBase.Name);
                }
            }
        }

        /// <summary>
        /// Resolves one leading token: {!Folder}, {%Var}, {^...} or {Param}. Only the first token
        /// is replaced, and an expression that does not start with "{" is returned unchanged even
        /// if it contains tokens further on.
        /// </summary>
        public string ResolveFullPath(string expression)
        {
            //Determine if Expression is a Special Dot Net Folder
            if (expression.StartsWith("{!"))
            {
                int start = expression.IndexOf("{");
                int end = expression.IndexOf("}");
                string identifier = expression.Substring(start + 2, end - start - 2);

                Environment.SpecialFolder special = (Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), identifier);
                return expression.Replace("{!" + identifier + "}", Environment.GetFolderPath(special));
            }
            //Determine if Expression is a Windows Environment Variable
            if (expression.StartsWith("{%"))
            {
                int start = expression.IndexOf("{");
                int end = expression.IndexOf("}");
                string identifier = expression.Substring(start + 2, end - start - 2);
                string result = Environment.ExpandEnvironmentVariables("%" + identifier + "%");
                return expression.Replace("{%" + identifier + "}", result);
            }
            // Resolving value via xpath
            if (expression.StartsWith("{^"))
            {
                // Form: "{^Param}\{0},<xml file path>,<xpath>". The file path is resolved
                // recursively, the XPath result is read, "^" is removed from the first part, and
                // that part is resolved and used as a format string. For example
                // "{^InstallDir}\{0},..." with node value logs gives C:\App\logs. Commas inside
                // the XPath are not supported, since only the third part is used.
                string[] tokens = expression.Split(',');

                string xPathResult = XmlOperator.RetrieveXmlNodeValue(ResolveFullPath(tokens[1]), tokens[2], false);

                tokens[0] = tokens[0].Remove(1, 1);

                return string.Format(ResolveFullPath(tokens[0]), xPathResult);
            }
            //Determine if Expression is a config parameter
            if (expression.StartsWith("{"))
            {
                int start = expression.IndexOf("{");
                int end = expression.IndexOf("}");
                string identifier = expression.Substring(start + 1, end - start - 1);

                // Goes through the Configuration property, so the configuration is loaded on
                // demand; an unknown name throws ArgumentException instead of leaving the token.
                ConfigParameter configParameter = Configuration.ReleaseDefinition.FindParameter(identifier);
                if (configParameter == null)
                {
                    throw new ArgumentException(string.Format("Parameter not found in release definition: {0}", identifier));
                }

                return expression.Replace("{" + identifier + "}", configParameter.Value);
            }

            return expression;
        }

        private bool GetConfigParameterValue(string configParameterName, out string value)
        {
            // A real parameter named ReleasePath takes precedence over the built-in fallback
            // below, which matches that name ignoring case.
            ConfigParameter configParameter = this.Configuration.ReleaseDefinition.FindParameter(configParameterName);

            if (configParameter != null)
            {
                value = configParameter.Value;
                return true;
            }
            else if (String.Equals("ReleasePath", configParameterName, StringComparison.CurrentCultureIgnoreCase))
            {
                value = this.Configuration.ReleasePath;
                return true;
            }

            value = String.Empty;
            return false;
        }

        /// <summary>
        /// Returns BackupDirectoryRoot\&lt;argument&gt; and creates it when missing; callers pass
        /// the component name, e.g. C:\Data\Backup\&lt;version&gt;\&lt;name&gt;.
        /// </summary>
        internal string GetProductSpecificBackupLocation(string UpgradeCode)
        {
            string productBackupLocation = Path.Combine(this.BackupDirectoryRoot, UpgradeCode);

            if (!Directory.Exists(productBackupLocation))
            {
                Directory.CreateDirectory(productBackupLocation);
            }

            return productBackupLocation;
        }

        #endregion
    }
}
