using System.Xml.Serialization;

namespace Syrinex.Install
{
    /// <summary>
    /// Represents a MimeType that generally needs to be added to a configuration file such as the iis metabase, web.config, or a dotnetconfig.
    /// There is not much validation done in the code, and it is expecting that administrators have an adequate understanding of MimeType's and their 
    /// usage.  Application level logic must handle use of the mime types.
    /// </summary>
    public class MimeType
    {
        /// <summary>
        /// Stored as given, without validation; a leading dot or its absence is kept exactly as
        /// written.
        /// </summary>
        [XmlAttribute("Extension")]
        public string Extension
        {
            get;
            set;
        }

        /// <summary>
        /// The MIME type string is not checked here, so malformed types pass through to whatever
        /// applies them.
        /// </summary>
        [XmlAttribute("Type")]
        public string Type
        {
            get;
            set;
        }
    }
}
