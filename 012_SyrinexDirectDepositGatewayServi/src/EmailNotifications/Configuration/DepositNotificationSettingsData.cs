/*
 * Declares a configuration section that adds no properties of its own; the class holds only one
 * public constant with the section's element name.
 */
namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration
{
    #region Namespaces

    using System.Configuration;

    #endregion Namespaces

    /// <summary>
    /// Provides ConfigurationSection for Deposit Notification Settings.
    /// </summary>
    public class DepositNotificationSettingsData : ConfigurationSection
    {
        #region Public Constant(s)

        /// <summary>
        /// Public constant holding the section's element name string; nothing in this class reads
        /// it.
        /// </summary>
        public const string SectionName = "depositNotificationSettings";

        #endregion Public Constant(s)
    }
}
