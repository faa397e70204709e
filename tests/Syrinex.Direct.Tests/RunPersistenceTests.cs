/*
 * Round-trips capture runs through CaptureRunSerializer with data protection on and off,
 * round-trips a run transmission through its dedicated serializer and reader, and checks
 * XmlFactory's XSLT helper on a small document.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using Syrinex.Direct;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex;
using Xunit;

namespace Syrinex.Direct.Tests
{
    public class RunPersistenceTests
    {
        [Fact]
        public void EncryptedRunFileIsUnreadableAsXmlAndReadsBack()
        {
            // A credit and a debit of 42.5 each, so the run read back must still balance.
            CaptureRun run = CaptureModelTests.NewRun((AmountType.Credit, 42.5), (AmountType.Debit, 42.5));
            string path = Path.Combine(Path.GetTempPath(), run.Id + ".xml");
            // The same instance, with its entropy, does both reads. The protected file can only be
            // read back with matching entropy.
            var serializer = new CaptureRunSerializer { EnableDataProtection = true, DataProtectionEntropy = "branch-42", InlineImages = true };
            try
            {
                serializer.Serialize(path, run);
                // Once protected, the file no longer contains the root element name as text.
                Assert.DoesNotContain("CaptureRun", File.ReadAllText(path));

                CaptureRun copy = serializer.Deserialize(path);
                Assert.Equal(run.Id, copy.Id);
                Assert.Equal(2, copy.Items.Count);
                Assert.True(copy.IsBalanced());

                // A plain (unencrypted) run file is read as it is.
                new CaptureRunSerializer { InlineImages = true, DataProtectionEntropy = "x" }.Serialize(path, run);
                Assert.Contains("CaptureRun", File.ReadAllText(path));
                Assert.Equal(run.Id, serializer.Deserialize(path).Id);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TransmissionRoundTripsThroughItsOwnSerializer()
        {
            var transmission = new CaptureRunTransmission { RunId = Guid.NewGuid(), RunItemCount = 1 };
            transmission.Items = new Syrinex.Direct.Collections.CaptureItemCollection();
            transmission.Items.Add(new PhysicalItem(AmountType.Debit) { Amount = new Currency(12.34), RawMicr = "T123456789T 1234U" });

            var text = new StringWriter();
            // The XML is written with XmlFactory's general serializer and read with
            // CaptureRunTransmissionSerializer. The reader raises PhysicalItemDeserialized for
            // each physical item, so the counter must end at 1.
            XmlFactory.GetSerializer(typeof(CaptureRunTransmission)).Serialize(text, transmission);
            string xml = text.ToString();
            var reader = new CaptureRunTransmissionReader();
            int items = 0;
            reader.PhysicalItemDeserialized += item => items++;
            var copy = (CaptureRunTransmission)new CaptureRunTransmissionSerializer(reader).Deserialize(new StringReader(xml));

            Assert.Equal(transmission.RunId, copy.RunId);
            var physical = Assert.IsType<PhysicalItem>(Assert.Single(copy.Items));
            Assert.Equal("T123456789T 1234U", physical.RawMicr);
            Assert.Equal(AmountType.Debit, physical.AmountType);
            Assert.Equal(1, items);
        }

        [Fact]
        public void TransformToXmlAppliesTheStylesheet()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<run><item amount='5'/><item amount='7'/></run>");
            // The stylesheet sums the amount attributes: 5 + 7 gives 12.
            var xslt = new XslTransform();
            xslt.Load(XmlReader.Create(new StringReader(
                "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>" +
                "<xsl:template match='/run'><total><xsl:value-of select='sum(item/@amount)'/></total></xsl:template></xsl:stylesheet>")));
            Assert.Equal("12", XmlFactory.TransformToXml(doc, xslt).DocumentElement.InnerText);
        }
    }
}
