/*
 * A configuration element with a single value attribute, used as one blacklist word.
 */
using System.Configuration;

namespace Syrinex.Membership.Common
{
    public class StringValueConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("value")]
        public string Value { get => (string)this["value"]; set => this["value"] = value; }

    }
}
