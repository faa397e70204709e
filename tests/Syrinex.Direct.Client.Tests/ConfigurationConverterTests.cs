/*
 * Checks two conversions in ConfigurationConverter. The first merges gateway device settings and
 * scanner settings into one capture-device configuration, including values neither input sets. The
 * second turns the visible capture fields plus the custom fields into run-control grid columns.
 */
using System.Collections.Generic;
using SolneRo;
using Syrinex.Direct.DepositGateway.Configuration;
using Xunit;
using GatewayDevice = Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration;
using GatewayImageType = Syrinex.Direct.DepositGateway.Configuration.ImageType;

namespace Syrinex.Direct.Client.Tests
{
    public class ConfigurationConverterTests
    {
        [Fact]
        public void GatewayDeviceSettingsBecomeTheCaptureDeviceConfiguration()
        {
            // The gateway side supplies duplicate checking, endorsement, sequence prefix and image
            // type. The scanner side supplies the device library and the inline flag.
            var gateway = new GatewayDevice
            {
                DuplicateCheckingEnabled = true,
                DuplicateHistorySize = 500,
                EndorsementLine1 = "FOR DEPOSIT ONLY",
                SequencePrefix = "07",
                CaptureType = GatewayImageType.GrayScale
            };
            var scanner = new Scanner { DeviceLibrary = "scanner.dll", DreamInLine = true };

            // The third argument is null. DataDirectory then comes back as "", and the sequence
            // length of 9 and increment of 10 are set by the converter, since neither input has
            // them.
            var cfg = ConfigurationConverter.ToDeviceConfiguration(gateway, scanner, null);

            Assert.Equal("scanner.dll", cfg.CaptureDeviceLibrary);
            Assert.True(cfg.InlineDream);
            Assert.True(cfg.DupChecking);
            // History size comes back as a double, so 500 is compared as 500d.
            Assert.Equal(500d, cfg.DupCheckingHistorySize);
            Assert.Equal("FOR DEPOSIT ONLY", cfg.EndorsementLine1);
            Assert.Equal("07", cfg.SequencePrefix);
            Assert.Equal(ItemColorDepth.Grayscale, cfg.CaptureType);
            Assert.Equal("", cfg.DataDirectory);
            Assert.Equal(9, cfg.SequenceConfiguration.SequenceLength);
            Assert.Equal(10d, cfg.SequenceConfiguration.Increment);
            // The Both image type maps to the two color-depth flags combined, not to a single
            // value.
            Assert.Equal(ItemColorDepth.Bitonal | ItemColorDepth.Grayscale, GatewayImageType.Both.ToItemColorDepth());
        }

        [Fact]
        public void RunControlColumnsFollowTheVisibleFieldsWithCustomFieldsExpanded()
        {
            // "Hidden" has Visible false and must not become a column. The "CustomFields" entry
            // stands for the list of custom fields.
            var fields = new List<CaptureField>
            {
                new CaptureField { Name = "Amount", DisplayName = "Amount", Visible = true, DisplaySize = 12 },
                new CaptureField { Name = "Hidden", Visible = false },
                new CaptureField { Name = "AmountType", DisplayName = "Type", Visible = true, DisplaySize = 8 },
                new CaptureField { Name = "CustomFields", Visible = true, ReadOnly = true }
            };
            var custom = new List<CustomField> { new CustomField { Name = "Teller", DisplayName = "Teller", Length = 4 }, new CustomField { Name = "Drawer", DisplayName = "Drawer", Length = 2 } };

            // With both flags true, the expected columns below include two columns no input field
            // names: a leading CouponTransactionIndicator column and a BatchItemType column.
            var cfg = ConfigurationConverter.ToRunControlConfiguration(fields, custom, true, true);

            var columns = new List<string>();
            foreach (Syrinex.Direct.Configuration.CaptureGridColumn column in cfg.DisplayFields)
                columns.Add(column.DataField + ":" + column.DisplayText + ":" + column.DefaultSize + ":" + column.ReadOnly);
            // Worked trace: Amount becomes FormattedAmount, shown as "Amount", size 12. Hidden is
            // dropped. AmountType keeps "Type"/8, and BatchItemType follows it with the same text
            // and size. CustomFields expands into Teller/4 and Drawer/2, each taking its size from
            // the custom field's Length and marked read-only.
            Assert.Equal(new[]
            {
                "CouponTransactionIndicator:CouponTransactionIndicator:10:True", "FormattedAmount:Amount:12:False",
                "AmountType:Type:8:False", "BatchItemType:Type:8:False", "Teller:Teller:4:True", "Drawer:Drawer:2:True"
            }, columns);
        }
    }
}
