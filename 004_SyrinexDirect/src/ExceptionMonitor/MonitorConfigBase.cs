/*
 * Supplies an optional daily start time and end time for the monitor from a configuration element.
 * Each getter casts the stored attribute to DateTime. When reading it throws
 * ConfigurationErrorsException, the getter logs the message through Auditor and parses the
 * matching default string instead.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;

namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Configuration base class for the monitor
    /// </summary>
    public class MonitorConfigBase:ConfigurationElement 
    {
        private const string startTimeProperty = "monitorStartTime";
        private const string endTimeProperty = "monitorEndTime";
        /// <summary>
        /// DateTime.Parse fills in today's date, so the defaults become today at 00:00:00 and today
        /// at 23:59:59. Both strings must stay parseable in the current culture, or the fallback
        /// itself throws.
        /// </summary>
        private const string DefaultStartTimeString = "12:00 AM";
        private const string DefaultEndTimeString = "11:59:59 PM";

        /// <summary>
        /// gets the time when the monitor should start
        /// </summary>
        [ConfigurationProperty(startTimeProperty, IsRequired = false, DefaultValue = DefaultStartTimeString)]
        public DateTime MonitorStartTime
        {
            get
            {
                try
                {
                    // Only ConfigurationErrorsException is caught; any other exception, such as a
                    // failed cast, still reaches the caller.
                    return (DateTime)this[startTimeProperty];
                }
                catch (ConfigurationErrorsException cfigException)
                {
                    Auditor.LogEvent(cfigException.Message);
                    return DateTime.Parse(DefaultStartTimeString);
                }
            }
        }

        /// <summary>
        /// gets the time when the monitor should stop its execution time
        /// </summary>
        [ConfigurationProperty(endTimeProperty, IsRequired = false, DefaultValue = DefaultEndTimeString)]
        public DateTime MonitorEndTime
        {
            get
            {
                try
                {
                    return (DateTime)this[endTimeProperty];
                }
                catch (ConfigurationErrorsException cfigException)
                {
                    Auditor.LogEvent(cfigException.Message);
                    return DateTime.Parse(DefaultEndTimeString);
                }
            }
        }
    }
}
