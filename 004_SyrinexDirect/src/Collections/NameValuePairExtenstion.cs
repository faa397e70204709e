/*
 * Generic XML round-trip helpers: any value serializes to a string, and a StringReader
 * deserializes back, with a new T returned when the result is null.
 */
using System.Xml.Serialization;
using System.IO;

namespace Syrinex.Direct.Collections
{
    public static class NameValuePairExtenstion
    {

        public static string Serialize<T>(this T nameValueCollection)
        {
            var sw = new StringWriter();
            // typeof(T) is the compile-time type argument, not the runtime type of the value.
            XmlSerializer xmlserializer = new XmlSerializer(typeof(T));
            xmlserializer.Serialize(sw, nameValueCollection);
            // StringWriter makes the XML declaration state utf-16.
            return sw.ToString();
        }

        public static T Deserialize<T>(this StringReader reader) where T: new()
        {
            
            object possibleT = new XmlSerializer(typeof(T)).Deserialize(reader);
            return (possibleT != null) ? (T)possibleT : new T();
        }

    }

}
