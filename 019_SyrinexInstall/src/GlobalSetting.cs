/*
 * Holds one named setting from the GlobalSettings list, both parts as XML attributes;
 * Configuration.FindSetting finds it by exact Name.
 */
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class GlobalSetting
    {
        private string _name;
        private string _value;

        [XmlAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute("Value")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
