/*
 * Routes trace messages to Enterprise Library logging under one of three categories, and feeds
 * standard System.Diagnostics tracing into the same path. Every Diagnostics.Trace overload fills
 * in defaults and ends in the four-argument overload. That overload builds a LogEntry and writes
 * it through a writer built from a local configuration file, or through the static Logger when the
 * file is absent. BCTraceListener forwards listener output into those overloads, choosing category
 * and severity from the listener category or the message text.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Syrinex.Direct.Branch
{
    public static class Diagnostics
    {
        /// <summary>
        /// Category names assigned to LogEntry.Categories; the logging configuration routes entries
        /// by these strings.
        /// </summary>
        private static string[] ApplicationTraceSources = { "Application Trace" };
        private static string[] DeviceTraceSources = { "Device Trace" };
        private static string[] EventLog = { "Event Log" };
        /// <summary>
        /// Stays null when the configuration file is missing, and Trace then writes through the
        /// static Logger facade instead.
        /// </summary>
        private static LogWriter _writer = null;

        /// <summary>
        /// Runs once, before the first use of any member. The file name is relative, so it is
        /// looked up in the process's current directory.
        /// </summary>
        static Diagnostics()
        {
            if (File.Exists("CaptureAPILoggingConfiguration.config"))
                _writer = new LogWriterFactory(new FileConfigurationSource("CaptureAPILoggingConfiguration.config")).Create();
        }

        /// <summary>
        /// A call with only a message goes to the Device category at Information severity.
        /// </summary>
        public static void Trace(string message)
        {
            Trace(TraceSourceType.Device, message);
        }

        public static void Trace(TraceSourceType source, string message)
        {
            Trace(source, message, TraceEventType.Information);
        }

        public static void Trace(TraceSourceType source, string message, Dictionary<string, Object> traceProperties)
        {
            Trace(source, message, TraceEventType.Information, traceProperties);
        }

        public static void Trace(TraceSourceType source, string message, TraceEventType severity)
        {
            Trace(source, message, severity, new Dictionary<string, Object>());
        }

        /// <summary>
        /// Every other overload ends here, building one LogEntry per call and writing it through
        /// whichever writer the static constructor chose.
        /// </summary>
        public static void Trace(TraceSourceType source, string message, TraceEventType severity, Dictionary<string, Object> traceProperties)
        {
            LogEntry logEntry = new LogEntry();

            switch (source)
            {
                case TraceSourceType.Device:
                    logEntry.Categories = DeviceTraceSources;
                    break;
                case TraceSourceType.Application:
                    logEntry.Categories = ApplicationTraceSources;
                    break;
                case TraceSourceType.EventLog:
                    logEntry.Categories = EventLog;
                    break;
                // Any source value outside the three named members, such as an integer cast to the
                // enum, is logged under the Event Log category.
                default:
                    logEntry.Categories = EventLog;
                    break;
            }
            // Record the formatted local time.
            if (traceProperties != null)
            {
                // The caller's dictionary is changed in place, so its localTime entry is
                // overwritten on each call; a null dictionary skips the stamp and leaves
                // ExtendedProperties null.
                string strCurrentTime = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss");
                traceProperties["localTime"] = strCurrentTime;
            }
            logEntry.Message = message;
            logEntry.Severity = severity;
            logEntry.ExtendedProperties = traceProperties;
            // Lets write calls for this source be differentiated from the others.
            logEntry.EventId = (int)source;
            logEntry.TimeStamp = DateTime.Now.ToLocalTime();

            if(_writer == null)
                Logger.Write(logEntry);
            else
                _writer.Write(logEntry);
        }

        /// <summary>
        /// Overloads that take no source default to the Application category.
        /// </summary>
        public static void Trace(string message, TraceEventType type)
        {
            Trace(TraceSourceType.Application, message, type);
        }

        /// <summary>
        /// Writes two entries: first an Application entry at Information, then an Event Log entry
        /// with a severity mapped from the event-log type. Error and Warning keep their level,
        /// while both audit types, Information and any other value become Information. For example,
        /// Warning yields an Application/Information entry plus an EventLog/Warning entry.
        /// </summary>
        public static void Trace(string message, EventLogEntryType type)
        {
            Trace(message, TraceEventType.Information);
            TraceEventType eventType;

            switch (type)
            {
                case EventLogEntryType.Error:
                    eventType = TraceEventType.Error;
                    break;
                case EventLogEntryType.FailureAudit:
                    eventType = TraceEventType.Information;
                    break;
                case EventLogEntryType.Information:
                    eventType = TraceEventType.Information;
                    break;
                case EventLogEntryType.SuccessAudit:
                    eventType = TraceEventType.Information;
                    break;
                case EventLogEntryType.Warning:
                    eventType = TraceEventType.Warning;
                    break;
                default:
                    eventType = TraceEventType.Information;
                    break;
            }
            Trace(TraceSourceType.EventLog, message, eventType);
        }
    }

    /// <summary>
    /// Sends output from System.Diagnostics tracing into Diagnostics.Trace, so listener messages
    /// follow the same category routing and writer selection.
    /// </summary>
    public class BCTraceListener : TraceListener
    {
        public override void WriteLine(string message, string category)
        {
            // Exception-category lines are written twice: once at Information under Application
            // and once at Error under Event Log.
            if (category == "Exception")
            {
                Diagnostics.Trace(message, TraceEventType.Information);
                Diagnostics.Trace(TraceSourceType.EventLog, message, TraceEventType.Error);
                return;
            }
            else if (category == "Debug")
            {
                // Debug-category lines become Verbose Application entries; any other category
                // falls through to Information.
                Diagnostics.Trace(message, TraceEventType.Verbose);
                return;
            }

            Diagnostics.Trace(message, TraceEventType.Information);
        }

        public override void Write(string message)
        {
            Diagnostics.Trace(message, TraceEventType.Information);
        }

        public override void WriteLine(string message)
        {
            // Messages containing the marker "UTI:" go to the Device category and all others to
            // Application. Both are logged at Verbose, unlike Write, which logs at Information.
            if (message.Contains("UTI:"))
                Diagnostics.Trace(TraceSourceType.Device, message, TraceEventType.Verbose);
            else
                Diagnostics.Trace(message, TraceEventType.Verbose);
        }
    }
}
