/*
 * Holds the client agent's timing settings in a configuration section: a polling interval, a run
 * delay and a health-check interval. Each is stored in the section's property bag under its
 * attribute name.
 */
using System;
using System.Configuration;

namespace Syrinex.Direct.Branch.ClientService
{
    public class ClientUploadManagerConfigurationSection : ConfigurationSection, Syrinex.Direct.DepositGateway.Configuration.IClientAgentConfiguration
    {
        const string intervalName = "interval";
        const string runDelayName = "runDelay";
        const string healtchCheckName = "healthCheck";

        public ClientUploadManagerConfigurationSection()
            : base()
        {
            // Defaults of 10 and 15 minutes apply unless the configuration file supplies interval
            // or runDelay. healthCheck gets no default here.
            this.Interval = TimeSpan.FromMinutes(10d);
            this.RunDelay = TimeSpan.FromMinutes(15d);
        }

        [ConfigurationProperty(intervalName)]
        public TimeSpan Interval
        {
            get { return (TimeSpan)base[intervalName]; }
            set { base[intervalName] = value; }
        }

        [ConfigurationProperty(runDelayName)]
        public TimeSpan RunDelay
        {
            get { return (TimeSpan)base[runDelayName]; }
            set { base[runDelayName] = value; }
        }

        [ConfigurationProperty(healtchCheckName)]
        public TimeSpan HealthCheckInterval
        {
            get { return (TimeSpan)base[healtchCheckName]; }
            set { base[healtchCheckName] = value; }
        }
    }
}
