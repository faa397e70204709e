/*
 * Reads monitor connection settings from a custom application configuration section, exposing the
 * URL and two integer identifiers stored as attributes of that element; callers obtain an instance
 * through FromAppConfig.
 */
using System.Configuration;

namespace Syrinex.Direct.DepositGateway.Configuration.ConfigSections
{
    /// <summary>
    /// Provide defaults for the Enteprise Monitor connection settings
    /// </summary>
    public class EnterpriseMonitorConfiguration : ConfigurationSection
    {
        /// <summary>
        /// Attribute names; each getter's indexer key must equal the name in its
        /// ConfigurationProperty attribute.
        /// </summary>
        private const string applicationIdProperty = "applicationId";
        private const string eventIdProperty = "eventId";
        private const string urlProperty = "monitorUrl";

        /// <summary>
        /// Must match the section name declared under configSections for GetSection to find it.
        /// </summary>
        public const string SectionName = "enterpriseMonitorConfiguration";
        
        public EnterpriseMonitorConfiguration()
            : base()
        {
        }

        /// <summary>
        /// Required: loading the section without monitorUrl fails with a configuration error.
        /// </summary>
        [ConfigurationProperty(EnterpriseMonitorConfiguration.urlProperty, IsRequired = true)]
        public string MonitorServiceUrl
        {
            get { return (string)base[urlProperty] ; }
            set { base[urlProperty] = value; }
        }

        [ConfigurationProperty(EnterpriseMonitorConfiguration.applicationIdProperty, IsRequired = false)]
        public int ApplicationId
        {
            get { return (int) base[applicationIdProperty]; }
            set { base[applicationIdProperty] = value; }
        }

        [ConfigurationProperty(EnterpriseMonitorConfiguration.eventIdProperty, IsRequired = false)]
        public int EventId
        {
            get { return (int) base[eventIdProperty]; }
            set { base[eventIdProperty] = value; }
        }

        /// <summary>
        /// Returns null when no section with SectionName is declared, so callers should check
        /// before use.
        /// </summary>
        public static EnterpriseMonitorConfiguration FromAppConfig()
        {
            return (EnterpriseMonitorConfiguration)
                ConfigurationManager.GetSection(EnterpriseMonitorConfiguration.SectionName);
        }
    }
}
