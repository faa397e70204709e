/*
 * Exercises AchDataController's add, list, search, remove and status calls against the store that
 * the SyrinexAch connection names, and tests AchOptOutAccount's XML round trip and its ToString.
 * The store is shared by all tests, so each test makes new entity Guids and checks only rows of
 * those entities, which keeps rows from other tests out of its queries. Add is the one place rows
 * are made, and it asserts that AddAchOptOutAccount returns 0.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Syrinex.Ach.OptOut;
using Xunit;

namespace Syrinex.Ach.OptOut.Tests
{
    // "SyrinexAch" points at the SqlServerStandIn provider (App.config); each test uses entities of its own.
    public class AchDataControllerTests
    {
        /// <summary>
        /// Adds an account with Application "Direct" and fails the test unless the controller
        /// returns 0; the item is returned so a test can remove it later.
        /// </summary>
        private static AchOptOutAccount Add(Guid entityId, string routing, string account)
        {
            var item = new AchOptOutAccount { EntityId = entityId, Application = "Direct", RoutingNumber = routing, AccountNumber = account };
            Assert.Equal(0, AchDataController.AddAchOptOutAccount(item, true));
            return item;
        }

        [Fact]
        public void AddedAccountsAreListedAndFoundBySearch()
        {
            Guid entity = Guid.NewGuid(), other = Guid.NewGuid();
            // The same routing and account numbers under a second entity check that listing and
            // searching filter by entity.
            Add(entity, "011000015", "1234");
            Add(entity, "011000015", "5678");
            Add(other, "011000015", "1234");

            var listed = AchDataController.GetAchOptOutAccounts(entity);
            Assert.Equal(new[] { "1234", "5678" }, listed.Select(a => a.AccountNumber).OrderBy(a => a));
            Assert.All(listed, a => Assert.Equal("Direct", a.Application));

            var found = Assert.Single(AchDataController.SearchAchOptOutAccounts(entity, "011000015", "5678"));
            Assert.Equal(entity, found.EntityId);
            // The same entity and account under a different routing number finds nothing, so
            // search matches on the routing number too.
            Assert.Empty(AchDataController.SearchAchOptOutAccounts(entity, "021000021", "5678"));
        }

        [Fact]
        public void RemoveAchOptOutAccountRemovesOnlyThatAccount()
        {
            Guid entity = Guid.NewGuid();
            var gone = Add(entity, "011000015", "1234");
            Add(entity, "011000015", "5678");

            // Removal is by the item added, so only this entity's 1234 row should go, and its 5678
            // row must remain.
            Assert.True(AchDataController.RemoveAchOptOutAccount(gone));

            Assert.Equal("5678", Assert.Single(AchDataController.GetAchOptOutAccounts(entity)).AccountNumber);
        }

        [Fact]
        public void RemoveAchOptOutAccountsByEntityIdRemovesAllOfThatEntityOnly()
        {
            Guid entity = Guid.NewGuid(), other = Guid.NewGuid();
            Add(entity, "011000015", "1234");
            Add(entity, "011000015", "5678");
            Add(other, "011000015", "1234");

            Assert.True(AchDataController.RemoveAchOptOutAccountsByEntityId(entity));

            Assert.Empty(AchDataController.GetAchOptOutAccounts(entity));
            Assert.Single(AchDataController.GetAchOptOutAccounts(other));
        }

        [Fact]
        public void CheckOptOutStatusReturnsTheAccountsOfTheListedEntities()
        {
            Guid first = Guid.NewGuid(), second = Guid.NewGuid(), unlisted = Guid.NewGuid();
            Add(first, "011000015", "1");
            Add(second, "011000015", "2");
            Add(unlisted, "011000015", "3");

            // Entity ids go in as one comma-separated string; account 3, of the entity not listed,
            // must not come back.
            var accounts = AchDataController.CheckOptOutStatus(first + "," + second);

            Assert.Equal(new[] { "1", "2" }, accounts.Select(a => a.AccountNumber).OrderBy(a => a));
        }

        [Fact]
        public void GetOptOutStatusForItemsGivesNullWhenNoResultSetComesBack()
        {
            Assert.Null(AchDataController.GetOptOutStatusForItems("<Items><Item RoutingNumber=\"011000015\" AccountNumber=\"1\"/></Items>"));
        }
    }

    public class AchOptOutAccountTests
    {
        [Fact]
        public void XmlSerializationRoundTrips()
        {
            var account = new AchOptOutAccount { EntityId = Guid.NewGuid(), Application = "Direct", RoutingNumber = "011000015", AccountNumber = "1234" };
            var serializer = new XmlSerializer(typeof(AchOptOutAccount));
            var xml = new StringWriter();
            serializer.Serialize(xml, account);

            var back = (AchOptOutAccount)serializer.Deserialize(new StringReader(xml.ToString()));

            // The serialized XML must carry the namespace checked here, and all four properties
            // must survive deserialization.
            Assert.Contains("http://schemas.payments.example/ach/optout", xml.ToString());
            Assert.Equal(new object[] { account.EntityId, "Direct", "011000015", "1234" },
                new object[] { back.EntityId, back.Application, back.RoutingNumber, back.AccountNumber });
        }

        [Theory]
        [InlineData("011000015", "1234", "Routing Number 011000015 and Account Number 1234")]
        [InlineData("", "1234", "Account Number 1234")]
        [InlineData(null, null, "")]
        public void ToStringNamesTheNumbersThatAreSet(string routing, string account, string expected)
        {
            // Both numbers are named when both are set, an empty routing number is left out, and
            // an empty string comes back when neither is set.
            Assert.Equal(expected, new AchOptOutAccount { RoutingNumber = routing, AccountNumber = account }.ToString());
        }
    }
}
