/*
 * Holds a script's name and target database as two string properties, each read from and written
 * to an XML attribute by XmlSerializer.
 */
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class Script
    {
        private string _name;
        private string _database;
        
        [XmlAttribute(AttributeName="Database")]
        public string Database
        {
          get => _database;
            set => _database = value;
        }

        [XmlAttribute(AttributeName="Name")]
        public  string Name
        {
          get => _name;
            set => _name = value;
        }
    }
}
