/*
 * Builds a throwaway ASP.NET site in a temp folder and sends two separate cookie jars at it to
 * check concurrent logins. The site holds the module's assemblies, the shipped web.config, a login
 * page that sets a forms-auth cookie for the user named in the query, and a page with session
 * state on. Both jars log in as the same user. Once the second login has happened, the first jar's
 * next request is redirected to AlreadyLoggedIn.aspx, while the second jar keeps getting 200.
 */
using System;
using System.IO;
using System.Net;
using Syrinex.Tests.Shared;
using Xunit;

namespace Syrinex.Direct.Tests
{
    /// <summary>
    /// Runs the module in an ASP.NET application with the web.config that 004 ships, served by the xsp4 stand-in.
    /// </summary>
    public class ConcurrentLoginModuleTests
    {
        /// <summary>
        /// Each call sends one GET and keeps the site's cookies in the given jar, so a jar acts as
        /// one browser across calls. Auto-redirect is off so that a 302 can be asserted instead of
        /// followed, and the proxy is cleared so the request goes straight to the local server.
        /// </summary>
        private static HttpWebResponse Get(Xsp4Site server, string path, CookieContainer cookies)
        {
            var request = (HttpWebRequest)WebRequest.Create(server.Url(path));
            request.Proxy = null;
            request.CookieContainer = cookies;
            request.AllowAutoRedirect = false;
            return (HttpWebResponse)request.GetResponse();
        }

        [Fact]
        public void SecondLoginOfTheSameUserSendsTheFirstToAlreadyLoggedIn()
        {
            string site = Path.Combine(Path.GetTempPath(), "concurrentlogin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            // The three assemblies go into bin, where ASP.NET loads them, so the module named in
            // web.config can be found.
            foreach (string dll in new[] { "Syrinex.Direct.dll", "Syrinex.EvvaDex.dll", "Microsoft.Practices.EnterpriseLibrary.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dll), Path.Combine(site, "bin", dll));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConcurrentLogin", "web.config"), Path.Combine(site, "web.config"));
            File.WriteAllText(Path.Combine(site, "Login.aspx"),
                "<%@ Page Language=\"C#\" %><% System.Web.Security.FormsAuthentication.SetAuthCookie(Request[\"u\"], false); %>in");
            File.WriteAllText(Path.Combine(site, "Page.aspx"), "<%@ Page Language=\"C#\" EnableSessionState=\"True\" %>ok");

            using (var server = new Xsp4Site(site))
            {
                CookieContainer first = new CookieContainer(), second = new CookieContainer();
                // Only the cookie set by the login matters, so the response is closed at once to
                // free the connection.
                Get(server, "Login.aspx?u=bob", first).Close();
                using (var page = Get(server, "Page.aspx", first))
                    Assert.Equal(HttpStatusCode.OK, page.StatusCode);

                Get(server, "Login.aspx?u=bob", second).Close();
                using (var page = Get(server, "Page.aspx", second))
                    Assert.Equal(HttpStatusCode.OK, page.StatusCode);

                // This check must come after the second jar has logged in. Before that point the
                // same request returned 200.
                using (var page = Get(server, "Page.aspx", first))
                {
                    Assert.Equal(HttpStatusCode.Found, page.StatusCode);
                    Assert.EndsWith("/AlreadyLoggedIn.aspx", page.Headers["Location"]);
                }
                using (var page = Get(server, "Page.aspx", second))
                    Assert.Equal(HttpStatusCode.OK, page.StatusCode);
            }
        }
    }
}
