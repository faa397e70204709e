using System;
using System.Diagnostics;
using System.IO;

namespace Syrinex.Install
{
    /// <summary>
    /// The installer's log: each entry is written to the trace and appended, with its time and level, to the log
    /// file in the temp folder.
    /// </summary>
    public static class InstallLogger
    {
        private static readonly object _lock = new object();

        public static string LogFilePath { get; } = Path.Combine(Path.GetTempPath(), "Syrinex.Install.log");

        public static void Log(string message, TraceEventType eventType)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}", DateTime.Now, eventType, message);
            Trace.WriteLine(line);
            lock (_lock)
            {
                try
                {
                    File.AppendAllText(LogFilePath, line + Environment.NewLine);
                }
                catch (IOException)
                {
                    // The trace still has the entry.
                }
            }
        }

        /// <summary>
        /// The messages of the exception and of each inner exception, joined.
        /// </summary>
        public static string GetCombinedExceptionMessage(Exception ex)
        {
            string message = string.Empty;
            for (; ex != null; ex = ex.InnerException)
            {
                message += (message.Length > 0 ? " ---> " : string.Empty) + ex.Message;
            }
            return message;
        }
    }
}
