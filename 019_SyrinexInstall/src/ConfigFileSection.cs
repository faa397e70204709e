/*
 * Holds the name of one configuration file section, stored in the Name attribute although the
 * property is called ConfigSectionName.
 */
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class ConfigFileSection
    {
        private string _configSectionName;

        [XmlAttribute("Name")]
        public string ConfigSectionName
        {
            get { return _configSectionName; }
            set { _configSectionName = value; }
        }
    }
}
