/*
 * Base class that lets XmlSerializer keep attributes and elements it cannot map to members of a
 * derived class, so they are written back on serialization.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

[assembly: CLSCompliant(true)]

namespace Syrinex.EvvaDex
{
    /// <summary>
    /// Summary description for XmlExtendable.
    /// </summary>
    public abstract class XmlExtendable
    {
        [XmlAnyAttribute]
        public XmlAttribute[] ExtendedAttributes
        {
            get { return this._extendedAttributes; }
            set { this._extendedAttributes = value; }
        }

        [XmlAnyElement]
        public XmlElement[] ExtendedElements
        {
            get { return this._extendedElements; }
            set { this._extendedElements = value; }
        }

        /// <summary>
        /// Both start as empty arrays rather than null until the serializer assigns them.
        /// </summary>
        private XmlAttribute[] _extendedAttributes = new XmlAttribute[0];

        private XmlElement[] _extendedElements = new XmlElement[0];
    }
}
