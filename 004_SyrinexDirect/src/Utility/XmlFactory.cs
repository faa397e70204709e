using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Xsl;
using Syrinex.EvvaDex.Extensions;
using Syrinex.Direct.Configuration;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// This class helps build up xml messages and serialize/deserialize objects.
    /// </summary>
    [Serializable]
    [XmlType(Namespace=DirectNamespace.DirectUtil)]
    public sealed class XmlFactory
    {
        #region Constructor
        /// <summary>
        /// Singleton factory.  No instances.
        /// </summary>
        private XmlFactory()
        {}
        #endregion
        
        #region XML String, Xml File Methods
        
        /// <summary>
        /// Create an object from an XML file.
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="fileName">XML file to deserialize</param>
        /// <returns>Initialized object</returns>
        public static T FromFile<T>(string fileName)
        {
            // Get the proper serializer
            fileName = fileName.ThrowIfNotValidFilePath();
            // XmlSerializer(Type) is built on every call, unlike GetSerializer, so
            // CaptureRunTransmission files bypass the dedicated serializer here.
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            using (Stream stream = File.OpenRead(fileName))
            {
                // The cast throws InvalidCastException only if the root element maps to a
                // different type than T; a wrong root element name throws
                // InvalidOperationException from Deserialize.
                T obj = (T)serializer.Deserialize(stream);
                return obj;
            }
        }
        #endregion

        #region XML Generation Methods
        /// <summary>
        /// Create a generic List of objects from an XmlNode array.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static List<T> FromXmlNodes<T>(XmlNode[] xml)
        {
            List<T> list = new List<T>();
            // A null array throws here; an empty array gives an empty list. A null entry in the
            // array yields null from FromXmlNode, which becomes a null element for reference types
            // and throws on the cast for value types.
            foreach (XmlNode node in xml)
            {
                T obj = (T)FromXmlNode(node, typeof(T));
                list.Add(obj);
            }
            return list;
        }
        

        /// <summary>
        /// Create an object from an XmlNode.
        /// </summary>
        /// <param name="xmlDoc">XmlDocument to deserialize.</param>
        /// <param name="type">Type of object to instantiate.</param>
        /// <returns>Instantiated object</returns>
        public static object FromXmlNode(XmlNode xmlDoc, Type type)
        {
            //if you cannot find it.
            if (xmlDoc == null)
            {
                //-- you are screwed.
                return null;
            }

            //otherwise

            //standard deserialize
            using (XmlNodeReader nodeReader = new XmlNodeReader(xmlDoc))
            {
                // The reader is disposed when this returns, so the whole object graph must be read
                // before leaving the using block.
                return FromXmlNode(nodeReader, type);
            }



        }

        /// <summary>
        /// Create an object from an XmlNode.
        /// </summary>
        /// <typeparam name="T">Type of object to instantiate.</typeparam>
        /// <param name="xmlDoc">XmlDocument to deserialize</param>
        /// <returns>Instantiated object</returns>
        public static T FromXmlNode<T>(XmlNode xmlDoc)
        {
            // A null node gives default(T): null for reference types, zero or an empty struct for
            // value types, never an exception.
            if (xmlDoc == null)
            {
                //if we were passed a null value, we return a default instance of the type.
                return default(T);
            }

            T toReturn;

            using (XmlNodeReader nodeReader = new XmlNodeReader(xmlDoc))
            {
                // Goes through GetSerializer, so CaptureRunTransmission gets its dedicated
                // serializer on this path.
                toReturn = (T)FromXmlNode(nodeReader, typeof(T));
            }

            return toReturn;
        }

        /// <summary>
        /// Get the serializer for a type.
        /// </summary>
        /// <param name="type">The type to get a serializer for.</param>
        /// <returns>
        /// 	<see cref="XmlSerializer"/> for <paramref name="type" />.
        /// </returns>
        public static XmlSerializer GetSerializer(Type type)
        {
            // Use the dedicated serializer for capture run transmissions, otherwise the base serializer
            XmlSerializer serializer = type == typeof(CaptureRunTransmission)
                ? new CaptureRunTransmissionSerializer()
                : new XmlSerializer(type);
            // A new serializer is built on each call; only the XmlSerializer(Type) constructor is
            // cached by the framework, so this stays cheap for repeated types.
            return serializer;
        }

        /// <summary>
        /// Get the serializer for a type.
        /// </summary>
        /// <param name="value">The object for which to get a serializer.</param>
        /// <returns>
        /// 	<see cref="XmlSerializer"/> for <paramref name="value"/> type.
        /// </returns>
        public static XmlSerializer GetSerializer(object value)
        {
            // Uses the runtime type, so a derived object serializes with its own root element
            // rather than the declared type's.
            return GetSerializer(value.GetType());
        }

        /// <summary>
        /// Create an object from an XmlNode.
        /// </summary>
        /// <param name="nodeReader">XmlNodeReader to deserialize</param>
        /// <param name="type">Type of object to instantiate</param>
        /// <returns>Instantiated object</returns>
        public static object FromXmlNode(XmlReader nodeReader, Type type)
        {
            XmlSerializer serializer = GetSerializer(type);
            // Every typed FromXmlNode and FromXmlNodes route through here, so changing
            // GetSerializer changes all of them.
            return serializer.Deserialize(nodeReader);
        }

        /// <summary>
        /// Create an element containing the serialized object.
        /// </summary>
        /// <param name="o">The object to serialize.</param>
        /// <returns>an XmlElement containing the data from the serialized object</returns>
        public static XmlElement ToXmlElement(object o)
        {
            //if we have nothing to serialize, we are done here
            if (o == null)
            {
                // Callers must handle null both for a null input and for a document with no usable
                // children.
                return null;
            }

            //otherwise
            XmlNode doc = ToXmlDoc(o);
            //if we cannot find the document
            if (doc == null || doc.ChildNodes.Count < 1)
            {
                //screwed.
                return null;
            }

            //otherwise, return the second element.
            return (XmlElement)doc.ChildNodes[1];
        }

        /// <summary>
        /// Serializes the object into an XML document.
        /// </summary>
        public static XmlNode ToXmlDoc(object o)
        {
            StringBuilder sb = new StringBuilder();

            // The serializer writes the declaration as encoding="utf-16" because the target is a
            // StringWriter; LoadXml accepts that since it reads from a string.
            using (StringWriter writer = new StringWriter(sb))
            {
                // A null object throws here, since GetSerializer calls GetType on it.
                XmlSerializer serializer = GetSerializer(o);
                serializer.Serialize(writer, o);
            }
            XmlDocument xmlDoc = new XmlDocument();
            
            //Mitigate checkmarx vulnerability
            xmlDoc.XmlResolver = null;




            // LoadXml reparses the text, so the returned document is independent of the
            // serializer's output buffer.
            xmlDoc.LoadXml ( sb.ToString() );
            
            return xmlDoc;
        }

        /// <summary>
        /// Create an XmlDocument from an object.
        /// </summary>
        /// <param name="o">The object to marshal into the XmlDocument.</param>
        /// <returns>Me</returns>
        public static XmlDocument ToXmlDocument(object o)
        {
            // The cast always succeeds because ToXmlDoc always builds an XmlDocument.
            return (XmlDocument)ToXmlDoc(o);
        }

        /// <summary>
        /// Serializes the object and writes the XML document into a stream.
        /// </summary>
        /// <param name="outStream">The stream that the XML document will be serialized to.</param>
        /// <param name="o">The object which will be serialized to XML.</param>
        public static void ToXmlStream(Stream outStream, object o)
        {
            XmlSerializer serializer = GetSerializer(o);
            // The stream is neither rewound nor closed; the caller owns its position and lifetime.
            serializer.Serialize(outStream, o);
        }
        /// <summary>
        /// Serializes the object and returns the objects serialized as a XML String
        /// </summary>
        /// <param name="o">The object which will be serialized to XML.</param>
        /// <returns>XML serialzied representation of an object.</returns>
        public static string ToXmlString(object o)
        {
            using(StringWriter stringWriter = new StringWriter(new StringBuilder()))
            {
                using(XmlWriter xmlWriter = new XmlTextWriter(stringWriter))
                {
                    // Unlike ToXmlDoc, this bypasses GetSerializer, so CaptureRunTransmission is
                    // written with the plain serializer.
                    XmlSerializer serializer = new XmlSerializer(o.GetType());
                    serializer.Serialize(xmlWriter, o);
                    // The builder is read before the XmlTextWriter is flushed by disposal; output
                    // still buffered in the writer at this point is not included.
                    return stringWriter.GetStringBuilder().ToString();
                }
            }

        }
        /// <summary>
        /// Serializes the object and returns the objects serialized as a XML String
        /// </summary>
        /// <typeparam name="T">A static TYPE to use in the serializer constructor, which is unable to determine the type using a generic object</typeparam>
        /// <param name="o">The object which will be serialized to XML.</param>
        /// <returns>XML serialzied representation of an object.</returns>
        public static string ToXmlString<T>(object o)
        {
            using (StringWriter stringWriter = new StringWriter(new StringBuilder()))
            {
                using (XmlWriter xmlWriter = new XmlTextWriter(stringWriter))
                {
                    // Serializing with typeof(T) lets a caller holding only an object choose the
                    // root type; o must be a T or a type the serializer knows for T, or Serialize
                    // throws.
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    serializer.Serialize(xmlWriter, o);
                    // Same read-before-flush order as the non-generic overload.
                    return stringWriter.GetStringBuilder().ToString();
                }
            }

        }


        /// <summary>
        /// Create an object from a stream.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object FromStream(Stream stream, Type type)
        {
            // Bypasses GetSerializer, so the typed FromStream overloads below never use the
            // dedicated transmission serializer.
            XmlSerializer serializer = new XmlSerializer(type);
            return serializer.Deserialize(stream);
        }

        /// <summary>
        /// Create an object from an XmlString.
        /// </summary>
        /// <typeparam name="T">The type of the new object</typeparam>
        /// <param name="xmlString">The full xml string.</param>
        /// <returns>An instance of the object based on the xml passed in.</returns>
        public static T FromXmlString<T>(string xmlString)
        {
            using(StringReader stringReader = new StringReader(xmlString))
            {
                using(XmlReader xmlReader = new XmlTextReader(stringReader) { XmlResolver = null })
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    // XmlTextReader is given XmlResolver = null, so external resources are
                    // not resolved.
                    return (T)serializer.Deserialize(xmlReader);
                }
            }
        }

        
        /// <summary>
        /// Deserialize to specific xml message types.
        /// </summary>
        /// <param name="stream">Stream to read from</param>
        /// <param name="config">The deserialized <see cref="DirectConfiguration"/>.</param>
        public static void FromStream(Stream stream, out DirectConfiguration config)
        {
            config = (DirectConfiguration)FromStream(stream, typeof(DirectConfiguration));
        }


        /// <summary>
        /// Deserialize to specific xml message types.
        /// </summary>
        /// <param name="stream">Stream to read from</param>
        /// <param name="config"></param>
        public static void FromStream(Stream stream, out CaptureServerConfiguration config)
        {
            config = (CaptureServerConfiguration)FromStream(stream, typeof(CaptureServerConfiguration));
        }


        public static void FromStream(Stream stream, out GuiConfiguration config)
        {
            config = (GuiConfiguration)FromStream(stream, typeof(GuiConfiguration));
        }

        public static void FromStream(Stream stream, out CaptureRunControlConfiguration config)
        {
            config = (CaptureRunControlConfiguration) FromStream (stream, typeof(CaptureRunControlConfiguration));            
        }

        public static void FromStream(Stream stream, out ClientConfiguration config)
        {
            config = (ClientConfiguration) FromStream (stream, typeof(ClientConfiguration));            
        }


        /// <summary>
        /// Deserialize to specific xml message types.
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="item"></param>
        public static void FromXmlNode(XmlNode xmlNode, out PhysicalItem item)
        {
            item = (PhysicalItem)FromXmlNode(xmlNode, typeof(PhysicalItem));
        }

        /// <summary>
        /// Deserialize to specific xml message types.
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="analysis"></param>
        public static void FromXmlNode(XmlNode xmlNode, out CaptureItemAnalysis analysis)
        {
            analysis = (CaptureItemAnalysis)FromXmlNode(xmlNode, typeof(CaptureItemAnalysis));
        }

        /// <summary>
        /// Deserialize to specific xml message types.
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="run"></param>
        public static void FromXmlNode(XmlNode xmlNode, out CaptureRun run)
        {
            run = (CaptureRun)FromXmlNode(xmlNode, typeof(CaptureRun));
        }

        /// <summary>
        /// Deserialize to specific xml message types.
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="message"></param>
        public static void FromXmlNode( XmlNode xmlNode, out Messaging.Message message )
        {
            message = (Messaging.Message)FromXmlNode( xmlNode, typeof (Messaging.Message) );
        }

        /// <summary>
        /// Deserialize to specific xml message types.
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="config"></param>
        public static void FromXmlNode(XmlNode xmlNode, out CaptureRunControlConfiguration config)
        {
            config = (CaptureRunControlConfiguration)FromXmlNode(xmlNode, typeof(CaptureRunControlConfiguration));
        }

        /// <summary>
        /// Deserialize to specific xml message types.
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="config"></param>
        public static void FromXmlNode(XmlNode xmlNode, out CaptureServerConfiguration config)
        {
            config = (CaptureServerConfiguration)FromXmlNode(xmlNode, typeof(CaptureServerConfiguration));
        }

        /// <summary>
        /// Deserialize to specific xml message types.
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="config"></param>
        public static void FromXmlNode(XmlNode xmlNode, out GuiConfiguration config)
        {
            config = (GuiConfiguration)FromXmlNode(xmlNode, typeof(GuiConfiguration));
        }

        /// <summary>
        /// Deserialize to specific xml message types.
        /// </summary>
        ///<param name="xmlNode"></param>
        /// <param name="config"></param>
        public static void FromXmlNode(XmlNode xmlNode, out DirectConfiguration config)
        {
            config = (DirectConfiguration)FromXmlNode(xmlNode, typeof(DirectConfiguration));
        }

        /// <summary>
        /// Deserialize to specific xml message types.
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="config"></param>
        public static void FromXmlNode(XmlNode xmlNode, out GatewayConfiguration config)
        {
            config = (GatewayConfiguration)FromXmlNode(xmlNode, typeof(GatewayConfiguration));
        }
        #endregion

        #region XML Transformation Methods
        /// <summary>
        /// Take an XmlNode and transform it with a specified XslTransform.
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="xslFileName"></param>
        /// <returns>XmlDocument</returns>
        public static XmlDocument TransformToXml(XmlNode xml, string xslFileName)
        {
            XslTransform transform = new XslTransform();
            // XslTransform is loaded from the file on every call; callers that transform
            // repeatedly should load once and use the overload taking the transform.
            transform.Load(xslFileName);

            return TransformToXml(xml, transform);
        }

        /// <summary>
        /// Take an XmlNode and transform it with a specified XslTransform.
        /// </summary>
        /// <param name="xml">The XMLNode to transform.</param>
        /// <param name="xslt">The XSLT to transform <paramref name="xml"/> with.</param>
        /// <returns>An XML string containing the transformed <paramref name="xml"/> node.</returns>
        public static XmlDocument TransformToXml(XmlNode xml, XslTransform xslt)
        {
            return TransformToXml(xml, xslt, null);
        }

        /// <summary>
        /// Take an XmlNode and transform it with the specified XslTransform and arguments.
        /// </summary>
        /// <param name="xml">The XMLNode to transform.</param>
        /// <param name="xslt">The XSLT to transform <paramref name="xml"/> with.</param>
        /// <param name="args">The argument list for the XSLT. (Optional, may be null.)</param>
        /// <returns>An XML string containing the transformed <paramref name="xml"/> node.</returns>
        public static XmlDocument TransformToXml(XmlNode xml, XslTransform xslt, XsltArgumentList args)
        {
            using (StringWriter sw = new StringWriter())
            {
                // Indented formatting adds whitespace text nodes that the document built below
                // keeps.
                XmlTextWriter writer = new XmlTextWriter(sw);
                writer.Formatting = Formatting.Indented;
                using(writer)
                {
                    // The output is buffered fully as text and then reparsed, so the transform
                    // result must be a well-formed single-root document or Load throws.
                    xslt.Transform(xml.CreateNavigator(), args, writer, null);
                    using (StringReader sr = new StringReader(sw.GetStringBuilder().ToString()))
                    {

                        using (XmlTextReader textRdr = new XmlTextReader(sr))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(textRdr);
                            return doc;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Take an XmlNode and transform it with the specified XslTransform.
        /// </summary>
        /// <param name="xml">The XMLNode to transform.</param>
        /// <param name="xslt">The XSLT to transform <paramref name="xml"/> with.</param>
        /// <returns>An XML string containing the transformed <paramref name="xml"/> node.</returns>
        public static string TransformToString(XmlNode xml, XslTransform xslt)
        {
            using (StringWriter sw = new StringWriter())
            {
                // The cast selects the overload that writes to a TextWriter; the output may be a
                // fragment, since it is never parsed.
                xslt.Transform(xml.CreateNavigator(), (XsltArgumentList)null, sw, null);
                string result = sw.GetStringBuilder().ToString();
                return result;
            }
        }
        #endregion

    }
}
