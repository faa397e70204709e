/*
 * Defines a configuration section with one optional integer, the refresh rate in minutes, which
 * defaults to 10 when the attribute is absent and is clamped to 2–1440 when assigned through the
 * property setter.
 */
namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration
{
    #region Namespaces

    using System.Configuration;

    #endregion Namespaces

    /// <summary>
    /// Provides ConfigurationSection for report emails.
    /// </summary>
    public class ReportsEmailConfiguration : ConfigurationSection
    {
        #region Public Constant(s)

        /// <summary>
        /// Attribute name used both in the ConfigurationProperty declaration and as the key into
        /// the base property bag.
        /// </summary>
        public const string refreshRateProperty = "refreshRateInMinutes";
        public const int DefaultRefreshRate = 10;

        #endregion Public Constant(s)

        #region Public Property(ies)

        /// <summary>
        /// Gets or sets the refresh rate in minutes
        /// </summary>
        [ConfigurationProperty(refreshRateProperty, DefaultValue = DefaultRefreshRate, IsRequired = false)]
        public int RefreshRate
        {
            get
            {
                // The getter returns the stored value as is; it does not clamp it.
                return (int)base[refreshRateProperty];
            }
            set
            {
                // Assigned values are clamped to this range. For example, 1 stores 2, 3000 stores
                // 1440 and 30 stores 30.
                int minRefreshRates = 2;
                int maxRefreshRates = 1440;
                if (value < minRefreshRates)
                    base[refreshRateProperty] = minRefreshRates;
                else if (value > maxRefreshRates)
                    base[refreshRateProperty] = maxRefreshRates;
                else
                    base[refreshRateProperty] = value;
            }
        }

        #endregion Public Property(ies)

    }

}
