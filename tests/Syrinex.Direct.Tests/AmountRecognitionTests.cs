/*
 * Checks amount recognition through IxvivikSession: ItemAnalyzer turns an image and a MICR line
 * into CarLarResults, a request can time out while its receive is held back, and IxvivikFactory
 * can hand out a stub session instead. HeldEngine blocks each receive on an event, so the test
 * decides when a result arrives.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Utility;
using Xunit;

namespace Syrinex.Direct.Tests
{
    public class AmountRecognitionTests
    {
        [Fact]
        public void SessionReadsTheAmountAndMicrThroughTheEngineClient()
        {
            var config = new AmountRecognitionConfiguration { ServerName = "localhost", Port = 6000, FailureThreshold = 50, ReviewThreshold = 100 };
            using (var factory = new IxvivikFactory(config))
            {
                IxvivikSession session = factory.Create();
                byte[] image = Encoding.ASCII.GetBytes("II*\0 cheque pay $1,234.56 only");
                // The arguments are id, image bytes, session, MICR line and config; the routing
                // number is expected from between the T markers.
                CarLarResults results = ItemAnalyzer.GetCarLarResults("4711", image, session, "T123456789T 55501234U 1001", config);

                Assert.Equal("4711", results.Id);
                Assert.Equal("1234.56", results.Amount.Value);
                Assert.Equal(1234.56, results.Amount.ToCurrency().Value);
                Assert.True(results.Passed);
                Assert.Equal(100, results.ReviewThreshold);
                Assert.Equal("123456789", results.Fields.Single(f => f.Name == "RoutingNumber").Value);

                // An image with no amount and an empty MICR line must fail and yield no fields.
                CarLarResults unread = ItemAnalyzer.GetCarLarResults("4712", Encoding.ASCII.GetBytes("no amount"), session, "", config);
                Assert.False(unread.Passed);
                Assert.Empty(unread.Fields);
            }
        }

        /// <summary>The engine client, whose receive waits until the test lets it go.</summary>
        private class HeldEngine : IxvivikLib, IOrbocapi
        {
            public readonly ManualResetEvent Release = new ManualResetEvent(false);

            /// <summary>
            /// The explicit interface method waits on Release and then hands over to IxvivikLib's
            /// own receive; only calls through IOrbocapi are held.
            /// </summary>
            int IOrbocapi.orbocar_adv_multi_recv(IntPtr fd, IxvivikAdvres[] icrRes, IxvivikField[] name_buf, int bufsize, ref int num_fields, int mode, int pack)
            {
                Release.WaitOne();
                return orbocar_adv_multi_recv(fd, icrRes, name_buf, bufsize, ref num_fields, mode, pack);
            }
        }

        [Fact]
        public void RequestThatTimedOutIsNotCompletedAgainByItsLateResult()
        {
            var engine = new HeldEngine();
            // The 500 ms timeout expires while the receive is held, so GetResults throws.
            var session = new IxvivikSession(engine) { SetTimeout = 500 };
            session.Open(new AmountRecognitionConfiguration { ServerName = "localhost", Port = 6000 });
            IxvivikRequest request = session.IcrSendWithMicr("4713", Encoding.ASCII.GetBytes("cheque pay $12.50"), 0, "T123456789T 55501234U 1001", "", "");
            Assert.Throws<IxvivikSessionException>(() => session.GetResults(request));

            // The result arrives after the timeout; closing waits for the worker to have read it.
            engine.Release.Set();
            // Dispose runs after the release, and the request must end with no results written and
            // none left pending.
            session.Dispose();
            Assert.Equal(0, session.RequestCount);
            Assert.Null(request.Response.Results);
        }

        [Fact]
        public void FactoryHandsOutTheStubSessionWhenGivenOne()
        {
            var config = new AmountRecognitionConfiguration { FailureThreshold = 101 };
            // The delegate makes the factory create the stub session; under FailureThreshold 101
            // its amount 1234 is read but the result does not pass.
            using (var factory = new IxvivikFactory(config, () => new IxvivikSessionStub()))
            {
                CarLarResults results = ItemAnalyzer.GetCarLarResults("1", new byte[] { 1 }, factory.Create(), "", config);
                Assert.Equal("1234", results.Amount.Value);
                Assert.False(results.Passed);
            }
        }
    }
}
