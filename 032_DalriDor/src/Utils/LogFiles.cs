using System.IO;

namespace DalriDor.Utils
{
    /// <summary>
    /// The online and offline logs of the print and IQA statistics utilities: two SyvaLor log files.
    /// </summary>
    public class LogFiles : SyvaLor.Utils.LogFiles
    {
        public enum FileMode
        {
            online,
            offline
        }

        private readonly SyvaLor.Utils.LogFiles _offline = new SyvaLor.Utils.LogFiles();

        public StreamWriter m_Online_sw { get { return MOnlineSw; } }
        public StreamWriter m_Offline_sw { get { return _offline.MOnlineSw; } }

        /// <summary>
        /// Opens the logs whose names are not empty and returns their status lines.
        /// </summary>
        public string OpenLogFiles(string onlineFileName, string offlineFileName, string freeText)
        {
            var offline = _offline.OpenLogFiles(offlineFileName, freeText).Replace("online", "offline");
            return (OpenLogFiles(onlineFileName, freeText) + " " + offline).Trim();
        }

        public string CloseLogFile(FileMode mode)
        {
            return mode == FileMode.online ? CloseLogFile() : _offline.CloseLogFile();
        }
    }
}
