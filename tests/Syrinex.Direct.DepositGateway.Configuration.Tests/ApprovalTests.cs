/*
 * Stores an approval profile through DGConfigAdminDataController and reads it back with its
 * merchant criteria and reject reasons. It also checks that merchant criteria XML in the old
 * flat-flag form is upgraded to the FIApprovalCodes mask. Database.Use runs in the constructor,
 * and xUnit builds a new instance for each test.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using Syrinex.Direct.Utility;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    public class ApprovalTests
    {
        public ApprovalTests() { Database.Use(); }

        [Fact]
        public void ApprovalProfilesKeepTheirCriteriaAndListTheRejectReasons()
        {
            // Creating the profile with the Merchant schema is what makes FIApprovalCriteria an
            // FIMerchantApprovalCriteria. The cast on the next line relies on this.
            var profile = new ApprovalProfile(ApprovalProfile.DepositSchemaType.Merchant) { ApprovalProfileId = Guid.NewGuid(), Name = "Strict", Description = "all items", AssociatedInstitutionId = Guid.NewGuid() };
            var criteria = (FIMerchantApprovalCriteria)profile.FIApprovalCriteria;
            criteria.Enabled = true;
            // Several checks are enabled at once by combining their flags into one mask.
            criteria.Mask = FIApprovalCodes.Duplicate | FIApprovalCodes.Iqa1;
            criteria.NewMerchantForDays = 45;
            Assert.True(DGConfigAdminDataController.AddApprovalProfile(profile, "admin"));

            var stored = DGConfigAdminDataController.GetApprovalProfile(profile.ApprovalProfileId);
            Assert.Equal(ApprovalProfile.DepositSchemaType.Merchant, stored.SchemaType);
            var storedCriteria = Assert.IsType<FIMerchantApprovalCriteria>(stored.FIApprovalCriteria);
            Assert.Equal(FIApprovalCodes.Duplicate | FIApprovalCodes.Iqa1, storedCriteria.Mask);
            Assert.Equal(45, storedCriteria.NewMerchantForDays);
            // The stored profile lists two reject reasons, and none is assigned to a newly added
            // profile.
            Assert.Equal(2, stored.FIRejectReasons.Count);
            Assert.All(stored.FIRejectReasons, r => Assert.False(r.Assigned));
            Assert.Contains(DGConfigAdminDataController.GetFIRejectReasons(), r => r.Id == Database.RejectReasonIllegible && r.Name == "Illegible");
            // Profiles are listed by schema name as a string and by institution. The new profile
            // must appear under its own institution.
            Assert.Contains(DGConfigAdminDataController.GetApprovalProfiles("Merchant", profile.AssociatedInstitutionId), p => p.Id == profile.ApprovalProfileId);
        }

        [Fact]
        public void OldFlatMerchantCriteriaAreUpgradedToAMask()
        {
            // The old form keeps one boolean per check. CarLar and DuplicateDetection set to true
            // must become the matching bits of the mask, while Enabled does not add a bit.
            var old = new ApprovalProfile.OldVersions.FIMerchantApprovalCriteria { Enabled = true, CarLar = true, DuplicateDetection = true };
            var writer = new StringWriter();
            new XmlSerializer(old.GetType()).Serialize(writer, old);
            var profile = ApprovalProfile.FromXml(writer.ToString(), ApprovalProfile.DepositSchemaType.Merchant);
            Assert.Equal(FIApprovalCodes.CarLar | FIApprovalCodes.DuplicateDetection, ((FIMerchantApprovalCriteria)profile.FIApprovalCriteria).Mask);

            // When only Enabled is set, the expected upgraded mask is CarLarAndIqa rather than
            // zero.
            var enabledOnly = new ApprovalProfile.OldVersions.FIMerchantApprovalCriteria { Enabled = true };
            writer = new StringWriter();
            new XmlSerializer(enabledOnly.GetType()).Serialize(writer, enabledOnly);
            Assert.Equal(FIApprovalCodes.CarLarAndIqa, ((FIMerchantApprovalCriteria)ApprovalProfile.FromXml(writer.ToString(), ApprovalProfile.DepositSchemaType.Merchant).FIApprovalCriteria).Mask);
        }
    }
}
