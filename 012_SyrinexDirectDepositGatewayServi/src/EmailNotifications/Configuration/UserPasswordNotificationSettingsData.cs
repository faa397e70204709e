/*
 * Declares a configuration section that adds no properties of its own; the class carries only a
 * single public constant holding its element name.
 */
namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration
{
    #region Namespaces

    using System.Configuration;

    #endregion Namespaces

    /// <summary>
    /// UserPasswordNotificationSettingsData Configuration section
    /// inside ProviderSpecificSettings.
    /// </summary>
    public class UserPasswordNotificationSettingsData : ConfigurationSection
    {
        #region Public Constant(s)

        /// <summary>
        /// Public constant holding the section's element name string; nothing in this class reads
        /// it.
        /// </summary>
        public const string SectionName = "userPasswordNotificationSettings";

        #endregion Public Constant(s)
    }
}
