/*
 * Describes an auxiliary file to run: its name, path, arguments, install sequence and whether to
 * wait for it to exit. Each of these is serialized as a child XML element rather than an
 * attribute.
 */
using System.Xml.Serialization;

namespace Syrinex.Install
{
    public class SupportFile
    {
        private string _name;
        private string _path;
        private string _arguments;
        private InstallSequence _installSequence;
        private bool _waitForExit;

        [XmlElement("Name")]
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        [XmlElement("Path")]
        public string Path
        {
            get => _path;
            set => _path = value;
        }

        [XmlElement("Arguments")]
        public string Arguments
        {
            get => _arguments;
            set => _arguments = value;
        }

        [XmlElement("InstallSequence")]
        public InstallSequence InstallSequence
        {
            get => _installSequence;
            set => _installSequence = value;
        }

        [XmlElement("WaitForExit")]
        public bool WaitForExit
        {
            get => _waitForExit;
            set => _waitForExit = value;
        }

        /// <summary>
        /// This property has no serialization attribute, yet XmlSerializer still treats it as a
        /// public element named ExitCode. It stays null until something assigns it.
        /// </summary>
        public int? ExitCode { get; set; }
    }
}
