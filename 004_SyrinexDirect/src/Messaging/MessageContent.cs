/*
 * Base for typed message payloads. GetContent casts a payload to the requested subtype and throws
 * ArgumentException when the payload is another type or null, because null fails the is test.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    public class MessageContent
    {
        internal static T GetContent<T>(MessageContent content) where T : MessageContent
        {
            if (content is T)
            {
                return (T)content;
            }
            else
            {
                throw new ArgumentException("Invalid type: must be an instance of specified generic type", "content");
            }
        }
    }
}
