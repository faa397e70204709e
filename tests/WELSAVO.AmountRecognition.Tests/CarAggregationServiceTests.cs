using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Web;
using Syrinex.Direct;
using Syrinex.Direct.Utility;
using WELSAVO.AmountRecognition.CarAggregationService;
using Xunit;
using Service = WELSAVO.AmountRecognition.CarAggregationService.CarAggregationService;

namespace WELSAVO.AmountRecognition.Tests
{
    /// <summary>
    /// xunit creates one fixture for the whole test class and disposes it after the last test. The
    /// StandIn field lets tests script how the host answers.
    /// </summary>
    public sealed class EltalinStandInFixture : IDisposable
    {
        public readonly EltalinServiceStandIn.EltalinService StandIn = new EltalinServiceStandIn.EltalinService();
        ServiceHost _host;

        public EltalinStandInFixture()
        {
            // Mono: System.Web swaps in its own configuration system when HttpRuntime starts, which reads no
            // appSettings in xunit's test AppDomain; the test keeps the client one (the program runs in the default domain).
            var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            // Reading AppSettings first makes the client configuration system load, so that is the
            // system saved here. If the private field is absent, both this line and the restore
            // step do nothing.
            var original = ConfigurationManager.AppSettings == null ? null : configSystem?.GetValue(null);
            // This first touch of HttpRuntime.Cache starts HttpRuntime. Removing the key also
            // clears any session left behind.
            HttpRuntime.Cache.Remove("IxvivikSession");
            configSystem?.SetValue(null, original);
            Start();
        }

        /// <summary>
        /// Start is public so a test can bring the host back after Dispose. Each call replaces
        /// _host with a new host.
        /// </summary>
        public void Start()
        {
            _host = EltalinServiceStandIn.EltalinService.Start(StandIn, "http://127.0.0.1:19889/EltalinService");
        }

        public void Dispose()
        {
            _host.Close();
        }
    }

    // App.config: UseEltalinAnywhere=true, the stand-in on 127.0.0.1:19889, the service on net.tcp 127.0.0.1:19888.
    public class CarAggregationServiceTests : IClassFixture<EltalinStandInFixture>, IDisposable
    {
        readonly EltalinStandInFixture _fixture;

        public CarAggregationServiceTests(EltalinStandInFixture fixture)
        {
            _fixture = fixture;
        }

        public void Dispose()
        {
            // Eviction closes the cached session; _closing stays set after CloseConneciton for the process.
            HttpRuntime.Cache.Remove("IxvivikSession");
            SetStatic("_closing", false);
        }

        static void SetStatic(string name, object value)
        {
            // If the field is renamed, GetField returns null and this line throws
            // NullReferenceException.
            typeof(Service).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        static EltalinRequestBase Request(string itemId, string amount, string imageText)
        {
            // An empty imageText gives a zero-length image, which
            // GetCarResults_RemoteErrorCode_ReturnsNull uses to get a null result.
            var image = Encoding.ASCII.GetBytes(imageText);
            return new EltalinRequestBase
            {
                ItemId = itemId, DocName = itemId, Image = image, ImageLength = (uint)image.Length, Micr = "T123456789T 00012345678O 1001",
                Amount = amount, InputChannel = DirectClientApplication.CodelineApp, ProfileName = "Teller"
            };
        }

        [Fact]
        public void GetCarResults_RemotePath_RetriesTheHealthCheckThenMapsTheValidation()
        {
            // The host reports not connected for one health check. After the call the counter is
            // expected to read -1, which shows the service retried past that check.
            _fixture.StandIn.HealthChecksBeforeConnected = 1;

            var results = new Service().GetCarResults(Request("item-1", "125.40", "II* cheque $125.40"));

            Assert.Equal(-1, _fixture.StandIn.HealthChecksBeforeConnected);
            Assert.Equal("item-1", results.Id);
            Assert.Equal("Teller", results.EngineName);
            Assert.Equal("125.40", results.Amount.Value);
            Assert.True(results.Amount.Passed);
            // The field names must come back in this order.
            Assert.Equal(new[] { "Discrepancy", "Date" }, results.Fields.Select(f => f.Name));
        }

        [Fact]
        public void GetCarResults_RemoteErrorCode_ReturnsNull()
        {
            Assert.Null(new Service().GetCarResults(Request("item-2", "10.00", "")));
        }

        [Fact]
        public void GetCarResults_RemoteServiceDown_FailsAtOnceInsteadOfWaitingForTheTimeout()
        {
            // This closes the shared host. The finally block restarts it so the later tests in the
            // class still have a host to reach.
            _fixture.Dispose();
            try
            {
                var watch = Stopwatch.StartNew();
                Assert.Null(new Service().GetCarResults(Request("item-5", "3.00", "II* $3.00")));
                // A result well under 60 seconds shows the call failed without waiting for a
                // transport timeout.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60));
            }
            finally
            {
                _fixture.Start();
            }
        }

        [Fact]
        public void Session_IsCachedAndReused_ReopenedAfterEviction_NotAfterClose()
        {
            var service = new Service();
            var first = service.Session;
            // Two separate Service instances get the same session through the cache.
            Assert.Same(first, new Service().Session);

            HttpRuntime.Cache.Remove("IxvivikSession");
            // After eviction, the next read opens a new session.
            Assert.NotSame(first, service.Session);

            // After CloseConneciton, the call returns null. Even after eviction no session is
            // reopened, because _closing stays set until Dispose clears it.
            service.CloseConneciton();
            Assert.Null(service.GetCarResults(Request("item-4", "1.00", "II* $1.00")));
            HttpRuntime.Cache.Remove("IxvivikSession");
            Assert.Null(service.Session);
        }

        [Fact]
        public void GetCarResults_EnginePath_ThroughTheOrbocapiEngine()
        {
            var service = new Service();
            // As UseEltalinAnywhere=false would set it (Mono keeps appSettings read-only): the orbocapi stand-in on CarServer.
            SetStatic("_useEltalinAnywhere", false);
            try
            {
                var results = service.GetCarResults(Request("17", "42.50", "II* cheque $42.50"));
                Assert.Equal("42.50", results.Amount.Value);
                // The engine path also leaves an IxvivikSession in the cache, which the finally
                // block removes.
                Assert.IsType<IxvivikSession>(HttpRuntime.Cache["IxvivikSession"]);
            }
            finally
            {
                HttpRuntime.Cache.Remove("IxvivikSession");
                // Restoring the flag in finally keeps a failed assertion from switching the later
                // tests onto the engine path.
                SetStatic("_useEltalinAnywhere", true);
            }
        }

        [Fact]
        public void GetCarResults_FromANetTcpChannelFactoryClient()
        {
            // The logic object is stopped in finally whether or not the channel call succeeds.
            var logic = new CarAggregationServiceLogic();
            try
            {
                // 005's channel when its configuration names no CarAggregationServiceEndpoint (CAR server 127.0.0.1).
                var channel = new ChannelFactory<ICarAggregationService>(new NetTcpBinding(SecurityMode.Transport, false),
                    new EndpointAddress("net.tcp://127.0.0.1:19888/CarAggregationService/Tcp.svc")) { Endpoint = { Binding = { SendTimeout = new TimeSpan(0, 5, 0) } } }.CreateChannel();
                // The call uses net.tcp with transport security and a five-minute send timeout.
                var results = channel.GetCarResults(Request("item-3", "77.00", "II* $77.00"));
                Assert.Equal("77.00", results.Amount.Value);
                ((ICommunicationObject)channel).Close();
            }
            finally
            {
                logic.Stop();
            }
        }
    }
}
