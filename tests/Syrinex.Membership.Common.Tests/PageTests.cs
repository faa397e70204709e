/*
 * Builds a fresh site folder with WebApp.MakeSite, serves it through Xsp4Site and fetches
 * Default.aspx over HTTP. It then checks that the page names the configured membership, role and
 * profile providers and shows a password rule and a generated password. The WebClient's proxy is
 * cleared so the request goes straight to the local server.
 */
using System;
using System.IO;
using System.Net;
using Syrinex.Tests.Shared;
using Xunit;

namespace Syrinex.Membership.Common.Tests
{
    public class PageTests
    {
        /// <summary>The part's site served over HTTP by the xsp4 stand-in (stubs/Xsp4), started as its own process.</summary>
        [Fact]
        public void PageShowsTheRegisteredProvidersAndTheirPasswordRules()
        {
            string site = WebApp.MakeSite(Path.Combine(Path.GetTempPath(), "membership-" + Guid.NewGuid().ToString("N")));
            using (var server = new Xsp4Site(site))
            {
                string page = new WebClient { Proxy = null }.DownloadString(server.Url("Default.aspx"));

                Assert.Contains("Membership provider: SyrinexMembershipProvider; role provider: SyrinexRoleProvider;", page);
                Assert.Contains("profile provider: SearchableProfileProvider", page);
                // The page sends the quotes around the characters HTML-encoded as &#39;, so the
                // assertion compares them in that form.
                Assert.Contains("- contains 1 or more of the following characters &#39;!#$%*&#39;.", page);
                // The pattern allows exactly twelve characters between the label and the closing
                // paragraph tag, so it checks the generated password's length.
                Assert.Matches("Generated password: .{12}</p>", page);
            }
        }
    }
}
