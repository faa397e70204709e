/*
 * Reads the passwordMigration section: whether migration is on, and the name of the legacy hash
 * algorithm type.
 */
using System.Configuration;

namespace Syrinex.Membership.Common
{
    public class PasswordMigrationSection : ConfigurationSection
    {
        public const string SectionName = "passwordMigration";

        [ConfigurationProperty("enabled")]
        public bool EnableMigration
        {
            get => (bool)this["enabled"];
            set => this["enabled"] = value;
        }

        [ConfigurationProperty("legacyHashAlgorithmType")]
        public string LegacyHashAlgorithmType
        {
            get => (string)this["legacyHashAlgorithmType"];
            set => this["legacyHashAlgorithmType"] = value;
        }

        /// <summary>
        /// Looks up the fixed SectionName. GetSection gives null when the section is absent, so the
        /// result may be null.
        /// </summary>
        public static PasswordMigrationSection FromAppConfig()
        {
            return (PasswordMigrationSection)ConfigurationManager.GetSection(SectionName);
        }
    }
}
