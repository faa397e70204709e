/*
 * Stores an ATM profile whose properties hold a vendor with tagged values, then reads it back. It
 * checks that cloning the properties keeps those values, and looks up devices by profile and
 * device name.
 */
using System;
using System.Linq;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    public class AtmTests
    {
        public AtmTests() { Database.Use(); }

        [Fact]
        public void AtmProfilesAreStoredWithTheirVendorProperties()
        {
            var vendor = DGConfigAdminDataController.GetATMVendorById(Database.AtmVendor);
            // The vendor's tags come back in this order: Terminal, then Branch.
            Assert.Equal(new[] { "Terminal", "Branch" }, vendor.Tags);
            Assert.Contains(DGConfigAdminDataController.GetATMVendors(), v => v.Id == Database.AtmVendor && v.Name == "NCR");

            // The vendor value is set before the vendor is attached to the profile, so the stored
            // profile should carry "T-100".
            vendor.UpdateVendorValue("Terminal", "T-100");
            var profile = new ATMProfile { ATMProfileID = Database.AtmProfile, Name = "Lobby", Description = "lobby ATM", VendorID = Database.AtmVendor, InstitutionID = Guid.NewGuid(), DepositGroupID = Guid.NewGuid() };
            profile.ATMProperties.Vendor = vendor;
            profile.ATMProperties.VIDepositTicket = "ATM Deposit";
            Assert.Equal(CRUDOperationStatus.Success, DGConfigAdminDataController.AddATMProfile(profile, null, "admin"));

            var stored = DGConfigAdminDataController.GetATMProfileByID(profile.ATMProfileID);
            Assert.Equal("Lobby", stored.Name);
            // No approval profile was given, so the stored link is Guid.Empty.
            Assert.Equal(Guid.Empty, stored.ApprovalProfileId);
            Assert.Equal("ATM Deposit", stored.ATMProperties.VIDepositTicket);
            Assert.Equal("T-100", stored.ATMProperties.Vendor.GetVendorValueFromTag("Terminal"));
            // The clone carries the vendor value, and the original still reads "T-100" after
            // cloning.
            var copy = (ATMProfileProperties)stored.ATMProperties.Clone();
            Assert.Equal("T-100", copy.Vendor.GetVendorValueFromTag("Terminal"));
            Assert.Equal("T-100", stored.ATMProperties.Vendor.GetVendorValueFromTag("Terminal"));
            // The device name "CAP-7" resolves to the known device id. An unknown name gives
            // Guid.Empty rather than throwing.
            Assert.Equal(Database.AtmDevice, DGConfigAdminDataController.GetATMDevice(profile.ATMProfileID, "CAP-7"));
            Assert.Equal(Guid.Empty, DGConfigAdminDataController.GetATMDevice(profile.ATMProfileID, "unknown"));
        }
    }
}
