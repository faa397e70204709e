/*
 * Builds an institution, a merchant group, a merchant and a location, and reads each back through
 * DGConfigAdminDataController. It then checks that a failing update and a failing move leave no
 * step committed. Database.Use prepares the shared database first, and Database.Stored confirms
 * what reached the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    public class MerchantTests
    {
        public MerchantTests() { Database.Use(); }

        [Fact]
        public void MerchantGroupsMerchantsAndLocationsFormATree()
        {
            // The chain is built from the top down: each object refers to the id of the one above
            // it.
            Guid institution = InstitutionTests.AddInstitution("Merchant bank").InstitutionId;
            var group = new MerchantGroup { MerchantGroupId = Guid.NewGuid(), Name = "Retail", Description = "shops", InstitutionId = institution };
            Assert.True(DGConfigAdminDataController.AddMerchantGroup(group, "admin"));
            Assert.Equal(institution, DGConfigAdminDataController.GetMerchantGroup(group.MerchantGroupId).InstitutionId);

            var merchant = new Merchant { MerchantId = Guid.NewGuid(), Name = "corner-shop", DisplayName = "Corner Shop", TaxId = string.Empty, Description = "groceries", MerchantGroupId = group.MerchantGroupId,
                PrimaryAddress = new CustomerAddress { CustomerAddressId = Guid.NewGuid(), City = "Shelbyville" } };
            // AddMerchant's result is not checked; the read-back below confirms the merchant
            // exists.
            DGConfigAdminDataController.AddMerchant(merchant, "admin");
            Merchant stored = DGConfigAdminDataController.GetMerchant(merchant.MerchantId);
            Assert.Equal("Corner Shop", stored.DisplayName);
            Assert.Equal(group.MerchantGroupId, stored.MerchantGroupId);
            // Listing the group's merchants includes the new one, matched by id.
            Assert.Contains(DGConfigAdminDataController.GetMerchantsByMerchantGroup(group.MerchantGroupId), m => m.Id == merchant.MerchantId);

            // The location belongs to the merchant and has its own address.
            var location = new MerchantLocation(Guid.NewGuid(), "Front counter", merchant.MerchantId, null, new CustomerAddress { CustomerAddressId = Guid.NewGuid(), City = "Springfield" }) { Name = "Front" };
            Assert.True(DGConfigAdminDataController.AddMerchantLocation(location, "admin"));
            Assert.Equal("Springfield", DGConfigAdminDataController.GetMerchantLocation(location.MerchantLocationId).PrimaryAddress.City);

            // A save that removes the address and then fails on an account at a routing number the merchant lacks keeps the address.
            stored.PrimaryAddress.ObjectState = ObjectState.Deleted;
            stored.Accounts.Add(new MerchantAccount { Account = "1234", RoutingNumber = "999999999", State = ObjectState.New });
            Assert.ThrowsAny<Exception>(() => DGConfigAdminDataController.UpdateMerchant(stored, "admin"));
            // The address is still stored as a new connection would read it, so its deletion was
            // rolled back.
            Assert.True(Database.Stored("CustomerAddress", merchant.PrimaryAddress.CustomerAddressId));
        }

        [Fact]
        public void MoveEntityCommitsOnlyWhenEveryStepSucceeds()
        {
            var group = new MerchantGroup { MerchantGroupId = Guid.NewGuid(), Name = "Old", Description = "from", InstitutionId = InstitutionTests.AddInstitution("Move bank").InstitutionId };
            Assert.True(DGConfigAdminDataController.AddMerchantGroup(group, "admin"));
            var merchant = new Merchant { MerchantId = Guid.NewGuid(), Name = "kiosk", DisplayName = "Kiosk", TaxId = string.Empty, Description = "papers", MerchantGroupId = group.MerchantGroupId };
            DGConfigAdminDataController.AddMerchant(merchant, "admin");
            // Moving the merchant to a new destination id without migrating account information
            // returns the move's id, 7, and logs the merchant's entry.
            var move = new MoveLog { MoveId = 7, ListEntryType = ConfigObjectType.Merchant, EntryList = new List<MoveListEntry> { new MoveListEntry { ListEntryId = merchant.MerchantId, OldName = "Kiosk" } },
                Details = new MerchantMoveDetails { DestinationGroupId = Guid.NewGuid(), AccountConversionOption = AccountConversionOption.DontMigrateAccountInformation } };
            Assert.Equal(7, DGConfigAdminDataController.MoveEntity(move, "admin", false, false));
            Assert.True(Database.Stored("MoveListEntryLog", merchant.MerchantId, "ListEntryId"));

            // A restore of a group entry: the entry step moves nothing and fails, while the deposit and log steps succeed.
            var entry = new MoveListEntry { ListEntryId = Guid.NewGuid(), OldName = "Retail" };
            // The group entry's id matches no stored group.
            var partly = new MoveLog { MoveId = 8, ListEntryType = ConfigObjectType.MerchantGroup, EntryList = new List<MoveListEntry> { entry }, Details = new MoveDetails() };
            Assert.ThrowsAny<Exception>(() => DGConfigAdminDataController.MoveEntity(partly, "admin", false, true));
            // No log entry is stored for the failed move, even though the log step itself
            // succeeded.
            Assert.False(Database.Stored("MoveListEntryLog", entry.ListEntryId, "ListEntryId"));
        }
    }
}
