using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Assists in creation of XmlNode objects.
    /// </summary>
    public static class XmlFactoryExtensions
    {
        /// <summary>
        /// Wraps entity with parameterized XmlNode.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static XmlNode ToXml<T>(this T obj)
        {
            // Returns an XmlDocument typed as XmlNode; a null obj throws inside ToXmlDoc.
            return XmlFactory.ToXmlDoc(obj);
        }
        public static XmlDocument ToXmlDocument<T>(this T obj)
        {
            // The as cast never yields null here, since ToXmlDoc always returns an XmlDocument.
            return XmlFactory.ToXmlDoc(obj) as XmlDocument;
        }

        public static XmlElement ToXmlElement<T>(this T obj)
        {
            return XmlFactory.ToXmlElement(obj);
        }
        public static XmlDocument ToXmlDocument(this object o, Encoding encoding)
        {
            XmlDocument xmlDoc;
            using (var ms = new MemoryStream())
            {
                // Write to the stream
                using (XmlTextWriter tr = new XmlTextWriter(ms, encoding))
                {
                    // The encoding argument sets the bytes and the declaration written to the
                    // stream; Load reads it back through that declaration.
                    XmlSerializer serializer = new XmlSerializer(o.GetType());
                    serializer.Serialize(tr, o);
                    xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    // Rewinding is required, otherwise Load starts at the end of the written data
                    // and finds no root element.
                    ms.Position = 0;
                    xmlDoc.Load(ms);
                    return xmlDoc;
                }
            }
        }

        public static XmlDocument WrapWith(this XmlNode node, string localName)
        {
            if (node == null)
                return null;
            // localName is inserted unescaped, so it must be a valid XML name; the node's own
            // namespaces come along in OuterXml.
            XmlDocument nodeDoc = node as XmlDocument;
            string inner = nodeDoc != null && nodeDoc.DocumentElement != null ? nodeDoc.DocumentElement.OuterXml : node.OuterXml;
            string xml = string.Format("<{0}>{1}</{0}>", localName, inner);
            XmlDocument wrapped = new XmlDocument();
            //Mitigate checkmarx vulnerability
            wrapped.XmlResolver = null;
            wrapped.LoadXml(xml);
            return wrapped;
        }

        
        
        /// <summary>
        /// Wraps the xmlnode with parameterized xmlnode
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="node"></param>
        /// <returns></returns>
        public static T SerializeAs<T>(this XmlNode node)
        {
            // Same behaviour as DeserializeAs; the null check repeats the one in FromXmlNode<T>.
            return node != null ? XmlFactory.FromXmlNode<T>(node) : default(T);
        }

        /// <summary>
        /// Deserialize the contents of a node
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="node"></param>
        /// <returns></returns>
        public static T DeserializeAs<T>(this XmlNode node)
        {
            return node != null ? XmlFactory.FromXmlNode<T>(node) : default(T);
        }
        public static FileInfo ThrowIfNotFound(this FileInfo fileInfo, string message)
        {
            if (!fileInfo.Exists)
                throw new FileNotFoundException(message, fileInfo.FullName);
            return fileInfo;
        }
        public static T XmlSerializeAs<T>(this FileInfo fileInfo)
        {
            // A null or missing file gives default(T) instead of throwing, unlike FromFile.
            return fileInfo != null && fileInfo.Exists  ? XmlFactory.FromFile<T>(fileInfo.FullName) : default(T);
        }
        /// <summary>
        /// Abstraction of the Serializer used to deserialize a stream.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static T Deserialize<T>(this XmlTextReader reader)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
