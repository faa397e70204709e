/*
 * Drives the membership provider configured in web.config through WebApp.Run, which returns what
 * the code returns, or the exception's type name and message, as text. Each assertion therefore
 * compares strings and covers what the provider does before it reaches the database.
 */
using System.Web.Security;
using Xunit;

namespace Syrinex.Membership.Common.Tests
{
    using Membership = System.Web.Security.Membership;

    /// <summary>
    /// The provider's database steps cannot run here (see the README); these follow each job up to them.
    /// </summary>
    public class MembershipProviderTests
    {
        [Fact]
        public void CreateUserRefusesPasswordsThatBreakTheRules()
        {
            string result = WebApp.Run(() =>
            {
                MembershipCreateStatus status;
                // A password that is too weak comes back as a status with no user, not as an
                // exception.
                MembershipUser user = Membership.Provider.CreateUser("bob", "abc", "bob@example.com", null, null, true, null, out status);
                return status + " " + (user == null);
            });
            Assert.Equal("InvalidPassword True", result);

            // The blacklist check ignores case: "PassWord" matches 'password'.
            Assert.Equal("BlacklistedPasswordException: The password contains a blacklisted word: 'password'", WebApp.Run(() =>
                Membership.Provider.CreateUser("bob", "PassWord#12", "bob@example.com", null, null, true, null, out _)?.UserName));
            // The rules refuse the user name's fragments as written; the user-name check refuses them in any case.
            Assert.Equal("MembershipPasswordException: The password supplied does not conform to the password security policy.", WebApp.Run(() =>
                Membership.Provider.CreateUser("bob", "Ab#12BOBx", "bob@example.com", null, null, true, null, out _)?.UserName));
        }

        [Fact]
        public void ChangePasswordRefusesANewPasswordThatBreaksTheRules()
        {
            // ChangePassword throws when the new password breaks the rules.
            Assert.Equal("MembershipPasswordException: The password supplied does not conform to the password security policy.",
                WebApp.Run(() => Membership.Provider.ChangePassword("bob", "Ab#12cdEf", "short").ToString()));
            // The admin variant reports the same refusal by returning false.
            Assert.Equal("False", WebApp.Run(() => ((EnhancedSyrinexSqlMembershipProvider)Membership.Provider).ChangePasswordAdmin("bob", "Ab#12cdEf", "short").ToString()));
        }

        [Fact]
        public void FindAndDeleteCheckTheirParameters()
        {
            // A negative page index is refused.
            Assert.Equal("ArgumentException: PageIndex bad", WebApp.Run(() => Membership.Provider.FindUsersByName("bob", -1, 10, out _).Count.ToString()));
            // An email pattern of 257 characters is refused as too long.
            Assert.StartsWith("ArgumentException: The parameter 'emailToMatch' is too long", WebApp.Run(() =>
                Membership.Provider.FindUsersByEmail(new string('a', 257), 0, 10, out _).Count.ToString()));
            // A comma in the user name is refused before anything is deleted.
            Assert.StartsWith("ArgumentException: The parameter 'username' must not contain commas", WebApp.Run(() =>
                Membership.Provider.DeleteUser("bob,alice", true).ToString()));
        }
    }
}
