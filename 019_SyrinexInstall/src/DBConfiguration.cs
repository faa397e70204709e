/*
 * Maps an XML document whose root element is Configuration and that holds a list of Upgrade
 * elements, each read into a DBUpgrade.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    [XmlType(AnonymousType = true)]
    [XmlRoot("Configuration", Namespace = "", IsNullable = false)]
    public class DBConfiguration
    {
        private List<DBUpgrade> _upgrades;

        [XmlArrayItem("Upgrade")]
        public List<DBUpgrade> Upgrades
        {
            get { return _upgrades; }
            set { _upgrades = value; }
        }
    }
}
