/*
 * Tests ClientManager against a local loopback server. The server's handler reads the status and
 * body variables each time a request arrives, so changing them between calls changes what the next
 * download sees. IsConnectRemoteServer downloads the options again, and the result depends on the
 * HTTP status that comes back.
 */
using System;
using System.Text;
using Xunit;

namespace Syrinex.EvvaDex.Tests
{
    public class ClientManagerTests
    {
        private const string Prefix = "http://127.0.0.1:47113/proxy/";

        [Fact]
        public void CurrentDownloadsOptionsFromProxyUrlAndReconnectReloadsThem()
        {
            int status = 200;
            string body = "<ServerCommunicationOptions />";
            string requested = null;
            // The handler records the path of each request so the test can check which file the
            // manager asks for.
            using (new LoopbackServer(Prefix, r => { requested = r.Url.AbsolutePath; return Tuple.Create(status, Encoding.UTF8.GetBytes(body)); }))
            {
                var manager = ClientManager.Current;
                Assert.NotNull(manager.ServerCommunicationOptions);
                // The options file is fetched from the path of the configured proxy address.
                Assert.Equal("/proxy/ServerCommunicationOptions.xml", requested);
                // The file names no proxy, so the address comes from the ProxyUrl setting.
                Assert.Equal(Prefix, manager.ProxyUrl);

                body = "<ServerCommunicationOptions><ProxyUrl>http://127.0.0.1:47113/other/</ProxyUrl></ServerCommunicationOptions>";
                // Reconnecting downloads the file again, so the new ProxyUrl in the body replaces
                // the old options.
                Assert.True(manager.IsConnectRemoteServer());
                Assert.Equal("http://127.0.0.1:47113/other/", manager.ServerCommunicationOptions.ProxyUrl);

                // A missing file counts as reachable and gives default options.
                status = 404;
                Assert.True(manager.IsConnectRemoteServer());
                Assert.Null(manager.ServerCommunicationOptions.ProxyUrl);

                // Any other failure is not a connection.
                status = 500;
                Assert.False(manager.IsConnectRemoteServer());
            }
        }
    }
}
