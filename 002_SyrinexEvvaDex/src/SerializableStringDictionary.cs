namespace Syrinex.EvvaDex
{
    using System.Collections;
    using System.Collections.Specialized;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;

    /// <summary>
    /// A "safe", serializable dictionary of string values.
    /// </summary>
    /// <remarks>
    /// The .NET StringDictionary is not serializable using the XmlSerializer,
    /// this carries out the serializtion work to support that.
    /// </remarks>
    public class SerializableStringDictionary : StringDictionary, IXmlSerializable
    {
        /// <summary>
        /// Every element is written in this namespace, and ReadXml expects its item, key and value
        /// elements in it.
        /// </summary>
        private const string _namespace = "http://vendor.example/schemas/platform";

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializableStringDictionary"/> class.
        /// </summary>
        public SerializableStringDictionary()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializableStringDictionary"/> class.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        public SerializableStringDictionary(StringDictionary dictionary)
        {
            if (dictionary != null)
            {
                foreach (string k in dictionary.Keys)
                {
                    // StringDictionary stores keys in lower case, so keys differing only by case
                    // collapse into one entry.
                    this[k] = dictionary[k];
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializableStringDictionary"/> class.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        public SerializableStringDictionary(IDictionary dictionary)
        {
            if (dictionary != null)
            {
                foreach (object k in dictionary.Keys)
                {
                    // A null value in the source dictionary throws NullReferenceException here.
                    this[k.ToString()] = dictionary[k].ToString();
                }
            }
        }

        #region IXmlSerializable Members

        void IXmlSerializable.WriteXml(XmlWriter w)
        {
            // This wraps items in its own dictionary element inside whatever element the
            // serializer writes for the object.
            w.WriteStartElement("dictionary", SerializableStringDictionary._namespace);

            foreach (string key in this.Keys)
            {
                string val = (string)this[key];

                w.WriteStartElement("item", SerializableStringDictionary._namespace);
                w.WriteElementString("key", SerializableStringDictionary._namespace, key);

                // Well, 2000 supports, 2005 does not, so just make it a string
                // See ms320040 - SQL 2005 Bug: Insert fails when using XML sent from SqlXml client provider when there are null bytes in the XML text
                w.WriteElementString("value", SerializableStringDictionary._namespace, val);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        void IXmlSerializable.ReadXml(XmlReader r)
        {
            // The first Read steps past the serializer's outer element so the reader sits on the
            // inner dictionary element.
            r.Read();
            r.MoveToContent();
            // An empty dictionary element means no items; it and the outer element are read past.
            if (r.IsEmptyElement)
            {
                r.Read();
                r.ReadEndElement();
                return;
            }
            // This start element is matched by name only, without the namespace, unlike the item
            // elements.
            r.ReadStartElement("dictionary");

            // Items are read until the closing dictionary tag; MoveToContent after each item skips
            // whitespace so NodeType is correct.
            while (r.NodeType != XmlNodeType.EndElement)
            {
                r.ReadStartElement("item", SerializableStringDictionary._namespace);
                string key = r.ReadElementString("key", SerializableStringDictionary._namespace);
                string val = r.ReadElementString("value", SerializableStringDictionary._namespace);
                r.ReadEndElement();
                r.MoveToContent();

                // Add throws on a key already present, so a duplicate key in the XML fails the
                // read.
                this.Add(key, val);
            }
            r.ReadEndElement();
            // Closes the serializer's outer element too, so the members after it are read.
            r.ReadEndElement();
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        #endregion
    }
}
