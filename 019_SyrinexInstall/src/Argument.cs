/*
 * Holds one name and value pair that XML serialization reads from and writes to the Name and Value
 * attributes of its element.
 */
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class Argument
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
