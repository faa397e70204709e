/*
 * Checks the password rules of the membership provider configured in web.config: the regex built
 * for a user name, the readable list of rules, and a generated password. Further tests initialise
 * separate provider instances with their own settings to check how generated passwords follow
 * length and character settings, and that Initialize refuses limits no password can meet. All
 * provider code runs inside the ASP.NET host through WebApp.Run.
 */
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Text.RegularExpressions;
using System.Web.Security;
using Xunit;

namespace Syrinex.Membership.Common.Tests
{
    using Membership = System.Web.Security.Membership;

    public class PasswordRulesTests
    {
        [Fact]
        public void RulesAndGeneratedPasswordFollowTheWebConfigSettings()
        {
            string[] result = WebApp.Run(() =>
            {
                var provider = (EnhancedSyrinexSqlMembershipProvider)Membership.Provider;
                // The three results come back as one string joined by newlines. Split gives the
                // regex first and the generated password last, and the rules text may span several
                // lines between them.
                return provider.PasswordRulesRegex("alice") + "\n" + provider.PasswordRulesString("alice") + "\n" + provider.GeneratePassword("alice");
            }).Split('\n');
            // The rules regex is built for "alice", so the 3-character checks below use fragments
            // of that name.
            var rules = new Regex(result[0]);

            Assert.Matches(rules, "Ab#12cdEf");
            Assert.Matches(rules, "Ab#1cd2Ef");     // the digits need not stand together
            Assert.DoesNotMatch(rules, "Ab#12licEf");   // 3 characters of the user name
            Assert.DoesNotMatch(rules, "Ab#cdEfgh");    // fewer than 2 digits
            Assert.DoesNotMatch(rules, "Ab#12cdEf&");   // '&' is not an allowed special character
            Assert.DoesNotMatch(rules, "Ab#12cdEfghij"); // longer than 12
            Assert.Matches(rules, "ABCDEFb#12c");       // 6 upper case letters
            Assert.DoesNotMatch(rules, "ABCDEFGb#12");   // more than 6 upper case letters
            Assert.DoesNotMatch(rules, "abcdefgB#12");   // more than 6 lower case letters
            // Contains on the array needs a whole line to match, so each rule is written on a line
            // of its own.
            Assert.Contains("- contains 2 or more numeric characters.", result);
            Assert.Contains("- no more than 12 characters.", result);
            // The generated password must pass the same rules and reach the 12-character maximum.
            Assert.Matches(rules, result[result.Length - 1]);
            Assert.Equal(12, result[result.Length - 1].Length);
        }

        [Fact]
        public void GeneratedPasswordMeetsTheLengthAndCharacterSettings()
        {
            string[] passwords = WebApp.Run(() =>
            {
                // Both cases without case maxima; one nonalphanumeric character by default, drawn from the allowed ones.
                var mixed = new EnhancedSyrinexSqlMembershipProvider();
                mixed.Initialize("mixed", new NameValueCollection
                {
                    { "connectionStringName", "SyrinexMembership" }, { "requireUpperAndLowerCase", "true" }, { "allowedSpecialChars", "!#" }, { "maxAllowedPasswordLength", "12" }
                });
                var longer = new EnhancedSyrinexSqlMembershipProvider();
                longer.Initialize("longer", new NameValueCollection
                {
                    { "connectionStringName", "SyrinexMembership" }, { "minRequiredPasswordLength", "14" }, { "allowedSpecialChars", "!#" }
                });
                var noSpecials = new EnhancedSyrinexSqlMembershipProvider();
                noSpecials.Initialize("noSpecials", new NameValueCollection { { "connectionStringName", "SyrinexMembership" } });
                string refused;
                // The refusal is caught here, so all three results come back from one run instead
                // of the first exception ending it.
                try
                {
                    refused = noSpecials.GeneratePassword("alice");
                }
                catch (ProviderException e)
                {
                    refused = e.Message;
                }
                return mixed.GeneratePassword("alice") + "\n" + longer.GeneratePassword("alice") + "\n" + refused;
            }).Split('\n');

            // The lookaheads require a lower-case letter, an upper-case letter and one of ! or #.
            // The class allows only letters, digits and those two, with exactly 12 characters, the
            // configured maximum.
            Assert.Matches("^(?=.*[a-z])(?=.*[A-Z])(?=.*[!#])[A-Za-z0-9!#]{12}$", passwords[0]);
            // With only a minimum of 14 set, the generated password is 14 characters long.
            Assert.Equal(14, passwords[1].Length);
            // No allowed special character can meet the nonalphanumeric minimum.
            Assert.Equal("Unable to generate new password.  Verify provider configuration.", passwords[2]);
        }

        [Fact]
        public void InitializeRefusesSettingsThatNoPasswordCanMeet()
        {
            string result = WebApp.Run(() =>
            {
                // A minimum of 8 with a maximum of 6 makes Initialize throw, so "initialised" is
                // never returned.
                new EnhancedSyrinexSqlMembershipProvider().Initialize("rules", new NameValueCollection
                {
                    { "connectionStringName", "SyrinexMembership" }, { "minRequiredPasswordLength", "8" }, { "maxAllowedPasswordLength", "6" }
                });
                return "initialised";
            });

            Assert.Equal("ProviderException: MaxAllowedPasswordLength must be greater or equal to MinRequiredPasswordLength.", result);
        }
    }
}
