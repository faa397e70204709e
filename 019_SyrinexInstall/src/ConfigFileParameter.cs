/*
 * Names a parameter of a configuration file together with its settings; the settings list starts
 * empty, so entries can be added without a null check.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class ConfigFileParameter
    {
        private string _name;
        private List<Setting> _settings = new List<Setting>();

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public List<Setting> Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        public ConfigFileParameter() { }
    }
}
