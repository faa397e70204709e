using System.Configuration;

namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Summary description for DepositMonitorConfig.
    /// </summary>
    public sealed class DepositMonitorConfig : MonitorConfigBase
    {
        //******************************************************************
        //  Private Constants
        //******************************************************************

        // Custom Configuration Element Names
        const string minutesIdleProperty = "minutesIdle";
        /// <summary>
        /// These names must match the attribute names in the config file. Each name is used twice:
        /// once in a ConfigurationProperty attribute and once in the indexer calls.
        /// </summary>
        const string ignoreMinutesIdleProperty = "ignoreMinutesIdle";
        const string monitorPendingStatusProperty = "monitorPendingStatus";
        const string monitorFailedStatusProperty = "monitorFailedStatus";
        const string monitorTransmittingStatusProperty = "monitorTransmittingStatus";
        const string monitorRunningStatusProperty = "monitorRunningStatus"; // v2007.1 SR
        const string visibleProperty = "visible";
        const string expandedProperty = "expanded";
        const string dataCacheRefreshRateProperty = "dataCacheRefreshRate";

        // Custom Configuration Defauults.
        public const int DefaultMinutesIdle = 30;
        /// <summary>
        /// The IgnoreMinutesIdle getter falls back to a literal 0, not to this constant. Changing
        /// this default alone would not change what an out-of-range value reads back as.
        /// </summary>
        public const int DefaultIgnoreMinutesIdle = 0; // v4.3.697
        public const bool DefaultMonitorPendingStatus = true;
        public const bool DefaultMonitorFailedStatus = true;
        public const bool DefaultMonitorTransmittingStatus = true;
        /// <summary>
        /// Off by default. Unlike the other three status flags, it is not a parameter of the
        /// initializing constructor.
        /// </summary>
        public const bool DefaultMonitorRunningStatus = false; // v2007.1 SR
        public const bool DefaultVisible = true;
        public const bool DefaultExpanded = true;
        public const int DefaultDataCacheRate = 5;



        /// <summary>
        /// The configuration system needs a parameterless constructor so it can create this element
        /// and fill it from the config file.
        /// </summary>
        public DepositMonitorConfig()
        {
        }


        /// <summary>
        /// Values are stored as given. Range checks on MinutesIdle, IgnoreMinutesIdle and
        /// DataCacheRefreshRate happen only when those properties are read. MonitorRunningStatus
        /// keeps its configured or default value, because it is not a parameter.
        /// </summary>
        public DepositMonitorConfig(
            bool visible,
            bool expanded,
            int dataCacheRefreshRate,
            int minutesIdle,
            int ignoreMinutesIdle,
            bool monitorPending,
            bool monitorFailed,
            bool monitorTransmitting
        )
        {
            MinutesIdle = minutesIdle;
            IgnoreMinutesIdle = ignoreMinutesIdle;
            MonitorPendingStatus = monitorPending;
            MonitorFailedStatus = monitorFailed;
            MonitorTransmittingStatus = monitorTransmitting;
            Visible = visible;
            Expanded = expanded;
            DataCacheRefreshRate = dataCacheRefreshRate;
        }



        /// <summary>
        /// Get/Set the MinutesIdle value for this resource.
        /// </summary>
        [ConfigurationProperty(minutesIdleProperty, DefaultValue = DefaultMinutesIdle, IsRequired = true)]
        public int MinutesIdle
        {
            // The setter stores any integer, but this getter accepts only 1 to 50000. Other values
            // are not clamped; they read back as DefaultMinutesIdle. So 0, -5 and 60000 all read
            // as 30, while 50000 reads as 50000.
            get
            {
                int value = (int)this[minutesIdleProperty];
                int min = 1;
                int max = 50000;

                return value >= min && value <= max ? value : DefaultMinutesIdle;
            }
            set
            {
                this[minutesIdleProperty] = value;
            }
        }



        /// <summary>
        /// Get/Set the IgnoreMinutesIdle value for this resource.
        /// </summary>
        [ConfigurationProperty(ignoreMinutesIdleProperty, DefaultValue = DefaultIgnoreMinutesIdle, IsRequired = true)]
        public int IgnoreMinutesIdle
        {
            // Zero is valid here, unlike MinutesIdle. Values outside 0 to 50000 read back as 0, so
            // -1 reads as 0 and 70000 reads as 0.
            get
            {
                int value = (int)this[ignoreMinutesIdleProperty];
                int min = 0;
                int max = 50000;

                return value >= min && value <= max ? value : 0;
            }
            set
            {
                this[ignoreMinutesIdleProperty] = value;
            }
        }



        /// <summary>
        /// Get/Set a value indicating whether deposits in Pending status are monitored.
        /// </summary>
        [ConfigurationProperty(monitorPendingStatusProperty, DefaultValue = DefaultMonitorPendingStatus, IsRequired = true)]
        public bool MonitorPendingStatus
        {
            get
            {
                return (bool)this[monitorPendingStatusProperty];
            }
            set
            {
                this[monitorPendingStatusProperty] = value;
            }
        }


        /// <summary>
        /// Get/Set a value indicating whether deposits in Failed status are monitored.
        /// </summary>
        [ConfigurationProperty(monitorFailedStatusProperty, DefaultValue = DefaultMonitorFailedStatus, IsRequired = true)]
        public bool MonitorFailedStatus
        {
            get
            {
                return (bool)this[monitorFailedStatusProperty];
            }
            set
            {
                this[monitorFailedStatusProperty] = value;
            }
        }


        /// <summary>
        /// Get/Set a value indicating whether deposits in Transmitting status are monitored.
        /// </summary>
        [ConfigurationProperty(monitorTransmittingStatusProperty, DefaultValue = DefaultMonitorTransmittingStatus, IsRequired = true)]
        public bool MonitorTransmittingStatus
        {
            get
            {
                return (bool)this[monitorTransmittingStatusProperty];
            }
            set
            {
                this[monitorTransmittingStatusProperty] = value;
            }
        }



        /// <summary>
        /// Get/Set a value indicating whether deposits in Running status are monitored.
        /// </summary>
        /// <revisions>
        ///     2007.1 SR
        /// </revisions>
        [ConfigurationProperty(monitorRunningStatusProperty, DefaultValue = DefaultMonitorRunningStatus, IsRequired = true)]
        public bool MonitorRunningStatus
        {
            get
            {
                return (bool)this[monitorRunningStatusProperty];
            }
            set
            {
                this[monitorRunningStatusProperty] = value;
            }
        }




        /// <summary>
        /// Get/Set the DataCacheRefreshRate value for this resource.
        /// </summary>
        [ConfigurationProperty(dataCacheRefreshRateProperty, DefaultValue = DefaultDataCacheRate, IsRequired = true)]
        public int DataCacheRefreshRate
        {
            // Values outside 1 to 50000 read back as DefaultDataCacheRate, so 0 reads as 5.
            get
            {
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
