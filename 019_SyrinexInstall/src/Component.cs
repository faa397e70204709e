/*
 * Describes one deployable component as read from the installer XML: its install package, target
 * directory, files, actions, parameters and the products it belongs to, plus flags derived from
 * them. Most list properties start as empty lists, but MimeTypes, ServiceActions,
 * ExecutableActions, EnvironmentVariables, Validations and ZipSettings are auto-properties that
 * stay null until set. GetServiceActions, GetExecutableActions and GetSupportFiles pick the
 * entries for one install sequence, and the Has properties let callers test for optional data
 * before using it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class Component
    {
        private string _name;
        private ComponentTypes _type;
        private string _specialName = string.Empty;
        private string _displayName;
        private string _deploymentPkgId = string.Empty;
        private string _deploymentPkgName = string.Empty;
        private string _dependentDeploymentPkgId = string.Empty;
        private ComponentProperties _properties = new ComponentProperties();
        private string _installDir;
        private List<string> _products = new List<string>();
        private InstallPackage _installPackage = new InstallPackage();
        private List<InputParameter> _inputParameters = new List<InputParameter>();
        private List<ConfigFile> _configFiles = new List<ConfigFile>();
        private List<Upgrade> _upgrades = new List<Upgrade>();
        private List<FileSystemTask> _fileSystemTasks = new List<FileSystemTask>();
        private List<SupportFile> _supportFiles = new List<SupportFile>();
        private List<MigrateFile> _migrateFiles = new List<MigrateFile>();
        /// <summary>
        /// Backs the HotFix property and starts null.
        /// </summary>
        private HotFix _hotFixes;
        private bool _requiresUserCredentials;

        public Component()
        {
            // The serializer runs this constructor before it applies element values, so a
            // FrameworkVersion given in the XML replaces this default.
            this.FrameworkVersion = "v4.0";
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public ComponentTypes Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public string SpecialName
        {
            get { return _specialName; }
            set { _specialName = value; }
        }

        public ComponentProperties Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        public string InstallDir
        {
            get { return _installDir; }
            set { _installDir = value; }
        }

        [XmlElement("InstallPackage")]
        public InstallPackage InstallPackage
        {
            get { return _installPackage; }
            set { _installPackage = value; }
        }

        public List<MimeType> MimeTypes { get; set; }

        public List<SupportFile> SupportFiles
        {
            get { return _supportFiles; }
            set { _supportFiles = value; }
        }

        [XmlArrayItem("File", IsNullable = false)]
        public List<MigrateFile> MigrateFiles
        {
            get { return _migrateFiles; }
            set { _migrateFiles = value; }
        }

        public List<ServiceAction> ServiceActions { get; set; }
        public List<ExecutableAction> ExecutableActions { get; set; }
        public List<EnvironmentVariable> EnvironmentVariables { get; set; }

        public List<FileSystemTask> FileSystemTasks
        {
            get { return _fileSystemTasks; }
            set { _fileSystemTasks = value; }
        }

        [XmlArrayItem("Product", IsNullable = false)]
        public List<string> Products
        {
            get { return _products; }
            set { _products = value; }
        }

        [XmlArrayItem("Parameter", IsNullable = false)]
        public List<InputParameter> InputParameters
        {
            get { return _inputParameters; }
            set { _inputParameters = value; }
        }

        [XmlArrayItem("ConfigFile", IsNullable = false)]
        public List<ConfigFile> ConfigFiles
        {
            get { return _configFiles; }
            set { _configFiles = value; }
        }

        [XmlArrayItem("Upgrade", IsNullable = false)]
        public List<Upgrade> Upgrades
        {
            get { return _upgrades; }
            set { _upgrades = value; }
        }

        [XmlArrayItem("Validation")]
        public List<ValidationComponent> Validations { get; set; }

        public ZipSettings ZipSettings { get; set; }

        public bool HasInstallPackage
        {
            // True only when there is a package and its Name is neither null nor empty; a package
            // object whose Name is unset counts as absent.
            get { return _installPackage != null && !string.IsNullOrEmpty(_installPackage.Name); }
        }

        public bool HasPerformanceCounterData
        {
            get
            {
                // Checks the disk on every read, so the answer depends on the current directory
                // and on whether the file exists at that moment.
                if (System.IO.File.Exists(this.PerformanceCounterConfigFile))
                    return true;
                return false;
            }
        }

        [XmlIgnore]
        public string PerformanceCounterConfigFile
        {
            // Built from the current directory at read time and the component name: C:\Setup with
            // the name Web gives C:\Setup\PerformanceCounters\Web.xml. XmlIgnore keeps it out of
            // the XML.
            get { return System.IO.Path.Combine(System.IO.Path.Combine(System.Environment.CurrentDirectory, "PerformanceCounters"), _name) + ".xml"; }
        }

        /// <summary>
        /// Never read from or written to the XML; only code sets it.
        /// </summary>
        [XmlIgnore]
        public bool HasInstallDir { get; set; }

        public bool HasValidation
        {
            // False both when Validations was never set and when it is empty.
            get { return this.Validations != null && this.Validations.Count > 0; }
        }

        public bool HasZipSettings
        {
            get
            {
                // True only when ZipSettings exists and at least one of its three lists has an
                // entry.
                return this.ZipSettings != null && (this.ZipSettings.ZipFiles.Count > 0 || this.ZipSettings.ZipFolders.Count > 0 || this.ZipSettings.ReplaceZipFiles.Count > 0);
            }
        }

        public List<ServiceAction> GetServiceActions(InstallSequence sequence)
        {
            // Returns a new list of the actions whose InstallSequence equals the argument.
            // ServiceActions starts null, so it must be set before this is called.
            return ServiceActions.FindAll(s => s.InstallSequence == sequence);
        }

        public List<ExecutableAction> GetExecutableActions(InstallSequence sequence)
        {
            // Same filter over ExecutableActions, which also starts null.
            return ExecutableActions.FindAll(e => e.InstallSequence == sequence);
        }

        public List<SupportFile> GetSupportFiles(InstallSequence sequence)
        {
            // SupportFiles starts as an empty list, so an unfilled component gives an empty result
            // here.
            return SupportFiles.FindAll(e => e.InstallSequence == sequence);
        }


        public bool Executable
        {
            // Decides by extension alone and ignores case under the current culture: Setup.EXE
            // gives true and setup.msi gives false.
            get { return this.InstallPackage.Name.EndsWith(".exe", StringComparison.CurrentCultureIgnoreCase); }
        }

        public bool RequiresUserCredentials
        {
            get { return _requiresUserCredentials; }
            set { _requiresUserCredentials = value; }
        }

        public bool IsProductType(string productType)
        {
            // Exact, case-sensitive match against Products, so Web does not match web.
            return _products.Exists(p => p.Equals(productType));
        }

        public HotFix HotFix
        {
            get { return _hotFixes; }
            set { _hotFixes = value; }
        }

        public string DeploymentPkgId
        {
            get { return _deploymentPkgId; }
            set { _deploymentPkgId = value; }
        }

        public string DeploymentPkgName
        {
            get { return _deploymentPkgName; }
            set { _deploymentPkgName = value; }
        }

        public string DependentDeploymentPkgId
        {
            get { return _dependentDeploymentPkgId; }
            set { _dependentDeploymentPkgId = value; }
        }

        public string VirtualDirectoryName { get; set; }

        public string FrameworkVersion { get; set; }
    }
}
