/*
 * Tests conversion between XML and fixed-length text. An XSD gives each field its width through
 * maxLength for strings or totalDigits for decimals. Strings are padded on the right with spaces
 * and numbers on the left with zeros, and reading turns a text line back into an XML record. A
 * chooser delegate decides which branch of an xs:choice the reader takes.
 */
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Xunit;

namespace Syrinex.EvvaDex.Tests
{
    public class FixedLengthXmlTests
    {
        /// <summary>
        /// Name is 5 characters wide and Amount is 6 digits wide, so a record is 11 characters.
        /// </summary>
        private const string Xsd =
            "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:fixed' xmlns='urn:fixed' elementFormDefault='qualified'>" +
            "<xs:element name='Record'><xs:complexType><xs:sequence>" +
            "<xs:element name='Name'><xs:simpleType><xs:restriction base='xs:string'><xs:maxLength value='5'/></xs:restriction></xs:simpleType></xs:element>" +
            "<xs:element name='Amount'><xs:simpleType><xs:restriction base='xs:decimal'><xs:totalDigits value='6'/></xs:restriction></xs:simpleType></xs:element>" +
            "</xs:sequence></xs:complexType></xs:element></xs:schema>";

        private static XmlSchema Schema()
        {
            return XmlSchema.Read(new StringReader(Xsd), null);
        }

        [Fact]
        public void XmlToFixedLengthPadsEachFieldToItsSchemaLength()
        {
            var xml = "<Record xmlns='urn:fixed'><Name>Bob</Name><Amount>123</Amount></Record>";
#pragma warning disable 618
            var reader = new XmlValidatingReader(new XmlTextReader(new StringReader(xml)));
#pragma warning restore 618
            reader.Schemas.Add(Schema());
            // "Bob" is padded to 5 characters as "Bob  " and 123 to 6 digits as "000123".
            Assert.Equal("Bob  000123", XmlFixedLengthReader.XmlToFixedLength(reader));
        }

        [Fact]
        public void FixedLengthReaderReadsTheRecordBackAsXml()
        {
            var reader = new XmlFixedLengthReader(new StringReader("Bob  000123"), Schema());
            Assert.False(reader.EOF);
            var doc = new XmlDocument();
            doc.LoadXml(reader.ReadOuterXml());
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("f", "urn:fixed");
            // The string field keeps its trailing padding spaces when read back.
            Assert.Equal("Bob  ", doc.SelectSingleNode("/f:Record/f:Name", ns).InnerText);
            // The decimal field loses its leading zeros, so "000123" is read as "123".
            Assert.Equal("123", doc.SelectSingleNode("/f:Record/f:Amount", ns).InnerText);
            // EOF turns true only after the one record has been read.
            Assert.True(reader.EOF);

            // A last field whose type has no length or digit facet takes the rest of the text.
            string xsd =
                "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:n' xmlns='urn:n' elementFormDefault='qualified'>" +
                "<xs:element name='R'><xs:complexType><xs:sequence>" +
                "<xs:element name='K'><xs:simpleType><xs:restriction base='xs:string'><xs:maxLength value='1'/></xs:restriction></xs:simpleType></xs:element>" +
                "<xs:element name='Rest'><xs:simpleType><xs:restriction base='xs:string'/></xs:simpleType></xs:element>" +
                "</xs:sequence></xs:complexType></xs:element></xs:schema>";
            reader = new XmlFixedLengthReader(new StringReader("xyz"), XmlSchema.Read(new StringReader(xsd), null));
            // The output declares the namespace on the root element only.
            Assert.Equal("<R xmlns=\"urn:n\"><K>x</K><Rest>yz</Rest></R>", reader.ReadOuterXml());
        }

        [Fact]
        public void ChooserPicksTheChoiceBranchToRead()
        {
            string xsd =
                "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:c' xmlns='urn:c' elementFormDefault='qualified'>" +
                "<xs:simpleType name='One'><xs:restriction base='xs:string'><xs:maxLength value='1'/></xs:restriction></xs:simpleType>" +
                "<xs:simpleType name='Two'><xs:restriction base='xs:string'><xs:maxLength value='2'/></xs:restriction></xs:simpleType>" +
                "<xs:element name='R'><xs:complexType><xs:sequence><xs:element name='K' type='One'/>" +
                "<xs:choice><xs:element name='A' type='One'/><xs:element name='B' type='Two'/></xs:choice>" +
                "</xs:sequence></xs:complexType></xs:element></xs:schema>";
            // The chooser receives the names of the choice's elements and returns the index of the
            // one to read; picking B means its 2-character width takes "yz" after K takes "x".
            var reader = new XmlFixedLengthReader(new StringReader("xyz"), XmlSchema.Read(new StringReader(xsd), null), choices => System.Array.IndexOf(choices, "B"));
            Assert.Equal("<R xmlns=\"urn:c\"><K>x</K><B>yz</B></R>", reader.ReadOuterXml());
        }
    }
}
