/*
 * Exposes password rules from the ConnectwarePasswordConfiguration section of the app config as
 * static properties. The section is loaded once into a static field, and each property reads from
 * that object. Most properties fall back to a default when their element is absent.
 * ConnectwarePasswordConfiguration maps the section's elements onto typed configuration elements,
 * and each CharacterClassElement gives a set of characters with a minimum count.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    /// <summary>
    /// This class reads the connectware password configuration
    /// </summary>
    internal class ConnectwarePasswordConfigReader
    {
        #region Constants

        /// <summary>
        /// `as` yields null when the section is missing or of another type, and every property
        /// below dereferences this field, so the section must exist.
        /// </summary>
        private static ConnectwarePasswordConfiguration _config = ConfigurationManager.GetSection("ConnectwarePasswordConfiguration") as ConnectwarePasswordConfiguration;

        #endregion

        /// <summary>
        /// Builds a new dictionary on each access, mapping a chars string to its minimum count; two
        /// classes with the same chars make Add throw ArgumentException.
        /// </summary>
        public static Dictionary<string, int> CharacterClasses
        {
            get
            {
                if (_config.CharacterClass == null || _config.CharacterClass.Count == 0)
                {
                    return new Dictionary<string, int>();
                }

                var result = new Dictionary<string, int>();
                foreach (CharacterClassElement charclass in _config.CharacterClass)
                {
                    result.Add(charclass.Chars, charclass.MinCount);
                }
                return result;
            }
        }

        public static int ExpirationDays
        {
            get
            {
                // Falls back to 60 days when the element object is null.
                if (_config.ExpirationDays != null)
                {
                    return _config.ExpirationDays.Value;
                }
                return 60;
            }
        }

        public static int MinimumLength
        {
            get
            {
                if (_config.MinimumLength != null)
                {
                    return _config.MinimumLength.Value;
                }
                // Falls back to 8.
                return 8;
            }
        }

        public static int MaximumLength
        {
            get
            {
                if (_config.MaximumLength != null)
                {
                    return _config.MaximumLength.Value;
                }
                // The fallback is also 8, so with neither length configured, only passwords of
                // exactly 8 characters fit both limits.
                return 8;
            }
        }

        /// <summary>
        /// Unlike the other properties, this one has no fallback.
        /// </summary>
        public static DateTime PasswordChangeTimeOfDay
        {
            get
            {
                return _config.PasswordChangeTimeOfDay.Value;
            }
        }
    }

    #region Connectware

    /// <summary>
    /// This class is required by the configuration infrastructure to manage the ConnectwarePasswordConfiguration
    /// </summary>
    internal class ConnectwarePasswordConfiguration : ConfigurationSection 
    {
        /// <summary>
        /// IsRequired makes the configuration system reject a section that lacks this element when
        /// it is loaded.
        /// </summary>
        [ConfigurationProperty("ExpirationDays", IsRequired = true)]
        public SimpleIntElement ExpirationDays
        {
            get { return this["ExpirationDays"] as SimpleIntElement; }
        }

        [ConfigurationProperty("MinimumLength", IsRequired = true)]
        public SimpleIntElement MinimumLength
        {
            get { return this["MinimumLength"] as SimpleIntElement; }
        }

        [ConfigurationProperty("MaximumLength", IsRequired = true)]
        public SimpleIntElement MaximumLength
        {
            get { return this["MaximumLength"] as SimpleIntElement; }
        }

        [ConfigurationProperty("CharacterClass", IsRequired = true)]
        public CharacterClassCollection CharacterClass
        {
            get { return this["CharacterClass"] as CharacterClassCollection; }
        }

        [ConfigurationProperty("PasswordChangeTimeOfDay", IsRequired = true)]
        public SimpleDateElement PasswordChangeTimeOfDay
        {
            get { return this["PasswordChangeTimeOfDay"] as SimpleDateElement; }
        }
    }

    /// <summary>
    /// Reads a single integer attribute, for example &lt;MinimumLength value="10" /&gt;.
    /// </summary>
    public class SimpleIntElement : ConfigurationElement 
    {
        [ConfigurationProperty("value")]
        public int Value
        {
            get { return (int)this["value"]; }
            set { this["value"] = value; }
        }
    }

    /// <summary>
    /// For example, chars="0123456789" mincount="1" becomes one CharacterClasses entry mapping the
    /// digits to 1.
    /// </summary>
    public class CharacterClassElement : ConfigurationElement
    {
        [ConfigurationProperty("chars")]
        public string Chars
        {
            get { return (string)this["chars"]; }
            set { this["chars"] = value; }
        }

        [ConfigurationProperty("mincount")]
        public int MinCount
        {
            get { return (int)this["mincount"]; }
            set { this["mincount"] = value; }
        }
    }
    #endregion
}
