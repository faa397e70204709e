/*
 * Checks two areas of the gateway Utility class. The first is the next processable business date.
 * The second is how file-store paths for configuration, data, rescanned images and messages are
 * built, and then read back for server name and kind.
 */
using System;
using System.IO;
using Syrinex.Direct;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Common.Tests
{
    public class UtilityTests
    {
        /// <summary>
        /// Paths are only built under this folder as strings; the test itself creates no files.
        /// </summary>
        private static readonly string Base = Path.Combine(Path.GetTempPath(), "gateway");

        [Fact]
        public void NextProcessableDateSkipsTheWeekend()
        {
            // The start date is a Friday, so the next processable date skips the weekend to the
            // following Monday.
            Assert.Equal((int)Utility.IVDateStatus.Active, Utility.GetNextProcessableDate("0042", new DateTime(2024, 3, 8), out DateTime next));
            Assert.Equal(new DateTime(2024, 3, 11), next);
            // The Ex variant takes a host name as well. Starting from that Monday, it gives
            // Tuesday.
            Assert.Equal((int)Utility.IVDateStatus.Active, Utility.GetNextProcessableDateEx("localhost", "0042", new DateTime(2024, 3, 11), out next));
            Assert.Equal(new DateTime(2024, 3, 12), next);
        }

        [Fact]
        public void FileStorePathsAreBuiltAndReadBack()
        {
            Guid run = Guid.NewGuid(), message = Guid.NewGuid();
            var day = new DateTime(2024, 3, 7);
            // The "bin\.." part is collapsed, so the Config folder sits directly under the base
            // folder.
            Assert.Equal(Path.Combine(Base, "Config", "a.config"), Utility.BuildConfigurationPath(Path.Combine(Base, "bin", ".."), "a.config"));
            string data = Utility.BuildDataPath(Base, "items.xml", "SRV1", day, run);
            // The day is written as year, month and day digits, with the run GUID as its own
            // folder under it.
            Assert.Equal(Path.Combine(Base, "Data", "SRV1", "20240307", run.ToString(), "items.xml"), data);
            Assert.Equal(Path.Combine(Base, "Data", "RescannedImages", "20240307", "f.tif"), Utility.BuildRescannedImagePath(Base, "f.tif", day));
            // The incoming path is never compared directly. It is checked through the server-name
            // and message-kind helpers below.
            string incoming = Utility.BuildMessagePath(Base, message, "SRV1", day);
            string outgoing = Utility.BuildOutgoingMessagePath(Base, message, "SRV1");
            Assert.Equal(Path.Combine(Base, "Messages", "SRV1", "Outgoing", message + ".message"), outgoing);

            // The server name is read back in lower case from both data and message paths, even
            // though "SRV1" was passed.
            Assert.Equal("srv1", Utility.GetCaptureServerName(Base, data));
            Assert.Equal("srv1", Utility.GetCaptureServerName(Base, incoming));
            Assert.True(Utility.IsMessageItem(incoming));
            Assert.False(Utility.IsMessageItem(data));
            Assert.True(Utility.IsOutgoingMessage(outgoing));
            Assert.False(Utility.IsOutgoingMessage(incoming));
            // An image file name is the run GUID, a dot and the ImageType name.
            Assert.Equal(run + ".BackGrayscale", Utility.GetImageFilename(run, ImageType.BackGrayscale));
        }
    }
}
