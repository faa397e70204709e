/*
 * Callback signature taking a log message and an event log entry type.
 */
using System;
using System.Diagnostics;

namespace Syrinex.Direct
{
    public delegate void LogEventHandler(String message, EventLogEntryType type);
}
