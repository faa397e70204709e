/*
 * Keeps the id of the current capture run in CurrentRunId.xml inside a given directory as an
 * XML-serialised Guid. Writes and reads both go through ExecuteWithRetry, which repeats the file
 * operation after an IOException. A null run is stored as Guid.Empty, and reading a missing, empty
 * or unreadable file also yields Guid.Empty.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Syrinex.Direct.Client
{
    internal class CurrentRunIdHelpers
    {
        /// <summary>
        /// retries is decremented before each attempt, so the default 5 allows five attempts with a
        /// 100 ms pause between them; the fifth IOException is rethrown. Any other exception
        /// escapes at once.
        /// </summary>
        public static void ExecuteWithRetry(Action func, int retries = 5, int delay = 100)
        {
            while (true)
            {
                retries--;

                try
                {
                    func();
                    break;
                }
                catch (IOException)
                {
                    if (retries == 0)
                    {
                        throw;
                    }

                    System.Threading.Thread.Sleep(delay);
                }
            }
        }
    }

    public class CurrentRunIdFile : IDisposable, ICurrentRunIdFile
    {
        public const string CurrentRunIdFilename = "CurrentRunId.xml";

        public string PathToFile { get; private set; }

        public CurrentRunIdFile(string path)
        {
            PathToFile = Path.Combine(path, CurrentRunIdFilename);
        }

        public void SetCurrentRun(CaptureRun run)
        {
            Guid id = run != null ? run.Id : Guid.Empty;
            SetCurrentRun(id);
        }

        public void SetCurrentRun(Guid id)
        {
            CurrentRunIdHelpers.ExecuteWithRetry(() =>
                                                     {
                                                         using (FileStream stream = File.OpenWrite(PathToFile))
                                                         {
                                                             XmlSerializer serializer = new XmlSerializer(typeof(Guid));
                                                             serializer.Serialize(stream, id);
                                                             // OpenWrite does not truncate an existing file, so
                                                             // this trims bytes left over from a longer earlier
                                                             // value.
                                                             stream.SetLength(stream.Position);
                                                         }
                                                     });
        }

        public bool CanWrite()
        {
            return Writer.CanWrite(PathToFile);
        }


        public Guid GetLastKnownRunId()
        {
            return Reader.GetLastKnownRunId(PathToFile);
        }

        public void Dispose()
        {
        }

        private class Writer
        {
            public static bool CanWrite(string path)
            {
                return true;
            }
        }

        private class Reader
        {
            public static Guid GetLastKnownRunId(string fullpath)
            {

                Guid id = Guid.Empty;

                try
                {
                    if (File.Exists(fullpath))
                    {
                        CurrentRunIdHelpers.ExecuteWithRetry(() =>
                        {
                            // FileShare.ReadWrite keeps this open from failing merely because
                            // another handle has the file open for writing.
                            using (Stream stream = File.Open(fullpath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                // this fixes and issue where the current run file was empty after a power failure.
                                // the file could not be de-serialized and caused the system to freeze
                                if (stream.Length > 0)
                                {
                                    XmlSerializer serializer = new XmlSerializer(typeof(Guid));
                                    id = (Guid)serializer.Deserialize(stream);
                                }
                            }
                        });
                    }
                    else
                    {
                        return Guid.Empty;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including an IOException that outlasts the retries or malformed
                    // XML, is logged and becomes Guid.Empty instead of propagating.
                    Auditor.LogError(ex);
                    id = Guid.Empty;
                }
                return id;
            }
        }
    }
}
