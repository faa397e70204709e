/*
 * Checks that the update-protocol message classes come back unchanged from an XmlSerializer round
 * trip. Each test builds a message and passes it through RoundTrip, which serializes it to a
 * string and reads it back. The test then compares the copy's fields with the values it was built
 * from. Some assertions also look at the raw XML, for the namespace and for enums written by name.
 * The tests share no state, and each RoundTrip call creates its own serializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Torvodex.Updates.Common;
using Xunit;

namespace Torvodex.Updates.Common.Tests
{
    public class MessageXmlTests
    {
        /// <summary>
        /// The serializer is built for T, which is the argument's declared type. The XML text is
        /// returned through xml so callers can check its contents as well as the deserialized copy.
        /// </summary>
        static T RoundTrip<T>(T message, out string xml)
        {
            var serializer = new XmlSerializer(typeof(T));
            var writer = new StringWriter();
            serializer.Serialize(writer, message);
            xml = writer.ToString();
            return (T)serializer.Deserialize(new StringReader(xml));
        }

        [Fact]
        public void RegistrationMessagesRoundTrip()
        {
            var request = RoundTrip(new RegisterInformationRequest(7, "BR-01", "Teller 1", "Main St", "Main Street", true), out string xml);
            // Field values alone would round-trip under any namespace, so the namespace has to be
            // checked in the text.
            Assert.Contains("http://schemas.vendor.example/update", xml);
            // Putting the expected and actual values in two object arrays checks all six
            // constructor arguments in one assertion. This also catches two arguments landing in
            // each other's properties, such as Location and LocationDisplay.
            Assert.Equal(new object[] { 7, "BR-01", "Teller 1", "Main St", "Main Street", true },
                new object[] { request.ClientId, request.MachineName, request.Description, request.Location, request.LocationDisplay, request.IsProxyHost });

            Assert.Equal(42, RoundTrip(new RegisterInformationResponse { Id = 42 }, out xml).Id);

            var codes = new List<Guid> { Guid.NewGuid(), Guid.NewGuid() };
            var upgrade = RoundTrip(new RegisterClientUpgradeCodesRequest(7, codes), out xml);
            Assert.Equal(7, upgrade.ClientId);
            // Assert.Equal compares the lists element by element, so the Guid order must also
            // survive serialization.
            Assert.Equal(codes, upgrade.ClientUpgradeCodesTobeSendWebService);
        }

        [Fact]
        public void PackageMessagesRoundTrip()
        {
            var available = RoundTrip(new AvailablePackageRequest(3, true), out string xml);
            Assert.Equal(3, available.ClientId);
            Assert.True(available.BIgnoreDeploymentWindow);

            var id = Guid.NewGuid();
            var request = RoundTrip(new DeploymentPackageRequest(3, id), out xml);
            Assert.Equal(3, request.ClientId);
            Assert.Equal(id, request.PackageId);

            // The byte 255 checks that values above 127 survive base64 encoding. Size is set to 3
            // to match the array's length.
            var response = RoundTrip(new DeploymentPackageResponse { Size = 3, PackageData = new byte[] { 1, 2, 255 }, Status = DeploymentStatus.Downloaded }, out xml);
            // A match on ">Downloaded<" shows the enum is written by its name, not its number.
            Assert.Contains(">Downloaded<", xml);
            Assert.Equal(new byte[] { 1, 2, 255 }, response.PackageData);
            Assert.Equal(3, response.Size);
            Assert.Equal(DeploymentStatus.Downloaded, response.Status);
        }

        [Fact]
        public void StatusMessageRoundTrips()
        {
            var id = Guid.NewGuid();
            // Status is an int in this request, so the enum is cast on the way in and compared as
            // a number on the way out.
            var status = RoundTrip(new UpdateDeploymentPackageStatusRequest((int)DeploymentStatus.InstallFailed, id, 9), out string xml);
            Assert.Equal((int)DeploymentStatus.InstallFailed, status.Status);
            Assert.Equal(id, status.PackageId);
            Assert.Equal(9, status.ClientId);
        }

        [Fact]
        public void AdminMessagesRoundTrip()
        {
            var group = Guid.NewGuid();
            var package = new DeploymentPackage { PackageId = Guid.NewGuid(), UpgradeCode = Guid.NewGuid(), PackageName = "Scanner driver", ProductVersion = "2.1", ImportDate = new DateTime(2024, 5, 1) };
            // GroupIds and DeploymentPackages use collection initializers, which add to the
            // existing collections. Both properties therefore must already hold lists when the
            // object is created.
            var task = RoundTrip(new DeploymentTask { Id = Guid.NewGuid(), Name = "Night", Enabled = true, Status = DeploymentStatus.InProcess,
                GroupIds = { group }, DeploymentPackages = { package } }, out string xml);
            Assert.Equal(new[] { group }, task.GroupIds);
            // CategoryId is never set here, so -1 is the value the type carries when it is left
            // unset, and it survives the round trip.
            Assert.Equal(-1, task.CategoryId);
            Assert.Equal(DeploymentStatus.InProcess, task.Status);
            var back = Assert.Single(task.DeploymentPackages);
            // ImportDate is built with an unspecified DateTimeKind, and equality is checked after
            // deserialization.
            Assert.Equal(new object[] { package.PackageId, package.UpgradeCode, "Scanner driver", "2.1", package.ImportDate },
                new object[] { back.PackageId, back.UpgradeCode, back.PackageName, back.ProductVersion, back.ImportDate });

            var groupBack = RoundTrip(new DeploymentGroup { Id = group, Name = "Branches", CategoryId = 2, ClientIds = { 4, 5 } }, out xml);
            Assert.Equal(new[] { 4, 5 }, groupBack.ClientIds);
            Assert.Equal(2, groupBack.CategoryId);

            var client = RoundTrip(new DeploymentClient { Id = 4, MachineName = "BR-01", ParentId = 1, Status = DeploymentStatus.Installed }, out xml);
            Assert.Equal(new object[] { 4, "BR-01", 1, DeploymentStatus.Installed }, new object[] { client.Id, client.MachineName, client.ParentId, client.Status });

            // The nested initializer sets two properties on the existing
            // UpdateServiceConfiguration. PromptForDownload is left alone, and the next assertions
            // expect it to come back true.
            var config = RoundTrip(new DeploymentClientConfiguration { Name = "Quiet", UpdateServiceConfiguration = { PromptForInstall = false, MaintenanceIntervalMinutes = 30 } }, out xml);
            Assert.False(config.UpdateServiceConfiguration.PromptForInstall);
            Assert.True(config.UpdateServiceConfiguration.PromptForDownload);
            Assert.Equal(30, config.UpdateServiceConfiguration.MaintenanceIntervalMinutes);

            var code = Guid.NewGuid();
            // Each remaining admin type is checked on just the one field that is most at risk,
            // here a Guid list.
            Assert.Equal(new[] { code }, RoundTrip(new DeploymentCategory { CategoryId = 2, Name = "Scanners", UpgradeCodes = { code } }, out xml).UpgradeCodes);
            Assert.Equal(code, RoundTrip(new DeploymentScanner { Name = "S1", DriverUC64 = code, Is64BitSupported = true }, out xml).DriverUC64);
            Assert.Equal(DeploymentStatus.DownloadFailed, RoundTrip(new DeploymentPackageHistory { ClientId = 4, Status = DeploymentStatus.DownloadFailed }, out xml).Status);
        }
    }
}
