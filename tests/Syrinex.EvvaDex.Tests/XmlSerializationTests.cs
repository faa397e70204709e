/*
 * Tests the XML serialization helpers. XmlSerializerFactory hands out one cached serializer for
 * each type, NameId round-trips, an XmlExtendable subclass keeps attributes and elements it does
 * not know, and SerializableStringDictionary round-trips inside an object. RoundTrip goes through
 * the factory's serializer, so these tests also exercise the cached instance.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Xunit;

namespace Syrinex.EvvaDex.Tests
{
    public class XmlSerializationTests
    {
        /// <summary>
        /// Through XmlExtendable, attributes and elements that match none of these properties are
        /// collected into ExtendedAttributes and ExtendedElements.
        /// </summary>
        public class Settings : XmlExtendable
        {
            public string Name { get; set; }
            public SerializableStringDictionary Values { get; set; }
            public int Version { get; set; }
        }

        private static T RoundTrip<T>(T value)
        {
            XmlSerializer serializer = XmlSerializerFactory.GetSerializer(typeof(T));
            var writer = new StringWriter();
            serializer.Serialize(writer, value);
            return (T)serializer.Deserialize(new StringReader(writer.ToString()));
        }

        [Fact]
        public void FactoryCachesOneSerializerPerType()
        {
            Assert.Same(XmlSerializerFactory.GetSerializer(typeof(Settings)), XmlSerializerFactory.GetSerializer(typeof(Settings)));
            // Asking twice for the same type gives the same instance, while a different type gets
            // a different serializer.
            Assert.NotSame(XmlSerializerFactory.GetSerializer(typeof(Settings)), XmlSerializerFactory.GetSerializer(typeof(NameId)));
        }

        [Fact]
        public void NameIdRoundTripsItsNameAndId()
        {
            var id = System.Guid.NewGuid();
            var copy = RoundTrip(new NameId("Bob", id));
            Assert.Equal("Bob", copy.Name);
            Assert.Equal(id, copy.Id);
        }

        [Fact]
        public void ExtendableKeepsUnknownAttributesAndElements()
        {
            var xml = "<Settings extra=\"1\"><Name>a</Name><Future>kept</Future><Version>2</Version></Settings>";
            var settings = (Settings)XmlSerializerFactory.GetSerializer(typeof(Settings)).Deserialize(new StringReader(xml));
            Assert.Equal("a", settings.Name);
            Assert.Equal(2, settings.Version);
            Assert.Equal("extra", Assert.Single(settings.ExtendedAttributes).Name);
            // The unknown Future element sits between Name and Version, and Version is still read
            // after it.
            Assert.Equal("kept", Assert.Single(settings.ExtendedElements).InnerText);
        }

        [Fact]
        public void StringDictionaryRoundTripsInsideAnObject()
        {
            var settings = new Settings { Name = "a", Version = 3, Values = new SerializableStringDictionary() };
            settings.Values.Add("Key1", "one");
            settings.Values.Add("key2", "");
            var copy = RoundTrip(settings);
            // The value stored under "Key1" is found with "key1", so after the round trip keys are
            // matched without regard to case.
            Assert.Equal("one", copy.Values["key1"]);
            // An empty value comes back as an empty string, not null.
            Assert.Equal("", copy.Values["key2"]);
            Assert.Equal(2, copy.Values.Count);
            Assert.Equal(3, copy.Version);

            settings.Values = new SerializableStringDictionary();
            copy = RoundTrip(settings);
            // An empty dictionary comes back as an empty dictionary, and Version, which follows
            // it, is still read.
            Assert.Equal(0, copy.Values.Count);
            Assert.Equal(3, copy.Version);
        }
    }
}
