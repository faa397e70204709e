/*
 * Stores and reads back three kinds of configuration through DGConfigAdminDataController.
 * Dashboard alert messages are checked with their nested properties, along with the default
 * notification templates. Notification profiles are checked with and without a description, and
 * memo-post provider settings per institution.
 */
using System;
using System.Linq;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    public class DashboardAndMemoPostTests
    {
        public DashboardAndMemoPostTests() { Database.Use(); }

        [Fact]
        public void DashboardAlertMessagesAreStoredAndNotificationTemplatesListed()
        {
            var message = new DashboardAlertMessage { AlertMessageID = Guid.NewGuid(), Name = "Late deposits", Description = "after cut-off" };
            // The alert properties are kept apart from the message's Name and Description. Both
            // parts are checked after storage.
            message.AlertMessageProperties.AlertMessageName = "Late deposits";
            message.AlertMessageProperties.Subject = "Deposits are late";
            message.AlertMessageProperties.Monitor = "DepositMonitor";
            Assert.True(DGConfigAdminDataController.AddDashboardAlertMessage(message, "admin"));

            var stored = DGConfigAdminDataController.GetDashboardAlertMessage(message.AlertMessageID);
            Assert.Equal("after cut-off", stored.Description);
            Assert.Equal("Deposits are late", stored.AlertMessageProperties.Subject);
            Assert.Equal("DepositMonitor", stored.AlertMessageProperties.Monitor);
            Assert.Contains(DGConfigAdminDataController.GetDashboardAlertMessages(), o => o.Id == message.AlertMessageID && o.Name == "Late deposits");
            // The default templates come back as NameValuePair items. The "DepositRejected" entry
            // must hold the text "Deposit rejected".
            Assert.Equal("Deposit rejected", DGConfigAdminDataController.GetDefaultNotificationTemplates().Cast<Syrinex.Direct.Utility.NameValuePair>().Single(t => t.Name == "DepositRejected").Value);
        }

        [Fact]
        public void NotificationProfilesAreAddedAndListed()
        {
            var profile = new NotifyProfile { NotifyProfileId = Guid.NewGuid(), Name = "Deposits", Description = "deposit mail" };
            Assert.True(DGConfigAdminDataController.AddNotificationProfile(profile, "admin"));
            // A null description must still be null in the list, not turned into an empty string.
            var plain = new NotifyProfile { NotifyProfileId = Guid.NewGuid(), Name = "Plain", Description = null };
            Assert.True(DGConfigAdminDataController.AddNotificationProfile(plain, "admin"));
            var list = DGConfigAdminDataController.GetNotifyProfileList();
            Assert.Equal("deposit mail", list.Single(p => p.NotifyProfileId == profile.NotifyProfileId).Description);
            Assert.Null(list.Single(p => p.NotifyProfileId == plain.NotifyProfileId).Description);
        }

        [Fact]
        public void MemoPostConfigurationIsSavedAndReadBackPerInstitution()
        {
            var institution = Guid.NewGuid();
            // The Xyz config class sets no provider type in its initializer. The stored record
            // must still come back as XyzProvider.
            var xyz = new MemoPostConfigXyz { ProviderId = Guid.NewGuid(), InstitutionId = institution, ProviderName = "Core", Active = true, AppId = "APP1", FloatDays = 2 };
            // The third argument is null here; the update must still succeed.
            Assert.True(DGConfigAdminDataController.UpdateMemoPostConfig(xyz, "admin", null));

            // A fresh institution GUID guarantees this config is the only one, so Single is safe.
            var stored = DGConfigAdminDataController.GetMemoPostConfigs(institution).Single();
            Assert.Equal(MemoPostProviderType.XyzProvider, stored.ProviderType);
            Assert.True(stored.Active);
            // The helper rebuilds the Xyz-specific settings from the stored record, so AppId and
            // FloatDays must have been saved with it.
            var config = MemoPostHelper.GetMemoPostXyzConfig(stored);
            Assert.Equal("APP1", config.AppId);
            Assert.Equal(2, config.FloatDays);
        }
    }
}
