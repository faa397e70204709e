/*
 * Wraps a payload for XML serialization; the XmlElement attribute lets the serializer write and
 * read Content when it holds a RescanRequestContent.
 */
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    public class MessageContentSerializer
    {
        private MessageContent _content;

        [XmlElement(typeof(RescanRequestContent))]
        public MessageContent Content
        {
            get { return this._content; }
            set { this._content = value; }
        }
    }
}
