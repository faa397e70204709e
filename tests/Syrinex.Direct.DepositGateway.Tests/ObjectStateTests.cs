/*
 * Checks two behaviours of DepositGatewayObjectBase through small subclasses. The first is how an
 * edit changes an object's state, which depends on the state the object started in. The second is
 * that XML serialization keeps attributes and elements the type never declares, so they survive
 * being read and written back.
 */
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using Syrinex.Direct.DepositGateway;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Tests
{
    public class ObjectStateTests
    {
        /// <summary>
        /// Edit is the test's only route to Updated(). The state constructor lets a test start from
        /// a chosen state instead of the default.
        /// </summary>
        private class Item : DepositGatewayObjectBase
        {
            public Item() { }
            public Item(ObjectState state) : base(state) { }
            public void Edit() { Updated(); }
        }

        [Fact]
        public void EditMarksOnlyUnchangedObjectsModified()
        {
            // A parameterless object starts New, and an edit must leave it New rather than turning
            // it Modified.
            var fresh = new Item();
            fresh.Edit();
            Assert.Equal(ObjectState.New, fresh.ObjectState);

            // Only an object starting from None becomes Modified on an edit.
            var loaded = new Item(ObjectState.None);
            loaded.Edit();
            Assert.Equal(ObjectState.Modified, loaded.ObjectState);

            // Once removed, a later edit must not pull the object back to Modified.
            loaded.SetRemoved();
            loaded.Edit();
            Assert.Equal(ObjectState.Removed, loaded.ObjectState);
        }

        /// <summary>
        /// Extended declares nothing, so the Extra attribute and Note element can only come back
        /// out if the base class holds them.
        /// </summary>
        public class Extended : DepositGatewayObjectBase { }

        [Fact]
        public void UnknownXmlAttributesAndElementsAreKeptThroughARoundTrip()
        {
            var serializer = new XmlSerializer(typeof(Extended));
            var read = (Extended)serializer.Deserialize(new StringReader("<Extended Extra=\"1\"><Note>kept</Note></Extended>"));
            var written = new StringWriter();
            serializer.Serialize(written, read);
            XElement xml = XElement.Parse(written.ToString());
            Assert.Equal("1", (string)xml.Attribute("Extra"));
            Assert.Equal("kept", (string)xml.Element("Note"));
        }
    }
}
