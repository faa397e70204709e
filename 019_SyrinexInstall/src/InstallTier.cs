using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    /// <summary>
    /// Represents a tier in an install.  Common tiers are Web, Client and Server.  Not all tiers need to be installed, envisioned that tiers that are not installed would be
    /// pertinent to installations that span more than one machine.
    /// </summary>
    public class InstallTier : ConfigObjectBase
    {
        public InstallTier()
        {
        }

        private bool _install;
        private List<InstallComponent> _installComponents = new List<InstallComponent>();
        private string _description = string.Empty;
        /// <summary>
        /// Starts as an empty list so an XML file without this element still yields a usable
        /// collection.
        /// </summary>
        private List<FileSystemTask> _fileSystemTasks = new List<FileSystemTask>();
        private bool _isFileSystemTasksComplete;
        /// <summary>
        /// Built lazily by FindComponent and never rebuilt.
        /// </summary>
        private Dictionary<string, InstallComponent> _componentMap;
        private InstallStatus _status;
        private List<EnvironmentRequirement> _environmentRequirements = new List<EnvironmentRequirement>();

        /// <summary>
        /// Description of the tier.
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// A list of file system tasks that are to be performed by this tier and have not been performed yet.
        /// </summary>
        public List<FileSystemTask> FileSystemTasks
        {
            get
            {
                return _fileSystemTasks;
            }
            set
            {
                _fileSystemTasks = value;
            }
        }

        /// <summary>
        /// Indicates whether this tier should be installed or updated.
        /// </summary>
        public bool Install
        {
            get
            {
                return _install;
            }
            set
            {
                _install = value;
            }
        }

        /// <summary>
        /// Status of this tier component.
        /// </summary>
        [XmlIgnore]
        public InstallStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Whether the file system tasks for this tier have been completed.
        /// </summary>
        [XmlIgnore]
        public bool IsFileSystemTasksComplete
        {
            get
            {
                return _isFileSystemTasksComplete;
            }
            set
            {
                _isFileSystemTasksComplete = value;
            }
        }

        /// <summary>
        /// A list of install components to install.
        /// </summary>
        [XmlArrayItem("Component")]
        public List<InstallComponent> Components
        {
            get
            {
                return _installComponents;
            }
            set
            {
                // Replacing the list after FindComponent has run leaves the name map pointing at
                // the old components.
                _installComponents = value;
            }
        }

        /// <summary>
        /// A list of environment requirements that must be present before an install can continue.  Examples would be required and preferred antivirus vendor software.
        /// </summary>
        [XmlArrayItem("Requirement")]
        public List<EnvironmentRequirement> EnvironmentRequirements
        {
            get
            {
                return _environmentRequirements;
            }
            set
            {
                _environmentRequirements = value;
            }
        }

        /// <summary>
        /// Finds an InstallComponent by its name in the tier component list.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public InstallComponent FindComponent(string name)
        {
            // Built on first lookup and never refreshed, so components added later are not found.
            if (_componentMap == null)
            {
                _componentMap = new Dictionary<string, InstallComponent>();
                foreach (var component in _installComponents)
                {
                    // Keys match case-sensitively, and with duplicate names the last component
                    // wins.
                    _componentMap[component.Name] = component;
                }
            }
            InstallComponent component2 = null;
            // Returns null for an unknown name instead of throwing.
            _componentMap.TryGetValue(name, out component2);
            return component2;
        }


    }
}
