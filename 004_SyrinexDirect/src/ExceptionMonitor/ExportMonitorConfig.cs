using System.Configuration;

namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Summary description for ExportMonitorConfig.
    /// </summary>
    /// <revisions>
    ///		2005.1 SR031: Exception Monitor Configurable Settings.
    ///     2005.1 SR037: Exception Monitor Auto Refresh Display.
    /// </revisions>
    public sealed class ExportMonitorConfig : MonitorConfigBase
    {
        //******************************************************************
        //  Private Constants
        //******************************************************************

        // Custom Configuration Element Names
        const string minutesIncompleteProperty = "minutesIncomplete";
        /// <summary>
        /// These names must match the attribute names in the config file and the names used in the
        /// ConfigurationProperty attributes below.
        /// </summary>
        const string visibleProperty = "visible";
        const string expandedProperty = "expanded";
        const string dataCacheRefreshRateProperty = "dataCacheRefreshRate";

        // Custom Configuration Defauults.
        public const int DefaultMinutesIncomplete = 5;
        public const bool DefaultVisible = true;
        public const bool DefaultExpanded = true;
        public const int DefaultDataCacheRate = 5;



        /// <summary>
        /// The configuration system needs a parameterless constructor so it can create this element
        /// and fill it from the config file.
        /// </summary>
        public ExportMonitorConfig()
        {
        }


        /// <summary>
        /// Values are stored unchecked. MinutesIncomplete and DataCacheRefreshRate are
        /// range-checked only when read.
        /// </summary>
        public ExportMonitorConfig(
            bool visible,
            bool expanded,
            int dataCacheRefreshRate,
            int minutesIncomplete
        )
        {
            MinutesIncomplete = minutesIncomplete;
            Visible = visible;
            Expanded = expanded;
            DataCacheRefreshRate = dataCacheRefreshRate;
        }


        /// <summary>
        /// Get/Set the MinutesIncomplete value for this resource.
        /// </summary>
        [ConfigurationProperty(minutesIncompleteProperty, DefaultValue = DefaultMinutesIncomplete, IsRequired = true)]
        public int MinutesIncomplete
        {
            // The accepted range is 1 to 50000. Outside it, the getter returns
            // DefaultMinutesIncomplete instead of the stored value, so 0 reads as 5 and 50001
            // reads as 5.
            get
            {
                int value = (int)this[minutesIncompleteProperty];
                int min = 1;
                int max = 50000;

                return value >= min && value <= max ? value : DefaultMinutesIncomplete;
            }
            set
            {
                this[minutesIncompleteProperty] = value;
            }
        }


        /// <summary>
        /// Get/Set the DataCacheRefreshRate value for this resource.
        /// </summary>
        [ConfigurationProperty(dataCacheRefreshRateProperty, DefaultValue = DefaultDataCacheRate, IsRequired = true)]
        public int DataCacheRefreshRate
        {
            // Same rule as MinutesIncomplete: values outside 1 to 50000 read back as 5.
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
