/*
 * Records crashes: once Subscribe has run, unhandled AppDomain exceptions are written as a mini
 * dump in the temp folder plus an event log entry through Auditor. Before writing, old
 * Direct_*.dmp files are pruned, oldest first, by count and by free disk space. Windows Forms
 * thread exceptions are rethrown wrapped in an ApplicationException rather than logged by their
 * own handler. Dispose unsubscribes both handlers once.
 */
namespace Syrinex.Direct.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Security;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Writes a mini dump and an event log entry when an unhandled exception occurs.
    /// </summary>
    public class CrashDumpHandler : IDisposable
    {
        #region Declarations

        /// <summary>
        /// The count pass keeps 4 existing dumps: with 6 on disk the 2 oldest are deleted, so after
        /// the new dump there can be 5.
        /// </summary>
        private const int MaximumDumpFiles = 4;
        /// <summary>
        /// 2147483648 bytes is 2 GiB. This much space must be free on the temp drive for a dump to
        /// be written.
        /// </summary>
        private const long MinimumFreeSpace = 2147483648L;

        private bool _disposed;

        #endregion Declarations

        #region Methods

        [SecuritySafeCritical]
        public void Subscribe()
        {
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
            Application.ThreadException += Application_ThreadException;
        }

        [SecuritySafeCritical]
        public void Unsubscribe()
        {
            AppDomain.CurrentDomain.UnhandledException -= UnhandledExceptionHandler;
            Application.ThreadException -= Application_ThreadException;
        }

        public static void LogUnhandledException(Exception ex)
        {
            LogUnhandledExceptionCore(ex);
        }

        public void Dispose()
        {
            // Passes the current flag, so a second Dispose call sees true and skips Unsubscribe.
            Dispose(_disposed);
        }

        private void Dispose(bool disposed)
        {
            if (!disposed)
            {
                Unsubscribe();
                _disposed = true;
            }
        }

        private static void LogUnhandledExceptionCore(object exceptionObject)
        {
            Exception exception = (Exception)exceptionObject;
            string tempPath = Path.GetTempPath();
            List<string> dumpFiles = new List<string>(Directory.GetFiles(tempPath, "Direct_*.dmp"));

            // After sorting by the timestamp in each name, index 0 is always the oldest dump, so
            // the delete loops below remove oldest first.
            dumpFiles.Sort(new ExceptionDateCompare());

            while (dumpFiles.Count > MaximumDumpFiles)
            {
                File.Delete(dumpFiles[0]);
                dumpFiles.RemoveAt(0);
            }

            // The first two characters of the temp path give the drive, e.g. "C:" from a temp path
            // on drive C.
            string driveName = tempPath.Substring(0, 2);
            DriveInfo drive = new DriveInfo(driveName);

            // Deletes oldest dumps until enough space is free or none remain, creating a new
            // DriveInfo after each delete before reading free space again.
            while (drive.AvailableFreeSpace < MinimumFreeSpace && dumpFiles.Count > 0)
            {
                File.Delete(dumpFiles[0]);
                dumpFiles.RemoveAt(0);
                drive = new DriveInfo(driveName);
            }

            // The name has the form Direct_<exception type full name>.<14-digit
            // yyyyMMddHHmmss>.dmp in the temp folder, which is the layout ExceptionDateCompare
            // relies on.
            string dumpFileName = string.Format("{0}.{1}.dmp",
                Path.Combine(tempPath, "Direct_" + exception.GetType().FullName),
                DateTime.Now.ToString("yyyyMMddHHmmss"));

            // A dump is attempted only when free space exceeds the threshold. If there is too
            // little space or MiniDumpToFile returns false, the full exception text goes to the
            // event log instead.
            if (drive.AvailableFreeSpace > MinimumFreeSpace && Auditor.MiniDumpToFile(dumpFileName))
            {
                Auditor.LogEvent(string.Format("Exception Type:{0}\rException Message:{1}\rDump file written to {2}",
                    exception.GetType().FullName, exception.Message, dumpFileName), EventLogEntryType.Error);
            }
            else
            {
                Auditor.LogEvent(string.Format("Exception Type:{0}\rException Message:{1}\rDetails:\r{2}",
                    exception.GetType().FullName, exception.Message, exception.ToString()), EventLogEntryType.Error);
            }
        }

        #endregion Methods

        #region Event Handlers

        private void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            Auditor.LogMessageVerbose("UnhandledExceptionHandler");

            if (e.ExceptionObject != null)
            {
                // A non-null ExceptionObject is cast to Exception, so a thrown object of another
                // type would fail this cast.
                LogUnhandledException((Exception)e.ExceptionObject);
            }
            else
            {
                Auditor.LogEvent("Unhandled Exception occured with no exception object.", EventLogEntryType.Error);
            }
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            if (e.Exception != null)
            {
                Auditor.LogMessageVerbose("Application_ThreadException raised with exception object.  Throwing exception object for UnhandledExceptionHandler to catch");
                // The original exception travels as InnerException; this handler writes only a
                // verbose message and no dump.
                throw new ApplicationException("Application_ThreadException raised with exception object.  Throwing exception object for UnhandledExceptionHandler to catch", e.Exception);
            }

            throw new ApplicationException("Application_ThreadException raised with no exception object");
        }

        #endregion Event Handlers

        #region Nested Types

        /// <summary>
        /// Orders dump file names by the timestamp that precedes the ".dmp" extension.
        /// </summary>
        private class ExceptionDateCompare : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                // Counting back from the end, ".dmp" takes 4 characters and the timestamp 14, so
                // Length - 18 is where the timestamp starts. Because every timestamp has a fixed
                // width of digits, text order equals time order.
                string first = x.Substring(x.Length - 18, 14);
                string second = y.Substring(y.Length - 18, 14);

                return first.CompareTo(second);
            }
        }

        #endregion Nested Types
    }
}
