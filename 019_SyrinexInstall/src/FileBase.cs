/*
 * Base type for file entries. Each entry has a name, a static path read from a Path element or a
 * dynamic path read from a DynamicPath element, a Required flag that defaults to true and a
 * relative backup location. HasDynamicPath reports whether the dynamic path names a source file.
 */
using System.IO;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public abstract class FileBase
    {
        private string _name;
        private string _staticPath;
        private DynamicPath _dynamicPathInfo = new DynamicPath();
        private bool _required = true;
        private string _relativeBackupLocation;

        protected FileBase() { }

        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlElement("Path")]
        public virtual string StaticPath
        {
            get { return _staticPath; }
            set { _staticPath = value; }
        }

        [XmlElement("DynamicPath")]
        public virtual DynamicPath DynamicPathInfo
        {
            get { return _dynamicPathInfo; }
            set { _dynamicPathInfo = value; }
        }

        public virtual bool Required
        {
            get { return _required; }
            set { _required = value; }
        }

        public string RelativeBackupLocation
        {
            get { return _relativeBackupLocation; }
            set { _relativeBackupLocation = value; }
        }

        public bool HasDynamicPath
        {
            get
            {
                // Only SourceFile decides: a SourceNode set without a SourceFile still counts as
                // no dynamic path.
                return !string.IsNullOrEmpty(_dynamicPathInfo.SourceFile);
            }
        }
    }
 
}
