using System.Diagnostics;

namespace SyvaLor.Log
{
    /// <summary>
    /// Destination for library log messages: errors with their code, and events of any entry type.
    /// </summary>
    public interface IEventLogger
    {
        void LogError(string msg, int code);
        void LogEvent(EventLogEntryType type, string msg, int code);
    }
}
