/*
 * Groups counters under a name and a description, both stored as XML attributes, and writes each
 * entry of the Counters list as a Counter element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class Category
    {
        private string _name;
        private string _description;
        /// <summary>
        /// Starts null, unlike the list fields of Component and ConfigFile.
        /// </summary>
        private List<Counter> _counters;

        [XmlAttribute("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute("Description")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [XmlArrayItem("Counter", IsNullable = false)]
        public List<Counter> Counters
        {
            get { return _counters; }
            set { _counters = value; }
        }
    }
}
