/*
 * Writes informational entries to the Windows Application event log under a named source, and
 * registers that source when it is constructed if the source does not exist yet.
 */
using System;
using System.Diagnostics;

namespace SyvaLor
{
    public interface IEventLogger
    {
        void LogEntry(string message);
    }
    public class EventLogger : IEventLogger
    {
        public EventLogger(String source)
        {
            Source = source;
            if (!EventLog.SourceExists(Source))
            {
                EventLog.CreateEventSource(Source, "Application");
            }
        }

        #region IEventLogger Members

        public string Source { get; set; }

        public void LogEntry(String message)
        {
            // The entry goes to whatever Source holds at call time, so setting Source later
            // redirects entries.
            EventLog.WriteEntry(Source, message, EventLogEntryType.Information);
        }

        #endregion
    }
}
