/*
 * Types each element as a TypeStringConfigurationElement and uses its Key as the identity for name
 * lookup and for removal.
 */
using System.Configuration;

namespace Syrinex.Direct.Configuration
{
    public class TypeStringConfigurationElementCollection : ConfigurationElementCollection<TypeStringConfigurationElement>
    {
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((TypeStringConfigurationElement) element).Key;
        }
    }
}
