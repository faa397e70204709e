/*
 * Exposes the addresses of three Deposit Gateway web services and one SQL Server connection string
 * as read-only application settings. Each getter reads the setting by its own property name
 * through the base indexer, which returns the configured value or else the DefaultSettingValue.
 * Callers reach them only through the shared Default instance.
 */
namespace Syrinex.Direct.DepositGateway.Services.Properties
{
    using System.Configuration;

    /// <summary>
    /// The service addresses and database of the Deposit Gateway; a program overrides them in the
    /// applicationSettings section "Syrinex.Direct.DepositGateway.Services.Properties.Settings"
    /// (and connectionStrings) of its .config.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one instance so that threads sharing Default go through a
        /// thread-safe settings object.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Application-scoped settings cannot be changed at run time, which is why these properties
        /// have only getters.
        /// </summary>
        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("http://localhost/DepositGateway/DGConfigWebService.asmx")]
        public string Syrinex_Direct_DepositGateway_Services_DGConfig_DGConfigWebService
        {
            // The indexer key must match the property name exactly, or the lookup finds no such
            // setting.
            get { return (string)this["Syrinex_Direct_DepositGateway_Services_DGConfig_DGConfigWebService"]; }
        }

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("http://localhost/DepositGateway/DGDepositWebService.asmx")]
        public string Syrinex_Direct_DepositGateway_Services_DGDeposit_DGDepositWebService
        {
            get { return (string)this["Syrinex_Direct_DepositGateway_Services_DGDeposit_DGDepositWebService"]; }
        }

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.WebServiceUrl)]
        [DefaultSettingValue("http://localhost/DepositGateway/DGMessagingWebService.asmx")]
        public string Syrinex_Direct_DepositGateway_Services_DGMessaging_DGMessagingWebService
        {
            get { return (string)this["Syrinex_Direct_DepositGateway_Services_DGMessaging_DGMessagingWebService"]; }
        }

        /// <summary>
        /// Marked as a connection string, so it is read like the three addresses but kept apart
        /// from them as a database setting.
        /// </summary>
        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("Data Source=.;Initial Catalog=SyrinexDepositGateway;Integrated Security=True")]
        public string SyrinexDepositGatewayConnectionString
        {
            get { return (string)this["SyrinexDepositGatewayConnectionString"]; }
        }
    }
}
