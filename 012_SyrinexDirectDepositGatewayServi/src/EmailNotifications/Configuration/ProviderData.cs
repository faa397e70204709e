namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration
{
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Linq;

    /// <summary>
    /// Provides custom section representing provider specific settings. See Deposit Gateway Services
    /// Configuration Files section of the Deposit Gateway Services Installation Guide for more information about
    /// this section.
    /// </summary>
    public class ProviderData : ConfigurationElement
    {
        /// <summary>
        /// Fully qualified string, including assembly, for the provider class.
        /// </summary>
        [ConfigurationProperty("type", IsRequired = true)]
        [TypeConverter(typeof(TypeNameConverter))]
        public System.Type Type
        {
            get
            {
                // TypeNameConverter turns the configured type name into a Type; a name that cannot
                // be resolved fails the configuration load.
                return (System.Type)this["type"];
            }
        }

        /// <summary>
        /// The messageType name.
        /// </summary>
        [ConfigurationProperty("messageType", IsRequired = true)]
        public string MessageType
        {
            get
            {
                // Serves as the key in ProvidersCollection, so it is how a provider is looked up.
                return (string)this["messageType"];
            }
        }

        /// <summary>
        /// True if the provider is enabled, false if the provider is disabled.
        /// </summary>
        [ConfigurationProperty("enabled", IsRequired = true)]
        public bool Enabled
        {
            get
            {
                // Required, like type, messageType, pollingInterval, retryDelay, both failure
                // counts and the from address; a provider element missing any of them fails to
                // load.
                return (bool)this["enabled"];
            }
        }

        /// <summary>
        /// Name of the config section containing the provider's custom configuration
        /// settings.
        /// </summary>
        [ConfigurationProperty("providerConfigSection", IsRequired = false)]
        public string ConfigSectionName
        {
            get
            {
                // Optional; null when the attribute is absent.
                return (string)this["providerConfigSection"];
            }
        }

        /// <summary>
        /// Duration between polling in milliseconds
        /// </summary>
        [ConfigurationProperty("pollingInterval", IsRequired = true)]
        public int PollingInterval
        {
            get
            {
                return (int)this["pollingInterval"];
            }
        }

        /// <summary>
        /// Delay between attempts to process messages, in milliseconds.
        /// </summary>
        [ConfigurationProperty("retryDelay", IsRequired = true)]
        public int RetryDelay
        {
            get
            {
                return (int)this["retryDelay"];
            }
        }

        /// <summary>
        /// Email address to receive summary notifications for a given messageType.
        /// </summary>
        [ConfigurationProperty("merchantSummary", IsRequired = false)]
        public string MerchantSummary
        {
            get
            {
                // Optional; null when the attribute is absent.
                return (string)this["merchantSummary"];
            }
        }

        /// <summary>
        /// Email address to receive user summary notifications for a given 
        /// messageType.
        /// </summary>
        [ConfigurationProperty("userSummary", IsRequired = false)]
        public string UserSummary
        {
            get
            {
                // Optional; null when the attribute is absent.
                return (string)this["userSummary"];
            }
        }

        /// <summary>
        /// Number of failed attempts to send an email before the provider halts further
        /// processing for some amount of time.
        /// </summary>
        [ConfigurationProperty("failuresBeforeAbort", IsRequired = true)]
        public int FailuresBeforeAbort
        {
            get
            {
                return (int)this["failuresBeforeAbort"];
            }
        }
        /// <summary>
        /// Number of failed attempts to send an email before the provider logs
        /// an event to the Notification event log.
        /// </summary>
        [ConfigurationProperty("failuresBeforeLoggingEvent", IsRequired = true)]
        public int FailuresBeforeLoggingEvent
        {
            get
            {
                return (int)this["failuresBeforeLoggingEvent"];
            }
        }

        /// <summary>
        /// Gets the "from" email address of each email that the provider will
        /// send.
        /// </summary>
        [ConfigurationProperty("emailFromAddress", IsRequired = true)]
        public string EmailFromAddress
        {
            get
            {
                return (string)this["emailFromAddress"];
            }
        }
    }
}
