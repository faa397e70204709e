using System.Linq;
using System.Text;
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
            // The thresholds are copied into the results; ReviewThreshold 100 is checked below.
            var config = new AmountRecognitionConfiguration { ServerName = "localhost", Port = 6000, FailureThreshold = 50, ReviewThreshold = 100 };
            using (var factory = new IxvivikFactory(config))
            {
                IxvivikSession session = factory.Create();
                byte[] image = Encoding.ASCII.GetBytes("II*\0 cheque pay $1,234.56 only");
                // The routing number is read from the field between the T symbols of the MICR
                // line.
                CarLarResults results = ItemAnalyzer.GetCarLarResults("4711", image, session, "T123456789T 55501234U 1001", config);

                Assert.Equal("4711", results.Id);
                Assert.Equal("1234.56", results.Amount.Value);
                Assert.Equal(1234.56, results.Amount.ToCurrency().Value);
                Assert.True(results.Passed);
                Assert.Equal(100, results.ReviewThreshold);
                Assert.Equal("123456789", results.Fields.Single(f => f.Name == "RoutingNumber").Value);

                // With no amount in the image and an empty MICR line, nothing passes and no fields
                // are reported.
                CarLarResults unread = ItemAnalyzer.GetCarLarResults("4712", Encoding.ASCII.GetBytes("no amount"), session, "", config);
                Assert.False(unread.Passed);
                Assert.Empty(unread.Fields);
            }
        }

        [Fact]
        public void FactoryHandsOutTheStubSessionWhenGivenOne()
        {
            var config = new AmountRecognitionConfiguration { FailureThreshold = 101 };
            // The delegate replaces the engine session, so no server is needed.
            using (var factory = new IxvivikFactory(config, () => new IxvivikSessionStub()))
            {
                CarLarResults results = ItemAnalyzer.GetCarLarResults("1", new byte[] { 1 }, factory.Create(), "", config);
                Assert.Equal("1234", results.Amount.Value);
                // With FailureThreshold 101, the stub's read of 1234 does not pass.
                Assert.False(results.Passed);
            }
        }
    }
}
