using System;
using System.Xml;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// The base class that helps solving the depositgateway config object(xml) backward compatibility
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.vendor.example/direct/depositgateway/config")]
    public abstract class XmlExtendable
    {
        /// <summary>
        /// Marked NonSerialized so binary serialization skips the captured XML nodes; XmlSerializer
        /// still fills them through the public properties below.
        /// </summary>
        [NonSerialized]
        private XmlAttribute[] _extendedAttributes = new XmlAttribute[0];

        [NonSerialized]
        private XmlElement[] _extendedElements = new XmlElement[0];

        /// <summary>
        /// Gets the extended element.
        /// </summary>
        /// <remarks>
        /// The extended element solution is for backward compatibility: accommodate xml element(s) that 
        /// no longer maps to any property in this xml class; namely, when developer decides to delete 
        /// the xml elements
        /// </remarks>
        [XmlAnyElement]
        public XmlElement[] ExtendedElements
        {
            // Never null before a load, because the field starts as an empty array. Without
            // XmlAnyElement, an element with no matching property would be dropped on load.
            get { return _extendedElements; }
            set { _extendedElements = value; }
        }

        /// <summary>
        /// Gets the extended attributes.
        /// </summary>
        /// <remarks>
        /// The extended attribute solution is for backward compatibility: accommodate xml attribute(s) that 
        /// no longer maps to any property in this xml class; namely, when developer decides to delete 
        /// the xml attributes
        /// </remarks>
        [XmlAnyAttribute]
        public XmlAttribute[] ExtendedAttributes
        {
            // Holds attributes with no matching property, so writing the object back out keeps
            // them instead of losing them.
            get { return _extendedAttributes; }
            set { _extendedAttributes = value; }
        }
    }
}
