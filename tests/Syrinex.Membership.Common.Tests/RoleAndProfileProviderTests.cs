using System.Collections.Generic;
using System.Configuration;
using System.Web.Profile;
using System.Web.Security;
using Xunit;

namespace Syrinex.Membership.Common.Tests
{
    /// <summary>
    /// The providers' database steps cannot run here (see the README); these follow each job up to them.
    /// </summary>
    public class RoleAndProfileProviderTests
    {
        /// <summary>
        /// Each call runs through WebApp.Run inside the ASP.NET domain, where Roles.Provider is
        /// cast to SyrinexRoleProvider. A thrown exception comes back as its type name, a colon and
        /// its message.
        /// </summary>
        [Fact]
        public void RoleProviderChecksRoleCategoryAndPrivilegeArguments()
        {
            // An empty privilege list still gives 1.
            Assert.Equal("1", WebApp.Run(() => ((SyrinexRoleProvider)Roles.Provider).AddPrivilegesToRole(new List<string>(), "Admin").ToString()));
            // A role name of a single space counts as empty and throws ArgumentException with that
            // message.
            Assert.StartsWith("ArgumentException: The parameter 'roleName' must not be empty", WebApp.Run(() =>
                ((SyrinexRoleProvider)Roles.Provider).RemovePrivilegesFromRole(new List<string> { "Deposit" }, " ").ToString()));
            // A null role category throws ArgumentNullException, so Count is never read.
            Assert.StartsWith("ArgumentNullException:", WebApp.Run(() => ((SyrinexRoleProvider)Roles.Provider).GetAllRolesInRoleCategory(null).Count.ToString()));
        }

        [Fact]
        public void ProfileProviderReadsDefaultsWithoutAUserAndRefusesLongSearchValues()
        {
            // Values are read through a SettingsContext with no user, and the default Main comes
            // back. The expected "Main String" also shows that the provider changes the property's
            // SerializeAs from ProviderSpecific to String.
            string result = WebApp.Run(() =>
            {
                var property = new SettingsProperty("BranchId") { PropertyType = typeof(string), DefaultValue = "Main", SerializeAs = SettingsSerializeAs.ProviderSpecific };
                var properties = new SettingsPropertyCollection { property };
                SettingsPropertyValueCollection values = ProfileManager.Provider.GetPropertyValues(new SettingsContext(), properties);
                return values["BranchId"].PropertyValue + " " + property.SerializeAs;
            });
            Assert.Equal("Main String", result);

            // A 3001-character search value, one over the number in the message, is refused with
            // ProviderException.
            Assert.Equal("ProviderException: Cannot search for binary values or strings greater than 3,000 bytes in length.", WebApp.Run(() =>
                ((SearchableSqlProfileProvider)ProfileManager.Provider).FindUsersByPropertyValue(
                    new SettingsProperty("BranchId") { PropertyType = typeof(string) }, ProfileSearchOperator.Equals, new string('1', 3001), "bob").Count.ToString()));
        }
    }
}
