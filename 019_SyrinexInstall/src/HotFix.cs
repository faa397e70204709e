using System.Collections.Generic;
using System.Xml.Serialization;
namespace Syrinex.Install
{
    /// <summary>
    /// Represents a hotfix release which is essentially a collection of files with their corresponding destinations.
    /// </summary>
    public class HotFix
    {
        #region HotFix
        public HotFix()
        {
        }
        #endregion
        #region Methods

        /// <summary>
        /// Adds HotFixFile to the HotFix's collection.
        /// </summary>
        /// <param name="hotFixFileToAdd"></param>
        public void AddHotFixFile(HotFixFile hotFixFileToAdd)
        {
            // No null or duplicate check is made; the same file may be added twice and both
            // entries are kept.
            _hotFixFiles.Add(hotFixFileToAdd);
        }
        #endregion

        #region Members
        private List<HotFixFile> _hotFixFiles = new List<HotFixFile>();
        /// <summary>
        /// Stays null until assigned, so readers of HostProcesses must handle a null list rather
        /// than an empty one.
        /// </summary>
        private List<HostProcess> _hostProcesses = null;
        #endregion

        #region Properties
        /// <summary>
        /// Represents the collection of HotFixFiles included with a release.
        /// </summary>
        [XmlArrayItem("HotFixFile", IsNullable = false)]
        public List<HotFixFile> HotFixFiles
        {
            get
            {
                return _hotFixFiles;
            }
            set
            {
                // Replacing the list drops any files added earlier through AddHotFixFile.
                _hotFixFiles = value;
            }
        }
        /// <summary>
        /// List of processes that hostprocesses look for during scanning.
        /// </summary>
        public List<HostProcess> HostProcesses
        {
            get
            {
                return _hostProcesses;
            }
            set
            {
                _hostProcesses = value;
            }
        }
        #endregion
    }
}
