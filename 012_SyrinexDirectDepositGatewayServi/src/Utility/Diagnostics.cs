/*
 * Writes trace messages through the Enterprise Library Logger, mapping each TraceSourceType to one
 * category name and using its number as the event id. The shorter overloads all funnel into the
 * four-argument Trace. They default the source to Export, the severity to Information and the
 * properties to an empty dictionary. That method stamps the local time into the properties, strips
 * new-line characters from the message and properties through extension methods, and writes the
 * LogEntry. GetCombinedExceptionMessage flattens an exception and its inner exceptions into one
 * string.
 */
using Syrinex.EvvaDex.Extensions;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Syrinex.Direct.DepositGateway.Services.Utility
{
    public static class Diagnostics
    {
        /// <summary>
        /// Each source maps to a one-element category array, and the same static array is reused by
        /// every entry.
        /// </summary>
        private static string[] GeneralTraceSources = new string[] { "General" };
        private static string[] ExportTraceSources = new string[] { "Export Process" };
        private static string[] AchTraceSources = new string[] { "ACH Process" };
        private static string[] NotificationTraceSources = new string[] { "Notification Process" };
        private static string[] MemoPostTraceSources = new string[] { "Memo Post Process" };
        
        /// <summary>
        /// Overloads without a source log under Export, not General.
        /// </summary>
        public static void Trace(string message)
        {
            Trace(TraceSourceType.Export, message);
        }

        public static void Trace(string message, Dictionary<string, object> traceProperties)
        {
            Trace(TraceSourceType.Export, message, traceProperties);
        }

        public static void Trace(TraceSourceType source, string message)
        {
            Trace(source, message, TraceEventType.Information);
        }

        public static void Trace(TraceSourceType source, string message, Dictionary<string, object> traceProperties)
        {
            Trace(source, message, TraceEventType.Information, traceProperties);
        }

        public static void Trace(TraceSourceType source, string message, TraceEventType severity)
        {
            // An empty dictionary is passed so that the localTime stamp still gets added.
            Trace(source, message, severity, new Dictionary<string, object>());
        }

        public static void Trace(TraceSourceType source, string message, TraceEventType severity, Dictionary<string, object> traceProperties)
        {
            LogEntry entry = new LogEntry();

            switch (source)
            {
                case TraceSourceType.General:
                    entry.Categories = GeneralTraceSources;
                    break;
                case TraceSourceType.Export:
                    entry.Categories = ExportTraceSources;
                    break;
                case TraceSourceType.Notifications:
                    entry.Categories = NotificationTraceSources;
                    break;
                case TraceSourceType.Ach:
                    entry.Categories = AchTraceSources;
                    break;
                case TraceSourceType.MemoPost:
                    entry.Categories = MemoPostTraceSources;
                    break;
                // A value outside the handled sources is dropped without writing anything.
                default:
                    return;
            }

            // The caller's dictionary is changed in place, and any existing localTime key is
            // overwritten.
            if (traceProperties != null)
            {
                var date = DateTime.Now;
                // "hh" is a 12-hour clock with no AM/PM marker, so 1 AM and 1 PM both show as 01.
                string time = date.ToString("MM/dd/yyyy hh:mm:ss");
                traceProperties["localTime"] = time;               
            }

            entry.Message = message.RemoveNewLineChars(true, false, true);
            entry.Severity = severity;
            entry.ExtendedProperties = traceProperties.RemoveNewLineChars(true, true);
            // The event id is the numeric value of the source enum.
            entry.EventId = (int)source;

            Logger.Write(entry);
        }

        /// <summary>
        /// Every message in the chain is followed by ". ", so an outer "A" with an inner "B" gives
        /// "A. B. ".
        /// </summary>
        public static string GetCombinedExceptionMessage(Exception ex)
        {
            StringBuilder messageBuilder = new StringBuilder();

            messageBuilder.Append(string.Format("{0}. ", ex.Message));
            while (ex.InnerException != null)
            {
                messageBuilder.Append(string.Format("{0}. ", ex.InnerException.Message));
                ex = ex.InnerException;
            }
            return messageBuilder.ToString();
        }
    }
}
