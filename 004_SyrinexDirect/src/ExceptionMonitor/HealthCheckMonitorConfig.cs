/*
 * Holds the health check monitor's settings as a configuration element: a minutes-elapsed
 * threshold, a minutes-elapsed value to ignore, the data cache refresh rate, and the visible and
 * expanded flags. Values are read and written through the base indexer by element name. Setters
 * store their input unchecked, and the integer getters substitute a default when the stored number
 * falls outside its range.
 */
using System.Configuration;

namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Summary description for HealthCheckMonitorConfig.
    /// </summary>
    public sealed class HealthCheckMonitorConfig : MonitorConfigBase
    {
        //******************************************************************
        //  Private Constants
        //******************************************************************

        // Custom Configuration Element Names
        const string minutesElapsedProperty = "minutesElapsed";
        const string ignoreMinutesElapsedProperty = "ignoreMinutesElapsed";
        const string visibleProperty = "visible";
        const string expandedProperty = "expanded";
        const string dataCacheRefreshRateProperty = "dataCacheRefreshRate";

        // Custom Configuration Defauults.
        public const int DefaultMinutesElapsed = 30;
        public const int DefaultIgnoreMinutesElapsed = 0; // v5.0.1358.0
        public const bool DefaultVisible = true;
        public const bool DefaultExpanded = true;
        public const int DefaultDataCacheRate = 5;


        public HealthCheckMonitorConfig()
        {
        }



        /// <summary>
        /// All five arguments pass through unchecked setters, so a bad value such as 0 minutes is
        /// kept as stored and only replaced when read.
        /// </summary>
        public HealthCheckMonitorConfig(
            bool visible,
            bool expanded,
            int dataCacheRefreshRate,
            int minutesElapsed,
            int ignoreMinutesElapsed
        )
        {
            MinutesElapsed = minutesElapsed;
            IgnoreMinutesElapsed = ignoreMinutesElapsed;
            Visible = visible;
            Expanded = expanded;
            DataCacheRefreshRate = dataCacheRefreshRate;
        }



        /// <summary>
        /// Get/Set the MinutesElapsed value for this resource.
        /// </summary>
        [ConfigurationProperty(minutesElapsedProperty, DefaultValue = DefaultMinutesElapsed, IsRequired = true)]
        public int MinutesElapsed
        {
            get
            {
                // The allowed range is 1 to 50000, and anything else reads as 30; for example, 0
                // gives 30 and 45 gives 45.
                int value = (int)this[minutesElapsedProperty];
                int min = 1;
                int max = 50000;

                return value >= min && value <= max ? value : DefaultMinutesElapsed;
            }
            set
            {
                // The value is stored unchecked, so a caller that reads the property back may get
                // a different number than it wrote.
                this[minutesElapsedProperty] = value;
            }
        }



        /// <summary>
        /// Get/Set the IgnoreMinutesElapsed value for this resource.
        /// </summary>
        [ConfigurationProperty(ignoreMinutesElapsedProperty, DefaultValue = DefaultIgnoreMinutesElapsed, IsRequired = true)]
        public int IgnoreMinutesElapsed
        {
            get
            {
                // Zero is allowed here, unlike for the other minute settings. A negative value or
                // one above 50000 reads as 0, so -10 gives 0 and 120 gives 120. The fallback is
                // the literal 0, which equals DefaultIgnoreMinutesElapsed.
                int value = (int)this[ignoreMinutesElapsedProperty];
                int min = 0;
                int max = 50000;

                return value >= min && value <= max ? value : 0;
            }
            set
            {
                // This value is likewise stored unchecked, so -1 is kept and reads back as 0.
                this[ignoreMinutesElapsedProperty] = value;
            }
        }



        /// <summary>
        /// Get/Set the DataCacheRefreshRate value for this resource.
        /// </summary>
        [ConfigurationProperty(dataCacheRefreshRateProperty, DefaultValue = DefaultDataCacheRate, IsRequired = true)]
        public int DataCacheRefreshRate
        {
            get
            {
                // Out-of-range values read back as the default of 5, so 0 gives 5 and 50001 gives
                // 5, while 10 stays 10.
                int value = (int)this[dataCacheRefreshRateProperty];
                int min = 1;
                int max = 50000;

                return value >= min && value <= max ? value : DefaultDataCacheRate;
            }
            set
            {
                this[dataCacheRefreshRateProperty] = value;
            }
        }



        /// <summary>
        /// Get/Set a value indicating whether the contents of this non-critical resource 
        /// is initially shown to the user in an expanded or collapsed state. 
        /// </summary>
        [ConfigurationProperty(expandedProperty, IsRequired = true, DefaultValue = DefaultExpanded)]
        public bool Expanded
        {
            get
            {
                return (bool)this[expandedProperty];
            }
            set
            {
                this[expandedProperty] = value;
            }
        }


        /// <summary>
        /// Get/Set a value indicating whether this non-critical resource is visible.
        /// </summary>
        [ConfigurationProperty(visibleProperty, IsRequired = true, DefaultValue = DefaultVisible)]
        public bool Visible
        {
            get
            {
                return (bool)this[visibleProperty];
            }
            set
            {
                this[visibleProperty] = value;
            }
        }

    }
}
