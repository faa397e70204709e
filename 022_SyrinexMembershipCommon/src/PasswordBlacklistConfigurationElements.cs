/*
 * Holds blacklist words keyed by each element's Value. Because of the base constructor, two words
 * that differ only in case share one key.
 */
namespace Syrinex.Membership.Common
{
    using System.Configuration;

    public class PasswordBlacklistConfigurationElements : ConfigurationElementCollection<StringValueConfigurationElement>
    {
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((StringValueConfigurationElement)element).Value;
        }
    }
}
