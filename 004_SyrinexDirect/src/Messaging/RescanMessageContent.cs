/*
 * A Message subclass with no extra members, serialized in the messaging schema namespace.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/messaging")]
    public class RescanMessageContent : Message
    {
        public RescanMessageContent()
        {

        }
    }
}
