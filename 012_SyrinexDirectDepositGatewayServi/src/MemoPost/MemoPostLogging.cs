using System;
using System.Collections.Generic;
using System.Diagnostics;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.DepositGateway.Services.Utility;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Sockets;
using System.Collections;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    /// <summary>
    /// Class to log messages to the event log
    /// </summary>
    public static class MemoPostLogging
    {
        private static object _sync = new object();
        /// <summary>
        /// WriteEntry with an unregistered source tries to register it, which can throw without
        /// admin rights; the catch below handles that.
        /// </summary>
        private static string _strEventLogSource = "Direct MemoPost Service";
        private static Queue<MemoPostLogEntry> _qLogEntries = new Queue<MemoPostLogEntry>();

        /// <summary>
        /// Log a message with status, but no exception
        /// </summary>
        /// <param name="strLogMsg"> message to log </param>
        public static void LogStatus(string strLogMsg)
        {
            LogStatus(strLogMsg, EventLogEntryType.Information, null);
        }
        
        /// <summary>
        /// Log a message with status and exception
        /// </summary>
        /// <param name="strLogMsg"> message to log </param>
        /// <param name="ex"> exception object </param>
        public static void LogStatus(string strLogMsg, Exception ex)
        {
            LogStatus(strLogMsg, ex == null
                    ? EventLogEntryType.Information
                    : EventLogEntryType.Error, ex);
        }
        
        public static void LogStatus(string strLogMsg, EventLogEntryType et)
        {
            LogStatus(strLogMsg, et, null);
        }

        /// <summary>
        /// Log a message with status, type and exception
        /// </summary>
        /// <param name="strLogMsg"> message to log </param>
        /// <param name="et"> event log type </param>
        /// <param name="ex"> exception object </param>
        public static void LogStatus(string strLogMsg, EventLogEntryType et, Exception ex)
        {
            TraceEventType traceType;
            // Every type other than Error and Warning, the audit types included, traces as
            // Information.
            switch (et)
            {
                case EventLogEntryType.Error:
                    traceType = TraceEventType.Error;
                    break;
                case EventLogEntryType.Warning:
                    traceType = TraceEventType.Warning;
                    break;
                default:
                    traceType = TraceEventType.Information;
                    break;
            }

            Syrinex.Direct.DepositGateway.Services.Utility.Diagnostics.Trace(TraceSourceType.MemoPost,
                                                                    strLogMsg,
                                                                    traceType,
                                                                    new Dictionary<string, object>());
            // Callers of LogEntries get this same queue and must lock on it while enumerating, or
            // they race with Enqueue and Dequeue.
            lock (_qLogEntries)
            {
                _qLogEntries.Enqueue(new MemoPostLogEntry(DateTime.Now, strLogMsg, et));
                // Drops the oldest entry once the 501st arrives, so the queue never holds more
                // than 500.
                if (_qLogEntries.Count > 500)
                {
                    _qLogEntries.Dequeue();
                }
            }
        }
        
        /// <summary>
        /// Log a message to the service log
        /// </summary>
        /// <param name="strMsg"> message to log </param>
        /// <param name="ex"> exception object </param>
        public static void LogEvent(string strMsg, Exception ex)
        {
            LogEvent(strMsg, ex == null
                    ? EventLogEntryType.Information
                    : EventLogEntryType.Error, ex);
        }
        
        /// <summary>
        /// Log a message to the service log
        /// </summary>
        /// <param name="strMsg"> message to log </param>
        public static void LogEvent(string strMsg)
        {
            LogEvent(strMsg, EventLogEntryType.Information, null);
        }
        
        /// <summary>
        /// Log a message to the service log
        /// </summary>
        /// <param name="strMsg"> message to log </param>
        /// <param name="iLogType"> event log type </param>
        /// <param name="ex"> exception object </param>
        public static void LogEvent(string strMsg, EventLogEntryType iLogType, Exception ex)
        {
            // Runs first so the trace and the in-memory queue get the entry even when the event
            // log write fails. The queue entry's type comes from ex, not iLogType.
            LogStatus(strMsg, ex);
            try
            {
                // With an exception, writing is left to the Exception Handling "Service" policy
                // instead of WriteEntry.
                if (ex == null)
                    EventLog.WriteEntry(_strEventLogSource, strMsg, iLogType);
                else
                    ExceptionPolicy.HandleException(ex, "Service");
            }
            catch (Exception exEventLog)
            {
                // Goes only to the trace and queue, so a failing event log cannot recurse back
                // here.
                LogStatus("Failed to log event to event log", exEventLog);
            }
        }
        /// <summary>
        /// Gets the log of messages.
        /// </summary>
        /// <value>
        /// A LogEntry Queue
        /// </value>
        public static Queue<MemoPostLogEntry> LogEntries { get { return _qLogEntries; } }
    }
}
