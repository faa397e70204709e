/*
 * Binds a configuration section holding the password blacklist element and loads it by section
 * name.
 */
using System.Configuration;

namespace Syrinex.Membership.Common
{
    public class PasswordConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("blacklist")]
        public PasswordBlacklistConfigurationElement Blacklist
        {
            get => (PasswordBlacklistConfigurationElement)this["blacklist"];
            set => this["blacklist"] = value;
        }

        /// <summary>
        /// Returns null for a null or empty name, or when GetSection finds nothing. A section of
        /// another type fails the cast.
        /// </summary>
        public static PasswordConfigurationSection FromAppConfig(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                return (PasswordConfigurationSection)ConfigurationManager.GetSection(name);
            }

            return null;
        }

    }
}
