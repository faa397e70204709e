/*
 * Checks that CSEVLClnt's Close returns -1 when no log is open, including after Dispose has been
 * called twice.
 */
using Xunit;

namespace EventLogClient.Tests
{
    public class CSEVLClntTests
    {
        [Fact]
        public void CloseWithoutAnOpenLogFails()
        {
            using (var client = new CSEVLClnt())
            {
                Assert.Equal(-1, client.Close());
            }
        }

        [Fact]
        public void DisposeTwiceWithoutANativeClientIsHarmless()
        {
            var client = new CSEVLClnt();
            client.Dispose();
            // The second Dispose must not throw, or the test fails here.
            client.Dispose();
            Assert.Equal(-1, client.Close());
        }
    }
}
