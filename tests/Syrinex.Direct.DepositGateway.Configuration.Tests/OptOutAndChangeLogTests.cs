/*
 * Tests the admin data controller calls that record their own audit entries. An opt-out account is
 * added, modified and removed, and each step is expected to leave one change-log entry under the
 * institution. A change-log entry added with an empty comment is read back with a generated
 * comment. The constructor starts the shared test database before each test.
 */
using System;
using System.Linq;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    public class OptOutAndChangeLogTests
    {
        public OptOutAndChangeLogTests() { Database.Use(); }

        [Fact]
        public void OptOutAccountsAreAddedListedAndRemovedWithTheirAudit()
        {
            var institution = Guid.NewGuid();
            var account = new DuplicateOptOutAccount { DuplicateOptOutAccountId = Guid.NewGuid(), InstitutionId = institution, RoutingNumber = "011000015", AccountNumber = "12345" };
            // The same account id goes through one insert-or-update call twice, first as new and
            // then after its number changed; the log is expected to record Add for the first call
            // and Modify for the second.
            Assert.True(DGConfigAdminDataController.InsertUpdateDuplicateOptOutAccount(account, "First Bank", "admin", "added"));
            account.AccountNumber = "54321";
            Assert.True(DGConfigAdminDataController.InsertUpdateDuplicateOptOutAccount(account, "First Bank", "admin", "modified"));
            Assert.Equal("54321", DGConfigAdminDataController.GetDuplicateOptOutAccounts(institution).Single().AccountNumber);

            Assert.True(DGConfigAdminDataController.RemoveDuplicateOptOutAccount(account, "First Bank", "admin"));
            Assert.Empty(DGConfigAdminDataController.GetDuplicateOptOutAccounts(institution));
            var log = DGConfigAdminDataController.GetConfigurationChangeLogs(institution, null, null);
            // The entries must come back in the order the three calls were made. All are filed as
            // Institution because the account belongs to an institution.
            Assert.Equal(new[] { OperationType.Add, OperationType.Modify, OperationType.Remove }, log.Select(e => e.OperationType).ToArray());
            Assert.All(log, e => Assert.Equal(ConfigObjectType.Institution, e.ObjectType));
        }

        [Fact]
        public void ChangeLogEntriesWithoutACommentAreDescribed()
        {
            var id = Guid.NewGuid();
            DGConfigAdminDataController.AddConfigurationChangeLog(new ConfigurationChangeLogEntry("admin", ConfigObjectType.Branch, id, "Main St", OperationType.Modify, string.Empty), null);
            var entry = DGConfigAdminDataController.GetConfigurationChangeLogs(id, null, null).Single();
            // With an empty comment, the text is expected to be built from the object name and the
            // operation: name 'Main St' with Modify gives " - 'Main St' modified.".
            Assert.Equal(" - 'Main St' modified.", entry.Comment);
            Assert.Equal("admin", entry.UserName);
        }
    }
}
