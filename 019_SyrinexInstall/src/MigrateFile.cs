namespace Syrinex.Install
{
    /// <summary>
    /// Represents a file that has some migration in its future.  MigrateFiles are destined to be put in the Migrate directory for the final release.
    /// It contains a path, the name of the file, and attribute flags for whether it is an executable or xsl transform.
    /// </summary>
    public class MigrateFile : FileBase
    {
        /// <summary>
        /// Serialized with the same element names as in HotFixFile, so both file kinds share the
        /// XslFile and RecurseSubFolders layout.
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
        private string _xslFile;
        private bool _recurseSubFolders;

    }
}
