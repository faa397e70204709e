/*
 * Defines the configuration section that groups all exception monitor settings. It holds a page
 * refresh rate plus one child element for each monitor: export, health check, deposit, end-of-day
 * incomplete, idle active runs, no deposit transmissions and submitted deposits after end of day.
 * As a ConfigurationSection it is found by section name in the application's configuration. Each
 * child property returns the element held under its name, cast to that monitor's config class. The
 * page refresh rate is the only value here that is clamped when set; the other settings are
 * corrected when read.
 */
using System;
using System.Configuration;


namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Summary description for MonitorConfigurationSection.
    /// </summary>
    /// <revisions>
    ///		2005.1 SR031: Exception Monitor Configurable Settings.
    ///     2005.1 SR037: Exception Monitor Auto Refresh Display.
    /// </revisions>
    public class MonitorConfiguration : ConfigurationSection
    {
        //******************************************************************
        //  Private Constants
        //******************************************************************

        // Custom Configuration Element Names
        const string pageRefreshRateProperty = "pageRefreshRate";
        const string exportMonitorProperty = "exportMonitor";
        const string depositMonitorProperty = "depositMonitor";
        const string healthCheckMonitorProperty = "healthCheckMonitor";
        /// <summary>
        /// This element name differs from the property and class names, so the configuration file
        /// must use endOfDayIncompleteMonitor for this element.
        /// </summary>
        const string eodIncompleteMonitorProperty = "endOfDayIncompleteMonitor";
        const string idleActiveRunsMonitorProperty = "idleActiveRunsMonitor";
        const string noDepositTransmissionsMonitorProperty = "noDepositTransmissionsMonitor";
        const string submittedDepositsAfterEODMonitorProperty = "submittedDepositsAfterEODMonitor";

        // Custom Configuration Defauults.
        public const int DefaultPageRefreshRate = 6; // in minutes
        /// <summary>
        /// This is the name of the section element, so code that loads this section by name has to
        /// use it.
        /// </summary>
        public const string SectionName = "monitorConfiguration";


        public MonitorConfiguration()
        {
        }


        /// <summary>
        /// The value goes through the PageRefreshRate setter, so the number passed in is clamped to
        /// 2 through 1440.
        /// </summary>
        public MonitorConfiguration(int pageRefreshRate)
        {
            PageRefreshRate = pageRefreshRate;
        }



        /// <summary>
        /// Get/Set a value corresponding to the config file element 'PageRefreshRate'.
        /// </summary>
        [ConfigurationProperty(pageRefreshRateProperty, DefaultValue = DefaultPageRefreshRate, IsRequired = true)]
        public int PageRefreshRate
        {
            get
            {
                // Returns the stored number as it is, with no range check on read.
                return (int)this[pageRefreshRateProperty];
            }
            set
            {
                // These are the clamp bounds: a value below 2 is stored as 2 and one above 1440 as
                // 1440. For example, 0 becomes 2, 2000 becomes 1440 and 6 is kept. With minutes as
                // the unit, 1440 is one day.
                int min = 2;
                int max = 1440;

                if (value < min)
                    this[pageRefreshRateProperty] = min;
                else if (value > max)
                    this[pageRefreshRateProperty] = max;
                else
                    this[pageRefreshRateProperty] = value;
            }
        }



        /// <summary>
        /// Get/Set a value corresponding to the element 'ExportMonitor'.
        /// </summary>
        [ConfigurationProperty(exportMonitorProperty, IsRequired = true)]
        public ExportMonitorConfig ExportMonitor
        {
            get
            {
                // Each child property reads the element stored under its name and casts it to its
                // declared config class.
                return (ExportMonitorConfig)this[exportMonitorProperty];
            }
            set
            {
                // Assigning here replaces the whole child element; its individual settings are not
                // merged.
                this[exportMonitorProperty] = value;
            }
        }



        /// <summary>
        /// Get/Set a value corresponding to the element 'HealthCheckMonitor'.
        /// </summary>
        [ConfigurationProperty(healthCheckMonitorProperty, IsRequired = true)]
        public HealthCheckMonitorConfig HealthCheckMonitor
        {
            get
            {
                return (HealthCheckMonitorConfig)this[healthCheckMonitorProperty];
            }
            set
            {
                this[healthCheckMonitorProperty] = value;
            }
        }



        /// <summary>
        /// Get/Set a value corresponding to the element 'DepositMonitor'.
        /// </summary>
        [ConfigurationProperty(depositMonitorProperty, IsRequired = true)]
        public DepositMonitorConfig DepositMonitor
        {
            get
            {
                return (DepositMonitorConfig)this[depositMonitorProperty];
            }
            set
            {
                this[depositMonitorProperty] = value;
            }
        }


        /// <summary>
        /// Get/Set a value corresponding to the element EODIncompleteMonitor.
        /// </summary>
        [ConfigurationProperty(eodIncompleteMonitorProperty, IsRequired = true)]
        public EODIncompleteMonitorConfig EODIncompleteMonitor
        {
            get
            {
                return (EODIncompleteMonitorConfig)this[eodIncompleteMonitorProperty];
            }
            set
            {
                this[eodIncompleteMonitorProperty] = value;
            }
        }


        /// <revisions>
        ///		2005.1 SR028: Exception Monitor - Idle Active Runs.
        /// </revisions>
        [ConfigurationProperty(idleActiveRunsMonitorProperty, IsRequired = true)]
        public IdleActiveRunsMonitorConfig IdleActiveRunsMonitor
        {
            // Every child element is marked required, and this getter, like the others, only casts
            // and does no null check.
            get
            {
                return (IdleActiveRunsMonitorConfig)this[idleActiveRunsMonitorProperty];
            }
            set
            {
                this[idleActiveRunsMonitorProperty] = value;
            }
        }


        /// <summary>
        /// Get/Set a value corresponding to the element 'NoDepositTransmissionsMonitor'.
        /// </summary>
        [ConfigurationProperty(noDepositTransmissionsMonitorProperty, IsRequired = true)]
        public NoDepositTransmissionsMonitorConfig NoDepositTransmissionsMonitor
        {
            get
            {
                return (NoDepositTransmissionsMonitorConfig)this[noDepositTransmissionsMonitorProperty];
            }
            set
            {
                this[noDepositTransmissionsMonitorProperty] = value;
            }
        }


        /// <summary>
        /// Get/Set a value corresponding to the element SubmittedDepositsAfterEODMonitor.
        /// </summary>
        [ConfigurationProperty(submittedDepositsAfterEODMonitorProperty, IsRequired = true)]
        public SubmittedDepositsAfterEODMonitorConfig SubmittedDepositsAfterEODMonitor
        {
            get
            {
                return (SubmittedDepositsAfterEODMonitorConfig)this[submittedDepositsAfterEODMonitorProperty];
            }
            set
            {
                this[submittedDepositsAfterEODMonitorProperty] = value;
            }
        }
    }
}
