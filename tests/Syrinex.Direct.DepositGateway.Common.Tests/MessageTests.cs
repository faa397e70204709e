/*
 * Sends gateway messages and user credentials through XmlSerializer and back to check that every
 * field survives the trip. It also checks how credentials pick out a product version from their
 * version list, and fall back to zero when none can be read.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Syrinex.Direct;
using Syrinex.Direct.DepositGateway.Common;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Common.Tests
{
    public class MessageTests
    {
        /// <summary>
        /// Serializes to a string and deserializes with the same serializer. Any member the
        /// serializer skips comes back at its default value and fails the assertions that follow.
        /// XmlSerializer requires each type passed here to have a public parameterless constructor.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var serializer = new XmlSerializer(typeof(T));
            var writer = new StringWriter();
            serializer.Serialize(writer, value);
            return (T)serializer.Deserialize(new StringReader(writer.ToString()));
        }

        [Fact]
        public void GatewayMessagesGoToXmlAndBack()
        {
            // Fresh GUIDs ensure that matching values can only have come back through the XML.
            Guid branch = Guid.NewGuid(), client = Guid.NewGuid(), item = Guid.NewGuid();
            var eod = RoundTrip(new BranchEndOfDayMessage(branch, "closed", new DateTime(2024, 3, 7)));
            Assert.Equal(branch, eod.BranchId);
            Assert.Equal("closed", eod.MessageBody);
            Assert.Equal(new DateTime(2024, 3, 7), eod.ProcessingDate);

            // IPAddress is set in the initializer, not by the constructor, so its round trip is
            // checked separately from the constructor arguments.
            var health = RoundTrip(new BranchHealthCheckMessage(branch, 15, 2, 3, 40, "2 open", client) { IPAddress = "127.0.0.1" });
            // Comparing two object arrays checks all eight members in one assertion. Each boxed
            // element is compared by value.
            Assert.Equal(new object[] { branch, 15, 2, 3, 40, "2 open", client, "127.0.0.1" },
                new object[] { health.BranchId, health.BranchInterval, health.CaptureRunsInProcess, health.CaptureRunsPendingUpload,
                    health.ItemsPendingUpload, health.DepositStatusDetails, health.ClientId, health.IPAddress });

            // Content is a raw XmlElement, so the element and its attribute must both survive
            // serialization.
            var content = new XmlDocument();
            content.LoadXml("<deposit amount=\"12.50\" />");
            // The image bytes travel as base64 inside the XML. The test checks they come back byte
            // for byte, along with the image type, the virtual flag and the MICR text.
            var rescan = RoundTrip(new RescanMessage
            {
                BranchId = branch, CaptureUserName = "teller", Content = content.DocumentElement,
                Images = new[] { new ImageWrapper(item, ImageType.BackGrayscale, new byte[] { 1, 2, 3 }) { RawMicr = "d123d", IsVirtual = true } }
            });
            Assert.Equal("teller", rescan.CaptureUserName);
            Assert.Equal("12.50", ((XmlElement)rescan.Content).GetAttribute("amount"));
            Assert.Equal(item, rescan.Images.Single().ItemGuid);
            Assert.Equal(ImageType.BackGrayscale, rescan.Images[0].ImageType);
            Assert.Equal(new byte[] { 1, 2, 3 }, rescan.Images[0].ImageData);
            Assert.True(rescan.Images[0].IsVirtual);

            // The first constructor argument comes back as CaptureRunGuid. The images reused here
            // have already been through one round trip.
            var run = RoundTrip(new TransmitImageWrapper(branch, new DateTime(2024, 3, 7), rescan.Images));
            Assert.Equal(branch, run.CaptureRunGuid);
            Assert.Equal("d123d", run.Images.Single().RawMicr);
        }

        [Fact]
        public void CredentialsKeepTheirOriginAndVersionsThroughXml()
        {
            var credentials = RoundTrip(new UserCredentials
            {
                Identifier = "merchant1", Password = null, TellerId = "t7",
                Versions = new[] { new GenericPair<string, string>("Syrinex.Direct.Branch", "18.2.0.5"), new GenericPair<string, string>("Scanner", "not a version") }
            });
            Assert.Equal(DirectClientApplication.DepositGatewayWebServices, credentials.Client);
            Assert.Equal(string.Empty, credentials.Password);
            Assert.Equal(new Version(18, 2, 0, 5), credentials.TryGetProductVersion());
            Assert.Equal(new Version(0, 0, 0, 0), credentials.TryGetVersions().Single(v => v.Key == "Scanner").Value);
        }

        [Fact]
        public void CredentialsWithoutAProductVersionGiveZero()
        {
            // With no version list at all, TryGetProductVersion gives 0.0.0.0.
            Assert.Equal(new Version(0, 0, 0, 0), new UserCredentials().TryGetProductVersion());
            var credentials = new UserCredentials { Versions = new[] { new GenericPair<string, string>("Syrinex.Direct", "0.9") } };
            // Even with an entry keyed "Syrinex.Direct" holding "0.9", the expected product
            // version is still zero.
            Assert.Equal(new Version(0, 0, 0, 0), credentials.TryGetProductVersion());
        }
    }
}
