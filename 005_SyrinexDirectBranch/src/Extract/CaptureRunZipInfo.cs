using System;
using System.Collections.Generic;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// The file and password of a protected zip that runs are exported to.
    /// </summary>
    public class CaptureRunZipInfo
    {
        public string FileName { get; set; }
        public string Password { get; set; }
    }
}

namespace Syrinex.Direct.Branch.Extract
{
    /// <summary>
    /// A protected archive of capture runs, one XML entry per run.
    /// </summary>
    public interface ICaptureRunZip
    {
        int Percentage { get; }
        void AddRun(CaptureRun run);
        IEnumerable<SerializedInstance<CaptureRun>> GetCaptureRuns();
        SerializedInstance<CaptureRun> GetRun(Guid id);
        void RemoveRun(Guid id);
    }

    /// <summary>
    /// An instance read from an entry of an archive, or the error that reading it gave.
    /// </summary>
    public class SerializedInstance<T>
    {
        public string Name { get; set; }
        public T Instance { get; set; }
        public Exception Error { get; set; }
    }

    public class DuplicateZipEntryException : ApplicationException
    {
        public DuplicateZipEntryException(Exception innerException)
            : base("The archive already holds this run.", innerException) { }
    }
}
