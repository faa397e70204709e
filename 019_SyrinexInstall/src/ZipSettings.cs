/*
 * Holds settings for building a zip archive, in a shape XmlSerializer can read and write. It lists
 * the folders and files to include, the output name and folder, a self-extracting option with a
 * post-extraction command, and files to replace or modify inside the archive. Every constructor
 * sets strings to empty and lists to new empty lists, so a deserialized object that omits an
 * element still has non-null members.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Syrinex.Install
{
    public class ZipSettings
    {
        #region Required Class Constructor

        public ZipSettings()
        {
            ZipFolders = new List<Folder>();
            ZipFiles = new List<File>();
            OutputFileName = string.Empty;
            OutputFolderPath = string.Empty;
            SelfExtractingExe = false;
            PostExtractionCommand = string.Empty;
            ReplaceZipFiles = new List<ReplaceFile>();
            ModifyZipFiles = new List<ModifyFile>();
	    }

		#endregion

        #region Public Members

        /// <summary>
        /// Each entry is serialized as a ZipFolder element inside a ZipFolders element; the other
        /// lists follow the same pattern with their own item names.
        /// </summary>
        [XmlArrayItem("ZipFolder", IsNullable = false)]
        public List<Folder> ZipFolders { get; set; }

        [XmlArrayItem("ZipFile", IsNullable = false)]
        public List<File> ZipFiles { get; set; }

        public string OutputFileName { get; set; }

        public string OutputFolderPath { get; set; }

        public bool SelfExtractingExe { get; set; }

        public string PostExtractionCommand { get; set; }

        [XmlArrayItem("ReplaceZipFile", IsNullable = false)]
        public List<ReplaceFile> ReplaceZipFiles { get; set; }

        [XmlArrayItem("ModifyZipFile", IsNullable = false)]
        public List<ModifyFile> ModifyZipFiles { get; set; }

        #endregion

        #region Public Classes

        public class Folder
        {
            #region Public Members

            public string FolderPath { get; set; }
            public string ArchivePath { get; set; }

            #endregion

            #region Required Class Constructor

            public Folder()
            {
                FolderPath = string.Empty;
                ArchivePath = string.Empty;
            }

            #endregion
        }

        public class File
        {
            #region Public Members

            public string FilePath { get; set; }
            public string ArchivePath { get; set; }

            #endregion

            #region Required Class Constructor

            public File()
            {
                FilePath = string.Empty;
                ArchivePath = string.Empty;
            }

            #endregion
        }

        /// <summary>
        /// Inherits FilePath and ArchivePath from File and adds ArchiveFileName.
        /// </summary>
        public class ReplaceFile : File
        {
            #region Public Members

            public string ArchiveFileName { get; set; }

            #endregion

            #region Required Class Constructor

            public ReplaceFile()
            {
                ArchiveFileName = string.Empty;
            }

            #endregion
        }

        /// <summary>
        /// Derives from ConfigFile rather than File, and declares its own ArchivePath.
        /// </summary>
        public class ModifyFile : ConfigFile
        {
            #region Public Members

            public string ArchivePath { get; set; }
            
            #endregion

            #region Required Class Constructor

            public ModifyFile()
            {
                ArchivePath = string.Empty;
            }

            #endregion
        }

        #endregion
    }
}
