/*
 * Adds, reads and updates institutions through DGConfigAdminDataController, and checks that a
 * failed update rolls back its earlier steps. AddInstitution is also used by the merchant and
 * configuration tests to get a parent institution. Edit prepares a loaded institution for
 * UpdateInstitution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    public class InstitutionTests
    {
        public InstitutionTests() { Database.Use(); }

        internal static Institution AddInstitution(string name)
        {
            // Builds an institution with an address, default survey settings and a billing export
            // setup, each with a new id; the name is reused in the description.
            var institution = new Institution
            {
                InstitutionId = Guid.NewGuid(), Name = name, Description = name + " bank", PrimaryTR = "011000015",
                PrimaryAddress = new CustomerAddress { CustomerAddressId = Guid.NewGuid(), Address1 = "1 Main St", City = "Springfield", State = "IL", Zip = "62701", CountryCode = "US" },
                SurveySettings = new SurveySettings(),
                XAABillingExportConfiguration = new XAABillingExportConfiguration { XAABillingExportConfigurationId = Guid.NewGuid(), BillingOrganization = "ORG1", DepositsServiceCode = "D01" }
            };
            Assert.True(DGConfigAdminDataController.AddInstitution(institution, "admin"));
            return institution;
        }

        /// <summary>The institution as the administration pages load it for editing.</summary>
        internal static Institution Edit(Guid institutionId)
        {
            Institution institution = DGConfigAdminDataController.GetInstitution(institutionId);
            // The custom-field lists, the approval profiles and the reject override are replaced
            // with empty ones, so the update sees none of them.
            institution.MerchantDepositCustomFields = new List<CustomField>();
            institution.MerchantItemCustomFields = new List<CustomField>();
            institution.BranchDepositCustomFields = new List<CustomField>();
            institution.BranchItemCustomFields = new List<CustomField>();
            institution.AssociatedApprovalProfiles = new List<Guid>();
            institution.ItemLevelRejectOverride = new FIMerchantApprovalCriteria();
            return institution;
        }

        [Fact]
        public void InstitutionsAreAddedReadAndUpdated()
        {
            Institution stored = Edit(AddInstitution("First").InstitutionId);
            Assert.Equal("First bank", stored.Description);
            Assert.Equal("Springfield", stored.PrimaryAddress.City);
            Assert.Equal("D01", stored.XAABillingExportConfiguration.DepositsServiceCode);

            stored.Description = "First National";
            stored.PrimaryAddress.City = "Chicago";
            // Marking the address Modified makes the update write its new city.
            stored.PrimaryAddress.ObjectState = ObjectState.Modified;
            stored.SurveySettings.GracePeriod = 14;
            Assert.Equal(CRUDOperationStatus.Success, DGConfigAdminDataController.UpdateInstitution(stored, "admin"));
            // The institution is read back without Edit to see the saved values.
            stored = DGConfigAdminDataController.GetInstitution(stored.InstitutionId);
            Assert.Equal("First National", stored.Description);
            Assert.Equal("Chicago", stored.PrimaryAddress.City);
            Assert.Equal(14, stored.SurveySettings.GracePeriod);
            // Lookup by name finds the institution under its original name, "First".
            Assert.Equal("First", DGConfigAdminDataController.GetInstitutionByName("First").Name);

            // A save that removes the address and then fails on a routing number the institution lacks keeps the address.
            stored = Edit(stored.InstitutionId);
            // The address is marked for removal first, then the routing-number change fails within
            // the same update.
            stored.PrimaryAddress.ObjectState = ObjectState.Remove;
            stored.RoutingNumbers.Add(new InstitutionRoutingNumber(ObjectState.Modify) { RoutingNumber = "999999999" });
            Assert.ThrowsAny<Exception>(() => DGConfigAdminDataController.UpdateInstitution(stored, "admin"));
            // Database.Stored reads the file afresh, so a true result means the address removal
            // was undone, not just kept in memory.
            Assert.True(Database.Stored("CustomerAddress", stored.PrimaryAddress.CustomerAddressId));
        }
    }
}
