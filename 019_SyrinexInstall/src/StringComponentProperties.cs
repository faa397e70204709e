/*
 * Component properties kept as a list of name and value pairs, written as Property elements under
 * the StringProperties type name; FindProperty returns the index of a pair by name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    [XmlType("StringProperties")]
    public class StringComponentProperties : ComponentProperties
    {
        private List<StringProperty> _properties = new List<StringProperty>();

        public StringComponentProperties() : base() { }
        
        [XmlArrayItem("Property", IsNullable = false)]
        public List<StringProperty> Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        public int FindProperty(string name)
        {
            // Linear, case-sensitive search that returns the first match: for names A, B, A,
            // FindProperty of A gives 0, and a name that is absent gives -1.
            for (int i = 0; i < _properties.Count; i++)
                if (_properties[i].Name == name)
                    return i;
            return -1;
        }
    }

    public class StringProperty
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Value")]
        public string Value { get; set; }


        /// <summary>
        /// XmlSerializer uses this empty constructor to create instances while reading.
        /// </summary>
        public StringProperty()
        {}

        public StringProperty(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }
    }
}
