/*
 * Holds the end-of-day incomplete monitor's settings as a configuration element: the end-of-day
 * time, whether Saturday and Sunday are excluded, the data cache refresh rate, and the visible and
 * expanded display flags. Each property reads and writes the base indexer under its element name,
 * and its attribute gives the default used when the file leaves the value out. Setters store
 * whatever they are given. Only the EndOfDayTime and DataCacheRefreshRate getters guard the value,
 * each by falling back to a default.
 */
using System;
using System.Configuration;

namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Summary description for EODIncompleteMonitorConfig.
    /// </summary>
    public sealed class EODIncompleteMonitorConfig : MonitorConfigBase
    {
        //******************************************************************
        //  Private Constants
        //******************************************************************

        // Custom Configuration Element Names
        const string endOfDayTimeProperty = "endOfDayTime";
        const string excludeSaturdayProperty = "excludeSaturday";
        const string excludeSundayProperty = "excludeSunday";
        const string visibleProperty = "visible";
        const string expandedProperty = "expanded";
        const string dataCacheRefreshRateProperty = "dataCacheRefreshRate";

        // Custom Configuration Defauults.
        public const string DefaultEndOfDayTime = "18:00";
        public const bool DefaultExcludeSaturday = false;
        public const bool DefaultExcludeSunday = false;
        public const bool DefaultVisible = true;
        public const bool DefaultExpanded = true;
        public const int DefaultDataCacheRate = 5;


        public EODIncompleteMonitorConfig()
        {
        }


        /// <summary>
        /// Each argument goes through its property setter, and none of them validates, so
        /// out-of-range values are stored as given and only corrected when read back; the order of
        /// the assignments has no effect.
        /// </summary>
        public EODIncompleteMonitorConfig(
            bool visible,
            bool expanded,
            int dataCacheRefreshRate,
            DateTime endOfDayTime,
            bool excludeSaturday,
            bool excludeSunday
        )
        {
            Visible = visible;
            Expanded = expanded;
            DataCacheRefreshRate = dataCacheRefreshRate;
            EndOfDayTime = endOfDayTime;
            ExcludeSaturday = excludeSaturday;
            ExcludeSunday = excludeSunday;
        }


        /// <summary>
        /// Get/Set the EndOfDayTime value for this resource.
        /// </summary>
        [ConfigurationProperty(endOfDayTimeProperty, DefaultValue = DefaultEndOfDayTime, IsRequired = true)]
        public DateTime EndOfDayTime
        {
            get
            {
                // MinValue is only a placeholder, because both the try and the catch below
                // overwrite it.
                DateTime value = DateTime.MinValue;

                // The stored value is cast straight to DateTime. If that cast throws for any
                // reason, such as a stored value that is not a DateTime, the bare catch swallows
                // the exception and the default is used instead.
                try
                {
                    value = (DateTime)this[endOfDayTimeProperty];
                }
                catch
                {
                    // Convert.ToDateTime on a time-only string gives that time on the current
                    // date, parsed with the current culture, so the fallback is 18:00 today and
                    // its date part changes from day to day.
                    value = Convert.ToDateTime(DefaultEndOfDayTime);
                }

                return value;
            }
            set
            {
                this[endOfDayTimeProperty] = value;
            }
        }


        /// <summary>
        /// Get/Set the ExcludeSaturday value for this resource.
        /// </summary>
        [ConfigurationProperty(excludeSaturdayProperty, DefaultValue = DefaultExcludeSaturday, IsRequired = true)]
        public bool ExcludeSaturday
        {
            get
            {
                return (bool)this[excludeSaturdayProperty];
            }
            set
            {
                this[excludeSaturdayProperty] = value;
            }
        }

        /// <summary>
        /// Get/Set the ExcludeSunday value for this resource.
        /// </summary>
        [ConfigurationProperty(excludeSundayProperty, DefaultValue = DefaultExcludeSunday, IsRequired = true)]
        public bool ExcludeSunday
        {
            get
            {
                return (bool)this[excludeSundayProperty];
            }
            set
            {
                this[excludeSundayProperty] = value;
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
                // A stored value outside 1 to 50000 is replaced by the default on read, so 0 or -3
                // reads as 5 while 60 reads as 60. The stored value itself is left unchanged.
                int value = (int)this[dataCacheRefreshRateProperty];
                int min = 1;
                int max = 50000;

                return value >= min && value <= max ? value : DefaultDataCacheRate;
            }
            set
            {
                // No range check happens here; the correction lives only in the getter.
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
