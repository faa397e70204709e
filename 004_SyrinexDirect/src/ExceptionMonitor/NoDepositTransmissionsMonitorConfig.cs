/*
 * Holds the no deposit transmissions monitor's settings as a configuration element. These are a
 * start-of-day and end-of-day time, a minutes-elapsed threshold, a minutes-elapsed value to
 * ignore, Saturday and Sunday exclusion flags, the data cache refresh rate, and the visible and
 * expanded flags. Each property reads and writes the base indexer by element name, and setters
 * store their input unchecked. The two time getters fall back to a parsed default when the stored
 * value is not a DateTime, and the integer getters fall back when the value lies outside its
 * range.
 */
using System;
using System.Configuration;

namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Summary description for NoDepositTransmissionsMonitorConfig.
    /// </summary>
    /// <revisions>
    ///		2005.1 SR046: End Of Day Checking.
    /// </revisions>
    public sealed class NoDepositTransmissionsMonitorConfig : MonitorConfigBase
    {
        //******************************************************************
        //  Private Constants
        //******************************************************************

        // Custom Configuration Element Names
        const string startOfDayTimeProperty = "startOfDayTime";
        const string endOfDayTimeProperty = "endOfDayTime";
        const string minutesElapsedProperty = "minutesElapsed";
        const string ignoreMinutesElapsedProperty = "ignoreMinutesElapsed";
        const string excludeSaturdayProperty = "excludeSaturday";
        const string excludeSundayProperty = "excludeSunday";
        const string visibleProperty = "visible";
        const string expandedProperty = "expanded";
        const string dataCacheRefreshRateProperty = "dataCacheRefreshRate";

        // Custom Configuration Defauults.
        public const string DefaultStartOfDayTime = "18:00";
        /// <summary>
        /// Both day-time defaults are text that is only parsed when a getter falls back. The
        /// attributes on StartOfDayTime and EndOfDayTime repeat 18:00 and 20:00 as literals, so
        /// changing a constant here does not change the attribute default.
        /// </summary>
        public const string DefaultEndOfDayTime = "20:00";
        public const int DefaultMinutesElapsed = 60;
        public const int DefaultIgnoreMinutesElapsed = 0; // v4.3.697
        public const bool DefaultExcludeSaturday = false;
        public const bool DefaultExcludeSunday = false;
        public const bool DefaultVisible = true;
        public const bool DefaultExpanded = true;
        public const int DefaultDataCacheRate = 5;


        public NoDepositTransmissionsMonitorConfig()
        {
        }


        /// <summary>
        /// Every argument goes through its property setter, and none of them validates, so the
        /// order of these assignments has no effect and bad numbers are only replaced when read.
        /// The times are stored with their full date part.
        /// </summary>
        public NoDepositTransmissionsMonitorConfig(
            bool visible,
            bool expanded,
            int dataCacheRefreshRate,
            DateTime startOfDayTime,
            DateTime endOfDayTime,
            int minutesElapsed,
            int ignoreMinutesElapsed,
            bool excludeSaturday,
            bool excludeSunday
        )
        {
            Visible = visible;
            Expanded = expanded;
            DataCacheRefreshRate = dataCacheRefreshRate;
            StartOfDayTime = startOfDayTime;
            EndOfDayTime = endOfDayTime;
            MinutesElapsed = minutesElapsed;
            IgnoreMinutesElapsed = ignoreMinutesElapsed;
            ExcludeSaturday = excludeSaturday;
            ExcludeSunday = excludeSunday;
        }


        /// <summary>
        /// Get/Set the StartOfDayTime value for this resource.
        /// </summary>
        [ConfigurationProperty(startOfDayTimeProperty, DefaultValue = "18:00", IsRequired = true)]
        public DateTime StartOfDayTime
        {
            get
            {
                // This is only a placeholder, because either the try or the catch always assigns
                // the value.
                DateTime value = DateTime.MinValue;

                // Any exception from the cast, including one for a stored value that is not a
                // DateTime, is swallowed by the bare catch.
                try
                {
                    value = (DateTime)this[startOfDayTimeProperty];
                }
                catch
                {
                    // Convert.ToDateTime on a time-only string gives 18:00 on the current date,
                    // parsed in the current culture, so the fallback's date part changes from day
                    // to day.
                    value = Convert.ToDateTime(DefaultStartOfDayTime);
                }

                return value;
            }
            set
            {
                this[startOfDayTimeProperty] = value;
            }
        }



        /// <summary>
        /// Get/Set the EndOfDayTime value for this resource.
        /// </summary>
        [ConfigurationProperty(endOfDayTimeProperty, DefaultValue = "20:00", IsRequired = true)]
        public DateTime EndOfDayTime
        {
            get
            {
                DateTime value = DateTime.MinValue;

                // This follows the same fallback pattern as StartOfDayTime, with 20:00 on the
                // current date as the default. Nothing here checks that the end time comes after
                // the start time.
                try
                {
                    value = (DateTime)this[endOfDayTimeProperty];
                }
                catch
                {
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
        /// Get/Set the MinutesElapsed value for this resource.
        /// </summary>
        [ConfigurationProperty(minutesElapsedProperty, DefaultValue = DefaultMinutesElapsed, IsRequired = true)]
        public int MinutesElapsed
        {
            get
            {
                // The allowed range is 1 to 50000, and anything else reads as the default of 60;
                // for example, 0 reads as 60 and 90 reads as 90.
                int value = (int)this[minutesElapsedProperty];
                int min = 1;
                int max = 50000;

                return value >= min && value <= max ? value : DefaultMinutesElapsed;
            }
            set
            {
                // The value is stored unchecked, and correction happens only in the getter.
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
                // Zero is allowed here. Negative values or values above 50000 read as 0, so -1
                // gives 0 and 15 gives 15.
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
                // Out-of-range values read as 5, so 0 gives 5 and 30 gives 30.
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
