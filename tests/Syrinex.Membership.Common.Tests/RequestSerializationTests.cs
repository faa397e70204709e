/*
 * Round-trips request types through XmlSerializer. The first test collects the public request
 * types from BaseRequest's assembly and expects 72. It fills each writable string or int property
 * with a value derived from the property name. It then checks that the XML has an element in the
 * type's XmlType namespace and that the copy reads back equal values. The second test checks that
 * a Uri-typed profile value survives a SetPropertyValuesRequest with its type intact.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using Syrinex.Membership.Common.Request;
using Syrinex.Membership.Common.Request.Profile;
using Xunit;

namespace Syrinex.Membership.Common.Tests
{
    public class RequestSerializationTests
    {
        [Fact]
        public void EveryRequestRoundTripsThroughXmlUnderItsNamespace()
        {
            // The trailing dot limits the match to sub-namespaces of ...Request, not that
            // namespace itself, and a null namespace counts as empty.
            Type[] requests = typeof(BaseRequest).Assembly.GetTypes()
                .Where(t => t.IsPublic && (t.Namespace ?? "").StartsWith("Syrinex.Membership.Common.Request.") && t.Name.EndsWith("Request")).ToArray();
            // The fixed count guards the filter: adding, removing or renaming a request type
            // changes it and fails the test.
            Assert.Equal(72, requests.Length);

            foreach (Type type in requests)
            {
                // Activator.CreateInstance requires each type to have a public parameterless
                // constructor.
                object request = Activator.CreateInstance(type);
                PropertyInfo[] simple = type.GetProperties().Where(p => p.CanWrite && (p.PropertyType == typeof(string) || p.PropertyType == typeof(int))).ToArray();
                foreach (PropertyInfo property in simple)
                    property.SetValue(request, property.PropertyType == typeof(int) ? (object)property.Name.Length : property.Name);
                var serializer = new XmlSerializer(type);
                var xml = new StringWriter();
                serializer.Serialize(xml, request);

                // A type without XmlTypeAttribute makes GetCustomAttribute return null, and
                // reading Namespace then throws, so every request must carry the attribute.
                string ns = type.GetCustomAttribute<XmlTypeAttribute>().Namespace;
                // The type name is the assertion message, so a failure names the request.
                Assert.True(XDocument.Parse(xml.ToString()).Root.Elements().Any(e => e.Name.NamespaceName == ns), type.Name);
                object copy = serializer.Deserialize(new StringReader(xml.ToString()));
                foreach (PropertyInfo property in simple)
                    Assert.Equal(property.GetValue(request), property.GetValue(copy));
            }
        }

        [Fact]
        public void AProfilePropertyKeepsItsTypeAcrossASetPropertyValuesRequest()
        {
            var property = new SettingsProperty("Home") { PropertyType = typeof(Uri), DefaultValue = "", SerializeAs = SettingsSerializeAs.String };
            var value = new SettingsPropertyValue(property) { PropertyValue = new Uri("http://127.0.0.1/") };
            var request = new SetPropertyValuesRequest(null, new SettingsPropertyValueDataCollection(new[] { new SettingsPropertyValueData(value) }));
            var serializer = new XmlSerializer(typeof(SetPropertyValuesRequest));
            var xml = new StringWriter();
            serializer.Serialize(xml, request);

            var copy = (SetPropertyValuesRequest)serializer.Deserialize(new StringReader(xml.ToString()));
            // CreateSettingsPropertyValue rebuilds a SettingsPropertyValue from the deserialized
            // data. The assertions require the Uri type and the Uri value itself back, not just
            // its text.
            SettingsPropertyValue back = SettingsPropertyValueData.CreateSettingsPropertyValue(null, copy.ValueCollection.PropertyValues[0]);
            Assert.Equal(typeof(Uri), back.Property.PropertyType);
            Assert.Equal(new Uri("http://127.0.0.1/"), back.PropertyValue);
        }
    }
}
