/*
 * Describes a file system task through XML attributes, with source and target paths, permissions,
 * copy options and a list of input sources. Source and Target store the raw text and resolve it
 * through InputSources on every read, so callers and the serializer both see the resolved form.
 */
using System;
using System.Xml.Serialization;
using System.Security.AccessControl;

namespace Syrinex.Install
{
    public class FileSystemTask
    {
        private InputSourceList _inputSources = new InputSourceList();
        private string _source = string.Empty;
        private string _target = string.Empty;
        private bool _validate = true;

        public FileSystemTask()
        {
            // SetPermission and BackupBeforeOverwrite default to true here, Validate defaults to
            // true through its field, and Overwrite and RecurseSubFolders default to false.
            this.SetPermission = true;
            this.BackupBeforeOverwrite = true;
        }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Source")]
        public string Source
        {
            // Reading the value and then writing it back stores the resolved text in place of the
            // raw value.
            get { return this.ResolveAgainstInputSources(_source); }
            set { _source = value; }
        }

        [XmlAttribute("Target")]
        public string Target
        {
            get { return this.ResolveAgainstInputSources(_target); }
            set { _target = value; }
        }

        [XmlAttribute("Type")]
        public FileSystemTaskType Type { get; set; }

        [XmlAttribute("Permissions")]
        public FileSystemRights Permissions { get; set; }

        [XmlAttribute("SetPermission")]
        public bool SetPermission { get; set; }

        [XmlAttribute("Overwrite")]
        public bool Overwrite { get; set; }

        [XmlAttribute("RecurseSubFolders")]
        public bool RecurseSubFolders { get; set; }

        [XmlAttribute("PathFromParentFolder")]
        public string PathFromParentFolder { get; set; }

        [XmlAttribute("Validate")]
        public bool Validate
        {
            get { return _validate; }
            set { _validate = value; }
        }

        public InputSourceList InputSources
        {
            get { return _inputSources; }
            set { _inputSources = value; }
        }

        private string ResolveAgainstInputSources(string s)
        {
            // When InputSources has been set to null, the text is returned unchanged.
            if (this.InputSources != null)
                return this.InputSources.ResolveAgainstInputSource(s);
            return s;
        }

        [XmlAttribute("BackupBeforeOverwrite")]
        public bool BackupBeforeOverwrite { get; set; }
    }
}
