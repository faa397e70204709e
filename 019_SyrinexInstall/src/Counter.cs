/*
 * Describes one counter by name, type and help text, each read from and written to the XML
 * attribute of the same name; Category holds a list of them.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class Counter
    {
        private string _name;
        private string _type;
        private string _helpText;

        [XmlAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute("Type")]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        [XmlAttribute("HelpText")]
        public string HelpText
        {
            get { return _helpText; }
            set { _helpText = value; }
        }
    }
}
