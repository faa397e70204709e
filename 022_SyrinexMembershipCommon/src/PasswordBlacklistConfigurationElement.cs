/*
 * Reads the password blacklist from configuration: an enabled attribute and a words collection
 * edited with add, clear and remove child tags.
 */
using System.Configuration;

namespace Syrinex.Membership.Common
{
    public class PasswordBlacklistConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("enabled")]

        public bool Enabled
        {
            get => (bool)this["enabled"];
            set => this["enabled"] = value;
        }

        [ConfigurationProperty("words", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(PasswordBlacklistConfigurationElements), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        public PasswordBlacklistConfigurationElements Words
        {
            // Read-only; the framework creates and fills the collection while parsing
            // configuration.
            get => (PasswordBlacklistConfigurationElements)this["words"];
        }
    }
}
