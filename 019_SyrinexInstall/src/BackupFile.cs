/*
 * Extends FileBase with whether the file is to be restored, which is false unless set, and the
 * path to restore it to; both serialize as child elements.
 */
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class BackupFile : FileBase
    {
        private bool _restore = false;
        private string _restorePath;

        public bool Restore
        {
            get { return _restore; }
            set { _restore = value; }
        }

        public string RestorePath
        {
            get { return _restorePath; }
            set { _restorePath = value; }
        }
     }
}
