using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    /// <summary>
    /// Represents a Release, this file is extracted from the Package.zip file.
    /// </summary>
    public class InstallPackage
    {
        public InstallPackage()
        {
        }

        private string _name;
        private string _upgradeCode;
        private bool _suppressReboot;
        /// <summary>
        /// Starts empty rather than null so callers can test it without a null check.
        /// </summary>
        private string _version = string.Empty;
        private List<Argument> _arguments = new List<Argument>();

        /// <summary>
        /// Defaults to true, so an omitted element in the XML means earlier versions are
        /// uninstalled.
        /// </summary>
        private bool _uninstallOnUpgrade = true;

        /// <summary>
        /// The name of the package.
        /// </summary>
        public string Name 
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        [XmlElement("PromptForReboot")]
        public bool PromptForReboot { get; set; }

        /// <summary>
        /// The Upgrade code is used by msiexec installers.  This value is provided by the author of the msi.
        /// </summary>
        public string UpgradeCode
        {
            get
            {
                return _upgradeCode;
            }
            set
            {
                _upgradeCode = value;
            }
        }

        /// <summary>
        /// The "effective" version.  For certain install packages there is no version provided i.e., an exe, in which case this version may be forced in
        /// the case of sequential ordering of release versions.
        /// </summary>
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }


        /// <summary>
        /// Command line arguments to pass to the msiexec installer.
        /// </summary>
        [XmlArrayItem("Argument", IsNullable = false)]
        public List<Argument> Arguments
        {
            get
            {
                return _arguments;
            }
            set
            {
                _arguments = value;
            }
        }

        /// <summary>
        /// Whether the installation component should attempt to uninstall an earlier detected version of this installer.
        /// </summary>
        public bool UninstallOnUpgrade
        {
            get
            {
                return _uninstallOnUpgrade;
            }
            set
            {
                _uninstallOnUpgrade = value;
            }
        }

        /// <summary>
        /// Whether the prerequisite installer should suppress the reboot that the installer might want to perform upon installation.  This value is ignored for exe installers
        /// and is used for msi's only.
        /// </summary>
        public bool SuppressReboot
        {
            get
            {
                return _suppressReboot;
            }
            set
            {
                _suppressReboot = value;
            }
        }

        /// <summary>
        /// Finds an argument based upon an argument name.  This is case-sensitive.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Argument FindArgument(string name)
        {
            // Returns the first argument with an exact, case-sensitive name match, or null when
            // none matches.
            return Arguments.Find(delegate(Argument a) { return a.Name == name; });
        }
        /// <summary>
        /// Matches by name only; the argument's value is ignored.
        /// </summary>
        public Argument FindArgument(Argument arg)
        {
            return FindArgument(arg.Name);
        }

    }
}
