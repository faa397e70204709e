/*
 * Holds one environment variable setting, its name an enum value and its value text, both stored
 * as XML attributes.
 */
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class EnvironmentVariable
    {
        [XmlAttribute("Name")]
        public EnvironmentVariableTypes Name { get; set; }

        [XmlAttribute("Value")]
        public string Value { get; set; }
    }
}
