using System.IO;
using System.Xml;

namespace SyvaLor
{
    /// <summary>
    /// An example for saving the Results in an XML format (only in case called by the Simple API)
    /// </summary>
    public class XmlResultSave : IXmlResultIntercept
    {
        /// <summary>
        /// Directory for saved files; it must be set before results arrive.
        /// </summary>
        public string Path { get; set; }

        public void XmlInterceptHandler(object sender, XmlInterceptHandlerArgs args)
        {
            if (args.DocName != null && args.Doc != null)
            {
                // The file is named after the document without its extension, so documents sharing
                // a name overwrite each other.
                var xmlName = System.IO.Path.Combine(Path, (System.IO.Path.GetFileNameWithoutExtension(args.DocName)));
                args.Doc.Save(xmlName + ".xml");
            }
        }
    }

    /// <summary>
    /// Arguments for handling raw results in XML format (only in case called by the Simple API)
    /// </summary>
    public class XmlInterceptHandlerArgs : System.EventArgs
    {
        public XmlInterceptHandlerArgs(string docname, XmlDocument doc)
        {
            DocName = docname;
            Doc = doc;
        }

        public string DocName { get; private set; }
        public XmlDocument Doc { get; private set; }
    }
}
