namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration
{
    using System.Configuration;

    /// <summary>
    /// Provides ConfigurationSection for notifications, which contains a list of 
    /// provider specific custom configuration elements.  See Deposit Gateway Services 
    /// Configuration Files section of the 
    /// Deposit Gateway Services Installation Guide for more information about this section.  
    /// <a href="Configuration.xml#DepositGateway.Configs.Notifications.NotificationConfiguration">config</a>
    /// </summary>
    public class NotificationConfiguration : ConfigurationSection
    {
        /// <summary>
        /// Contains Providers
        /// </summary>
        public const string providersProperty = "providers";

        #region Public Property(ies)

        /// <summary>
        /// Gets or sets the collection of providers contained in the 
        /// section
        /// </summary>
        [ConfigurationProperty(providersProperty, IsRequired = true)]
        public ProvidersCollection Providers
        {
            get
            {
                // Required, so a section without a providers element fails to load.
                return (ProvidersCollection)base[providersProperty];
            }
        }

        #endregion Public Property(ies)

        #region Public Static Method(s)

        /// <summary>
        /// Returns an instance of the Notification Configuration
        /// as specified in the Notification Host configuration file.
        /// </summary>
        /// <returns>
        /// NotificationConfiguration object
        /// </returns>
        public static NotificationConfiguration LoadConfiguration()
        {
            // The section name must match the configuration file; if the section is absent,
            // GetSection returns null and so does this method.
            return (NotificationConfiguration)System.Configuration.ConfigurationManager.GetSection("notificationConfiguration");
        }
        #endregion Public Static Method(s)
    }
}
