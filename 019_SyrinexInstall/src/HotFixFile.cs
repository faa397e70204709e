using System;
using System.Diagnostics;
using System.IO;

namespace Syrinex.Install
{
    /// <summary>
    /// Represents a file included in a release.  HotFixFiles are destined to be put in the Source directory for the final release.
    /// It contains a path, the name of the file, and attribute flags for whether it is an executable or xsl transform.
    /// </summary>
    public class HotFixFile : FileBase
    {
        #region Constructors
        public HotFixFile()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Decides whether the new file should overwrite the existing one. It returns true whenever
        /// the names differ, ignoring case, or the existing file is missing, so only same-named
        /// existing files are ever compared.
        /// </summary>
        public static bool ReplaceExisting(string newFilePath, string existingFilePath)
        {
            FileInfo existingFileInfo = new FileInfo(existingFilePath);
            FileInfo newFileInfo = new FileInfo(newFilePath);

            // A missing file counts as DateTime.MinValue, so any real timestamp on the other side
            // compares as newer.
            DateTime existingTime = existingFileInfo.Exists ? existingFileInfo.LastWriteTime : DateTime.MinValue;
            DateTime newTime = newFileInfo.Exists ? newFileInfo.LastWriteTime : DateTime.MinValue;

            if (string.Equals(existingFileInfo.Name, newFileInfo.Name, StringComparison.OrdinalIgnoreCase) && existingFileInfo.Exists)
            {
                var existingFileVersionInfo = FileVersionInfo.GetVersionInfo(existingFileInfo.FullName);

                // With no version on the existing file, for example a plain text or config file,
                // only the write times decide.
                if (string.IsNullOrEmpty(existingFileVersionInfo.FileVersion))
                {
                    return newTime > existingTime;
                }

                var newFileVersionInfo = FileVersionInfo.GetVersionInfo(newFileInfo.FullName);
                if (!string.IsNullOrEmpty(newFileVersionInfo.FileVersion))
                {
                    // Only the results -1, 0 and 1 are handled. Any other CompareTo result falls
                    // through to false and keeps the existing file.
                    switch (VersionInfo.Parse(newFileVersionInfo.FileVersion).CompareTo(VersionInfo.Parse(existingFileVersionInfo.FileVersion)))
                    {
                        case -1: return false;
                        case 1: return true;
                        // Equal versions fall back to the timestamp, so a rebuilt file with an
                        // unchanged version replaces the existing one only if it was written
                        // later.
                        case 0: return (newTime > existingTime);
                    }
                    return false;
                }
                // If the new file has no version but the existing one does, the decision rests on
                // write times alone.
                return newTime > existingTime;
            }

            return true;

        }
        #endregion

        #region Members
        private HotfixFileTypes _type;
        private string _hash;
        private string _xslFile;
        private bool _recurseSubFolders;
        #endregion

        #region Properties
        /// <summary>
        /// The type of the hotfix file.
        /// </summary>
        public HotfixFileTypes Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// The release version of the assembly.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Hash to ensure file integrity.
        /// </summary>
        public string Hash
        {
            get
            {
                return _hash;
            }
            set
            {
                _hash = value;
            }
        }

        /// <summary>
        /// Name of the xsl file to use in the xsl transform.  Only used when the file is a FileTransform type.
        /// </summary>
        public string XslFile
        {
            get
            {
                return _xslFile;
            }
            set
            {
                _xslFile = value;
            }
        }

        /// <summary>
        /// When type is WebContent, the RecurseSubFolders element applies to all sub-folders of the WebContent
        /// </summary>
        public bool RecurseSubFolders
        {
            get
            {
                return _recurseSubFolders;
            }
            set
            {
                _recurseSubFolders = value;
            }
        }
        #endregion
    }
}
