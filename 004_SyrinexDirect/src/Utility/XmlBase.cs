/*
 * Gives derived types XML persistence through serializers from XmlSerializerFactory, chosen by the
 * runtime type when writing and by the passed type when reading. Output is indented UTF-8 sent to
 * a stream, a file or a string. Input comes from a stream, a file or a string, and the file and
 * string forms both end in ReadXml(Stream, Type).
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

using Syrinex.EvvaDex;

namespace Syrinex.Direct.Utility
{
    [Serializable]
    public abstract class XmlBase
    {
        /// <summary>
        /// Writes indented UTF-8. Exceptions are passed on to the caller; a failed write can leave
        /// the stream partial or empty.
        /// </summary>
        public virtual void WriteXml(Stream stream)
        {
            try
            {
                // Disposing the XmlTextWriter also closes the stream it was given, so the caller's
                // stream is closed when this returns.
                using (XmlTextWriter xmlWriter = new XmlTextWriter(stream, Encoding.UTF8))
                {
                    xmlWriter.Formatting = Formatting.Indented;
                    XmlSerializerFactory.GetSerializer(GetType()).Serialize(xmlWriter, this);
                }                
            }
            catch (System.Exception ex)
            {
                string message = ex.Message;
                throw;
            }
        }

        public virtual void WriteXml(string filename)
        {
            // FileMode.Create truncates any existing file before writing, so its old content is
            // lost even if serialization then fails.
            using (Stream stream = System.IO.File.Open(filename, FileMode.Create, FileAccess.Write))
            {
                WriteXml(stream);
            }
        }

        public virtual string ToXml()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                this.WriteXml(stream);
                // ToArray still works after the writer has closed the MemoryStream, which is why
                // the bytes are copied out here rather than read back from the stream.
                byte[] bytes = stream.ToArray();
                // Bytes are decoded as UTF-8, matching how they were written; the byte-order mark
                // is skipped.
                string returnString = new StreamReader(new MemoryStream(bytes), Encoding.UTF8).ReadToEnd();
                return returnString;
            }
        }

        public static XmlBase ReadXml(Stream stream, Type dataType)
        {
            using (XmlTextReader xmlReader = new XmlTextReader(stream))
            {
                // With no resolver, external DTDs and entities referenced by the input are not
                // fetched.
                xmlReader.XmlResolver = null;
                // The result is cast to XmlBase, so dataType must derive from it or
                // InvalidCastException is thrown; disposing the reader closes the stream.
                XmlBase xmlBase = (XmlBase)XmlSerializerFactory.GetSerializer(dataType).Deserialize(xmlReader);
                return xmlBase;
            }
        }

        public static XmlBase ReadXml(string fileName, Type dataType)
        {
            using (FileStream stream = System.IO.File.Open(fileName, FileMode.Open, FileAccess.Read))
            {
                XmlBase xmlBase = ReadXml(stream, dataType);
                return xmlBase;
            }
        }

        public static XmlBase FromXml(string xmlSource, Type dataType)
        {
            // The string is encoded as UTF-8 before reading, so text produced by ToXml, which
            // declares UTF-8, reads back as it was written.
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlSource)))
            {
                return ReadXml(stream, dataType);
            }
        }
    }
}
