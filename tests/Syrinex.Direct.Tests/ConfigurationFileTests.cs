/*
 * Checks that each configuration class survives being written to and read back from an XML file,
 * and that cloning and parent links behave as expected. SaveAndLoad is the shared path for these
 * checks: it writes to a temporary file, reads it back by runtime type and always deletes the
 * file. Other tests cover install settings through XmlFactory strings, ZipFileManager unpacking
 * filtered by directives, and gateway regions that take their GUI configuration from their parent
 * gateway.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;
using Xunit;

namespace Syrinex.Direct.Tests
{
    public class ConfigurationFileTests
    {
        /// <summary>
        /// Returns a fresh object read from disk, so the assertions compare the loaded copy rather
        /// than the original instance.
        /// </summary>
        private static T SaveAndLoad<T>(T config) where T : ConfigurationBase
        {
            // Putting a new Guid in front of the type's default file name keeps parallel or
            // repeated runs from sharing one file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + config.DefaultFileName);
            try
            {
                config.WriteXml(path);
                // The file is read back using the object's runtime type, so the file has to carry
                // enough to rebuild that exact class, not only the base class.
                return (T)XmlBase.ReadXml(path, config.GetType());
            }
            finally
            {
                // The finally block deletes the file even when writing or reading throws.
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData(typeof(DeviceConfiguration))]
        [InlineData(typeof(ClientConfiguration))]
        [InlineData(typeof(CaptureServerConfiguration))]
        [InlineData(typeof(DirectConfiguration))]
        [InlineData(typeof(CaptureRunControlConfiguration))]
        [InlineData(typeof(CaptureSequenceConfiguration))]
        [InlineData(typeof(AmountRecognitionConfiguration))]
        public void ConfigurationFileSavesAndLoads(Type type)
        {
            // Each type is built through its parameterless constructor, so this only checks that
            // default instances round-trip and keep their Id.
            var config = (ConfigurationBase)Activator.CreateInstance(type);
            ConfigurationBase copy = SaveAndLoad(config);
            Assert.IsType(type, copy);
            Assert.Equal(config.Id, copy.Id);
        }

        [Fact]
        public void GuiColoursAndIqaThresholdsSurviveTheFile()
        {
            var gui = new GuiConfiguration();
            gui.ToolbarColor = new ColorString { Color = Color.FromArgb(176, 196, 222) };
            // The colours are compared through ToArgb because Color equality also takes into
            // account how the colour was made, not only its ARGB value.
            Assert.Equal(Color.FromArgb(176, 196, 222).ToArgb(), SaveAndLoad(gui).ToolbarColor.Color.ToArgb());

            var iqa = new ImageQualityAnalysisConfiguration();
            iqa.IqaThresholds.Add(new IqaThreshold(IqaThresholdName.MaxSkew, 2.3, 10, 0, "Max Skew"));
            iqa.IqaWeights.Add(new Iqa1Weight { Code = ImageQualityResults1.ExcessiveSkew, Weight = 5 });
            ImageQualityAnalysisConfiguration loaded = SaveAndLoad(iqa);
            // Thresholds are looked up by IqaThresholdName after loading, and the value 2.3 must
            // come back unchanged.
            Assert.Equal(2.3, loaded.IqaThresholds[IqaThresholdName.MaxSkew].Value);
            // IsType checks that the loaded weight is still an Iqa1Weight and not a base or
            // substitute type.
            Assert.Equal(ImageQualityResults1.ExcessiveSkew, Assert.IsType<Iqa1Weight>(Assert.Single(loaded.IqaWeights)).Code);
        }

        [Fact]
        public void DeviceConfigurationCloneKeepsCriticalErrorFlags()
        {
            var device = new DeviceConfiguration { Iqa1CriticalError = true, RecognitionCriticalError = true, IsRiskReviewEnabled = true };
            var copy = (DeviceConfiguration)device.Clone();
            Assert.True(copy.Iqa1CriticalError);
            Assert.True(copy.RecognitionCriticalError);
            Assert.True(copy.IsRiskReviewEnabled);
        }

        [Fact]
        public void InstallSettingsSaveAndLoad()
        {
            string folder = Path.GetTempPath();
            var branch = new BranchClientInstallSettings { DataCachePath = folder };
            // The folder path must come back unchanged after a round trip through an XML string.
            Assert.Equal(folder, XmlFactory.FromXmlString<BranchClientInstallSettings>(XmlFactory.ToXmlString(branch)).DataCachePath);

            var engine = new CaptureEngineInstallSettings { BranchProxyUrl = "http://127.0.0.1/proxy", AppMode = BranchApplicationMode.Local };
            CaptureEngineInstallSettings engineCopy = XmlFactory.FromXmlString<CaptureEngineInstallSettings>(XmlFactory.ToXmlString(engine));
            Assert.Equal("http://127.0.0.1/proxy", engineCopy.BranchProxyUrl);
            Assert.Equal(BranchApplicationMode.Local, engineCopy.AppMode);
        }

        [Fact]
        public void ZipFileManagerUnpacksOnlyDirectedFolders()
        {
            var contents = new Hashtable
            {
                { "cfg/GuiConfiguration.Xml", Encoding.UTF8.GetBytes("<GuiConfiguration/>") },
                { "other/DeviceConfiguration.Xml", Encoding.UTF8.GetBytes("<DeviceConfiguration/>") }
            };
            var manager = new ZipFileManager();
            manager.Directives.Add(new ZipDirective("cfg", Path.GetTempPath()));
            // The entry under "other" has no directive, so Unzip leaves it out; only the "cfg"
            // entry is returned.
            Hashtable unpacked = manager.Unzip(ZipFileManager.Zip(contents, false));
            Assert.Equal("<GuiConfiguration/>", Encoding.UTF8.GetString((byte[])Assert.Single(unpacked.Values)));
            // The returned key is the directive's target folder combined with the entry's full
            // name inside the archive, including the "cfg/" prefix.
            Assert.Equal(Path.Combine(Path.GetTempPath(), "cfg/GuiConfiguration.Xml"), Assert.Single(unpacked.Keys));
        }
    
        [Fact]
        public void GatewayRegionFollowsItsParentUntilItKeepsItsOwnCopy()
        {
            var gateway = new GatewayConfiguration { ClientGuiConfiguration = new GuiConfiguration() };
            var region = new GatewayRegionConfiguration { Description = "East" };
            gateway.Regions.Add(region);
            // Adding a region to Regions sets its Parent, and from then on the region reports the
            // gateway's GUI configuration as its own.
            Assert.Same(gateway, region.Parent);
            Assert.Same(gateway.ClientGuiConfiguration, region.ClientGuiConfiguration);

            var newer = new GuiConfiguration();
            gateway.ClientGuiConfiguration = newer;
            // Replacing the gateway's configuration is seen by the region at once, because the
            // region still uses the default.
            Assert.Same(newer, region.ClientGuiConfiguration);

            region.UseDefaultClientGuiConfiguration = false;
            gateway.ClientGuiConfiguration = new GuiConfiguration();
            // Once UseDefaultClientGuiConfiguration is false, later changes to the gateway's
            // configuration no longer reach the region.
            Assert.NotSame(gateway.ClientGuiConfiguration, region.ClientGuiConfiguration);

            var west = new GatewayRegionConfiguration();
            gateway.Regions.Add(west);
            gateway.Regions.Remove(west);
            gateway.ClientZip = new byte[1];
            // Removing a region from Regions clears its Parent.
            Assert.Null(west.Parent);

            GatewayConfiguration copy = SaveAndLoad(gateway);
            var loadedRegion = Assert.IsType<GatewayRegionConfiguration>(Assert.Single(copy.Regions));
            Assert.Equal("East", loadedRegion.Description);
            // After loading, the region is linked again to the loaded gateway, not to the original
            // one.
            Assert.Same(copy, loadedRegion.Parent);
        }
    }
}
