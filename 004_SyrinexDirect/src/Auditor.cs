using Syrinex.EvvaDex.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;

namespace Syrinex.Direct
{
    public static class Auditor
    {
        /// <summary>
        /// Orders dump file names by the 14-digit yyyyMMddHHmmss stamp that sits right before
        /// ".dmp". Example: "...Direct_X.20240101120000.dmp" is taken from 18 characters before the
        /// end. Throws if a name is shorter than 18 characters.
        /// </summary>
        class ExceptionDateCompare : IComparer<string>
        {

            public int Compare(string x, string y)
            {
                string dateX = x;
                dateX = dateX.Substring(dateX.Length - 18, 14);
                string dateY = y;
                dateY = dateY.Substring(dateY.Length - 18, 14);
                return dateX.CompareTo(dateY);
            }
        }

        //Handles writing to the event log for direct. 
        public static String Source = "Direct Client";

        public static event LogEventHandler EventLogTraceEvent;

        public static event EventHandler<EventArgs<Exception>> ExceptionLogged;

        /// <summary>
        /// If anyone subscribes to ExceptionLogged, the event log is not written at all.
        /// </summary>
        public static void LogError(Exception ex)
        {
            if (ExceptionLogged != null)
            {
                ExceptionLogged(null, new EventArgs<Exception>(ex));
            }
            else
            {
                LogEvent(ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Logs the event to the event Log as an information event. 
        /// </summary>
        /// <param name="message"></param>
        public static void LogEvent(String message)
        {
            LogEvent(message, EventLogEntryType.Information);
        }

        /// <summary>
        /// Logs the given message to the standard trace output using the Trace.WriteLine method.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="type">The log type for the message. This value is appended to the beginning of the thread information before being written to the log</param>
        public static void LogMessage(String message, String type)
        {
            string outputMessage = string.Format("Thread {0}, {1}", Thread.CurrentThread.ManagedThreadId.ToString(), message);

            Trace.WriteLine(outputMessage, type);
        }

        /// <summary>
        /// Logs the given message to the standard trace output using the Trace.WriteLine method.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public static void LogMessage(String message)
        {
            LogMessage(message, "Debug");
        }

        /// <summary>
        /// Logs the given message to the standard trace output using the Trace.WriteLine method.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public static void LogMessageVerbose(String message)
        {
            string outputMessage = string.Format("Thread {0}, {1}", Thread.CurrentThread.ManagedThreadId.ToString(), message);

            Trace.WriteLine(outputMessage, "Debug");
        }

        /// <summary>
        /// Logs the event to the event Log. 
        /// </summary>
        /// <param name="message">Event message to log</param>
        /// <param name="eventType">Information, Warning, or Error</param>
        public static void LogEvent(String message, EventLogEntryType eventType)
        {
            //Remove newline in case people misused the log event a bit...
            message = message.RemoveNewLineChars(true);

            // A subscriber replaces the event log write entirely.
            if (EventLogTraceEvent != null)
            {
                EventLogTraceEvent(message, eventType);
                return;
            }
            
            // Failures writing to the event log, such as a missing source or missing rights, go to
            // the trace output so the message is not lost.
            try
            {
                EventLog.WriteEntry(Source, message, eventType);
            }
            catch (ArgumentException x)
            {
                Trace.WriteLine("Unable to write message to event log:");
                Trace.WriteLine(x.ToString());
                Trace.WriteLine(message);
            }
            catch (System.Security.SecurityException x)
            {
                Trace.WriteLine("Unable to write message to event log:");
                Trace.WriteLine(x.ToString());
                Trace.WriteLine(message);
            }
            catch (Win32Exception x)
            {
                Trace.WriteLine("Unexpected error writing message to event log:");
                Trace.WriteLine(x.ToString());
                Trace.WriteLine(message);
            }
        }

        internal enum MINIDUMP_TYPE
        {
            MiniDumpNormal = 0x0000,
            MiniDumpWithDataSegs = 0x0001,
            MiniDumpWithFullMemory = 0x0002,
            MiniDumpWithHandleData = 0x0004,
            MiniDumpFilterMemory = 0x0008,
            MiniDumpScanMemory = 0x0010,
            MiniDumpWithUnloadedModules = 0x0020,
            MiniDumpWithIndirectlyReferencedMemory = 0x0040,
            MiniDumpFilterModulePaths = 0x0080,
            MiniDumpWithProcessThreadData = 0x0100,
            MiniDumpWithPrivateReadWriteMemory = 0x0200,
            MiniDumpWithoutOptionalData = 0x0400,
            MiniDumpWithFullMemoryInfo = 0x0800,
            MiniDumpWithThreadInfo = 0x1000,
            MiniDumpWithCodeSegs = 0x2000
        }

        [DllImport("dbghelp.dll")]
        static extern bool MiniDumpWriteDump(IntPtr hProcess, Int32 ProcessId, IntPtr hFile, MINIDUMP_TYPE DumpType, IntPtr ExceptionParam, IntPtr UserStreamParam, IntPtr CallackParam);

        /// <summary>
        /// Writes a full-memory dump of the current process. Returns false if MiniDumpWriteDump
        /// fails. The file is created or overwritten before the dump is written.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, ControlAppDomain = true)]
        public static bool MiniDumpToFile(string fileToDump)
        {
            using (FileStream fs = File.Open(fileToDump, FileMode.Create))
            {
                Process cp = Process.GetCurrentProcess();
                return MiniDumpWriteDump(cp.Handle, cp.Id, fs.SafeFileHandle.DangerousGetHandle(), MINIDUMP_TYPE.MiniDumpWithFullMemory, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            }
        }

        public static void LogUnhandledException(Exception ex )
        {
            string directClientPath = Path.GetTempPath();

            List<string> exceptions = new List<string>(Directory.GetFiles(directClientPath, "Direct_*.dmp"));
            exceptions.Sort(new ExceptionDateCompare());

            // Keeps the 4 newest dumps. The oldest are at the front after the sort.
            if (exceptions.Count > 4)
            {
                while (exceptions.Count > 4)
                {
                    File.Delete(exceptions[0].ToString());
                    exceptions.RemoveAt(0);
                }
            }

            //On windows OS, a file can be up to 4 Gigs. So do not allow logging < 2GB free space.
            string driveLetter = directClientPath.Substring(0, 2);
            DriveInfo info = new DriveInfo(driveLetter);
            // Deletes older dumps, oldest first, until at least 2 GiB (2147483648 bytes) is free
            // or no dumps are left. DriveInfo is rebuilt after each delete so the free space is
            // read again.
            while (info.AvailableFreeSpace < 2147483648)
            {
                if (exceptions.Count > 0)
                {
                    File.Delete(exceptions[0]);
                    exceptions.RemoveAt(0);
                    info = new DriveInfo(driveLetter);
                }
                else
                {
                    break;
                }
            }

            // Name is Direct_<exception type>.<timestamp>.dmp, which matches the search pattern
            // and the date sort above.
            String logDmp = string.Format("{0}.{1}.dmp", Path.Combine(directClientPath, "Direct_" + ex.GetType().FullName), DateTime.Now.ToString("yyyyMMddHHmmss"));
            // If free space is still short, or the dump fails, the full exception text is logged
            // in place of a dump path.
            if (info.AvailableFreeSpace > 2147483648 && Auditor.MiniDumpToFile(logDmp ))
            {
                Auditor.LogEvent(string.Format("Exception Type:{0}\rException Message:{1}\rDump file written to {2}", ex.GetType().FullName, ex.Message, logDmp), EventLogEntryType.Error);
            }
            else
            {
                Auditor.LogEvent(string.Format("Exception Type:{0}\rException Message:{1}\rDetails:\r{2}", ex.GetType().FullName, ex.Message, ex.ToString()), EventLogEntryType.Error);
            }
        }
    }
}
