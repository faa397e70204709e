/*
 * Reads a config-file section whose types collection maps string keys to type names; both
 * attributes are required.
 */
using System.Configuration;

namespace Syrinex.Direct.Configuration
{
    public class TypeMapConfigurationSection : ConfigurationSection 
    {
        
        /// <summary>
        /// The collection is written as add, clear and remove child elements inside a types
        /// element, because IsDefaultCollection is false.
        /// </summary>
        [ConfigurationProperty("types", IsDefaultCollection= false), 
        ConfigurationCollection(typeof(TypeStringConfigurationElement), 
            AddItemName = "add", ClearItemsName="clear", RemoveItemName="remove")]
        public TypeStringConfigurationElementCollection Types    {
            get
            {
                var items = (TypeStringConfigurationElementCollection)base["types"];
                return items;
            }
        }

        /// <summary>
        /// ConfigurationManager.GetSection returns null when the section is absent, and that null
        /// passes through the cast and is returned. A section handled by another type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        public static TypeMapConfigurationSection FromAppConfig(string sectionName) {
            var section = (TypeMapConfigurationSection)ConfigurationManager.GetSection(sectionName);
            return section;
        }
    }

    public class TypeStringConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("key", IsRequired = true)]
        public string Key {
            get {
                return (string)base["key"];
            }
            set
            {
                base["key"] = value;
            }
        }

        [ConfigurationProperty("type", IsRequired = true)]
        public string FullTypeName {
            get {
                return (string)base["type"];
            }
            set
            {
                base["type"] = value;
            }
        }
        
    }

}
