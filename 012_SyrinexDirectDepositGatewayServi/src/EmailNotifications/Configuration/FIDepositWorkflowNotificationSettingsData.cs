/*
 * Declares a configuration section that adds no properties of its own; the class holds only one
 * public constant with its element name.
 */
namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration
{
    #region Namespaces

    using System.Configuration;

    #endregion Namespaces

    /// <summary>
    /// Provides ConfigurationSection for FI Deposit Notification Settings.
    /// </summary>
    public class FIDepositWorkflowNotificationSettingsData : ConfigurationSection
    {
        #region Public Constant(s)
        /// <summary>
        /// Public constant holding the section's element name string; nothing in this class reads
        /// it.
        /// </summary>
        public const string SectionName = "fiDepositWorkflowNotificationSettings";
        #endregion Public Constant(s)
    }
}
