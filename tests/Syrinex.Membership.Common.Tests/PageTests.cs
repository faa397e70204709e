using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
                string page = new WebClient { Proxy = null }.DownloadString($"http://127.0.0.1:{port}/Default.aspx");

                Assert.Contains("Membership provider: SyrinexMembershipProvider; role provider: SyrinexRoleProvider;", page);
                Assert.Contains("profile provider: SearchableProfileProvider", page);
                Assert.Contains("- contains 1 or more of the following characters &#39;!#$%*&#39;.", page);
                Assert.Matches("Generated password: .{12}</p>", page);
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
