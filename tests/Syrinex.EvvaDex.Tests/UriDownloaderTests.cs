/*
 * Checks that UriDownloader.Download returns a 70000-byte body intact through both its string and
 * Uri overloads. It covers the loopback server sending the body with a length and sending it
 * chunked. It also checks that the cookie stored in the file named by WININET_COOKIE_FILE is sent
 * as a Cookie header.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace Syrinex.EvvaDex.Tests
{
    public class UriDownloaderTests
    {
        [Fact]
        public void DownloadReadsBodiesWithAndWithoutLengthAndSendsStoredCookies()
        {
            string cookieFile = Path.GetTempFileName();
            // The cookie file line holds the URL prefix for the host and port, then name=value.
            File.WriteAllText(cookieFile, "http://127.0.0.1:47114/ session=abc123\n");
            Environment.SetEnvironmentVariable("WININET_COOKIE_FILE", cookieFile);
            string cookie = null;
            byte[] body = new byte[70000];
            // Seed 1 makes the random body the same on every run.
            new Random(1).NextBytes(body);
            try
            {
                using (var server = new LoopbackServer("http://127.0.0.1:47114/", r => { cookie = r.Headers["Cookie"]; return Tuple.Create(200, body); }))
                {
                    Assert.Equal(body, UriDownloader.Download("http://127.0.0.1:47114/file.bin"));
                    Assert.Contains("session=abc123", cookie);
                    server.Chunked = true;
                    Assert.Equal(body, UriDownloader.Download(new Uri("http://127.0.0.1:47114/file.bin")));
                }
            }
            finally
            {
                // Clears the variable so later tests in the process see no cookie file.
                Environment.SetEnvironmentVariable("WININET_COOKIE_FILE", null);
                File.Delete(cookieFile);
            }
        }
    }
}
