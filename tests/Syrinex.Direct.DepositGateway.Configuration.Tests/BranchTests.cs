/*
 * Builds the branch hierarchy in dependency order: institution, branch profile, branch group, then
 * branch. Each later record refers to an earlier one by id and is read back to confirm the link.
 * Finally a client machine is registered against the branch.
 */
using System;
using System.Linq;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    public class BranchTests
    {
        public BranchTests() { Database.Use(); }

        [Fact]
        public void BranchesTheirGroupsAndProfilesAreStoredAndClientsRegister()
        {
            // The institution comes from the InstitutionTests helper, so the group below has an
            // owner to refer to.
            Guid institution = InstitutionTests.AddInstitution("Branching").InstitutionId;
            var profile = new BranchProfile { BranchProfileId = Guid.NewGuid(), Name = "Teller line", Description = "tellers" };
            // The client settings are nested inside the profile and must survive storage along
            // with it.
            profile.BranchClientSettings.ApplicationTitle = "Branch Capture";
            profile.BranchClientSettings.AllowZeroItemSubmit = true;
            // The profile is stored before the group, because the group names it as its client
            // branch profile.
            Assert.True(DGConfigAdminDataController.AddBranchProfile(profile, "admin"));
            BranchProfile storedProfile = DGConfigAdminDataController.GetBranchProfile(profile.BranchProfileId);
            Assert.Equal("Branch Capture", storedProfile.BranchClientSettings.ApplicationTitle);
            Assert.True(storedProfile.BranchClientSettings.AllowZeroItemSubmit);

            // The group links both the institution and the profile. The group list for that
            // institution must then contain it.
            var group = new BranchGroup { BranchGroupId = Guid.NewGuid(), Name = "North", Description = "north side", InstitutionId = institution, ClientBranchProfileId = profile.BranchProfileId };
            Assert.True(DGConfigAdminDataController.AddBranchGroup(group, "admin"));
            Assert.Equal(profile.BranchProfileId, DGConfigAdminDataController.GetBranchGroup(group.BranchGroupId).ClientBranchProfileId);
            Assert.Contains(DGConfigAdminDataController.GetBranchGroupsByInstitution(institution), g => g.Id == group.BranchGroupId);

            // The branch refers to the group and carries a nested primary address, which is read
            // back through its city.
            var branch = new Branch { BranchId = Guid.NewGuid(), Name = "Main Street", Description = "main", BranchGroupId = group.BranchGroupId,
                PrimaryAddress = new CustomerAddress { CustomerAddressId = Guid.NewGuid(), City = "Springfield" } };
            Assert.True(DGConfigAdminDataController.AddBranch(branch, "admin"));
            Branch stored = DGConfigAdminDataController.GetBranch(branch.BranchId);
            Assert.Equal(group.BranchGroupId, stored.BranchGroupId);
            Assert.Equal("Springfield", stored.PrimaryAddress.City);
            Assert.Contains(DGConfigAdminDataController.GetBranchesByBranchGroup(group.BranchGroupId), b => b.Id == branch.BranchId);

            // Registration takes a new client id, a machine name, the branch and a further GUID.
            // The expected result is 1.
            Assert.Equal(1, DGConfigAdminDataController.RegisterBranchClient(Guid.NewGuid(), "TELLER-PC", branch.BranchId, Guid.NewGuid()));
        }
    }
}
