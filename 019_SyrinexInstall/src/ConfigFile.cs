/*
 * Describes one configuration file by name, listing the sections to encrypt and the parameters to
 * write into it. Both lists start empty, and HasEncryptedSections reports whether any section is
 * listed.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class ConfigFile
    {
        private string _name;
        private List<ConfigFileSection> _encryptSections = new List<ConfigFileSection>();
        private List<ConfigFileParameter> _configFileParameters = new List<ConfigFileParameter>();

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public List<ConfigFileSection> EncryptSections
        {
            get { return _encryptSections; }
            set { _encryptSections = value; }
        }

        public List<ConfigFileParameter> ConfigFileParameters
        {
            get { return _configFileParameters; }
            set { _configFileParameters = value; }
        }

        public ConfigFile() {}

        public bool HasEncryptedSections
        {
            // False both for a new instance and for XML that lists no sections.
            get { return _encryptSections.Count > 0; }
        }
    }
}
