using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Syrinex.Direct.Tests
{
    /// <summary>
    /// Runs the module in an ASP.NET application with the web.config that 004 ships, served by the xsp4 stand-in.
    /// </summary>
    public class ConcurrentLoginModuleTests
    {
        private static HttpWebResponse Get(int port, string path, CookieContainer cookies)
        {
            var request = (HttpWebRequest)WebRequest.Create($"http://127.0.0.1:{port}/{path}");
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
            foreach (string dll in new[] { "Syrinex.Direct.dll", "Syrinex.EvvaDex.dll", "Microsoft.Practices.EnterpriseLibrary.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dll), Path.Combine(site, "bin", dll));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConcurrentLogin", "web.config"), Path.Combine(site, "web.config"));
            File.WriteAllText(Path.Combine(site, "Login.aspx"),
                "<%@ Page Language=\"C#\" %><% System.Web.Security.FormsAuthentication.SetAuthCookie(Request[\"u\"], false); %>in");
            File.WriteAllText(Path.Combine(site, "Page.aspx"), "<%@ Page Language=\"C#\" EnableSessionState=\"True\" %>ok");

            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var server = Process.Start(new ProcessStartInfo("mono",
                $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xsp4-standin.exe")}\" --root \"{site}\" --port {port}")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            try
            {
                string line;
                while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("Listening on port")) { }
                Assert.NotNull(line);

                CookieContainer first = new CookieContainer(), second = new CookieContainer();
                Get(port, "Login.aspx?u=bob", first).Close();
                using (var page = Get(port, "Page.aspx", first))
                    Assert.Equal(HttpStatusCode.OK, page.StatusCode);

                Get(port, "Login.aspx?u=bob", second).Close();
                using (var page = Get(port, "Page.aspx", second))
                    Assert.Equal(HttpStatusCode.OK, page.StatusCode);

                using (var page = Get(port, "Page.aspx", first))
                {
                    Assert.Equal(HttpStatusCode.Found, page.StatusCode);
                    Assert.EndsWith("/AlreadyLoggedIn.aspx", page.Headers["Location"]);
                }
                using (var page = Get(port, "Page.aspx", second))
                    Assert.Equal(HttpStatusCode.OK, page.StatusCode);
            }
            finally
            {
                server.StandardInput.WriteLine();
                if (!server.WaitForExit(10000))
                    server.Kill();
                Directory.Delete(site, true);
            }
        }
    }
}
