using Xunit;

namespace Syrinex.Membership.Common.Tests
{
    public class PageTests
    {
        [Fact]
        public void PageShowsTheRegisteredProvidersAndTheirPasswordRules()
        {
            string page = WebApp.Get("Default.aspx");

            Assert.Contains("Membership provider: SyrinexMembershipProvider; role provider: SyrinexRoleProvider;", page);
            Assert.Contains("profile provider: SearchableProfileProvider", page);
            Assert.Contains("- contains 1 or more of the following characters &#39;!#$%*&#39;.", page);
            Assert.Matches("Generated password: .{12}</p>", page);
        }
    }
}
