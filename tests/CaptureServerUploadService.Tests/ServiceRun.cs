/*
 * Starts the upload service as its own mono-service process under xvfb-run, with a temp root of
 * its own and an in-process GatewayServer on a free loopback port. The constructor starts the
 * gateway, writes Users.xml and the engine settings file, and loads service.config into ExeConfig.
 * Callers then adjust it through SeedGateway and Setting before calling Start. Start saves
 * ExeConfig next to the exe, launches the process and blocks until it reports the engine open.
 * Everything the process prints is collected in one buffer that Output and the WaitFor polls read,
 * and Dispose sends SIGTERM before shutting the gateway.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using Syrinex.Direct.CaptureServer;
using Syrinex.Direct.CaptureServer.Contract;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CaptureServerUploadService.Tests
{
    /// <summary>
    /// The upload service started as the README starts it (mono-service under Xvfb) with its app.config and a
    /// CaptureEngineSettings.xml of its own, against the gateway stand-in on a free loopback port.
    /// </summary>
    public sealed class ServiceRun : IDisposable
    {
        /// <summary>
        /// Both users belong to branch Main with the same password; TellerCredentials signs in as
        /// Teller.
        /// </summary>
        public const string Teller = "teller", Password = "Secret-1", ServiceUser = "captureserver";
        /// <summary>
        /// A Guid in "N" form (32 hex digits, no dashes) keeps each run's files apart from those of
        /// earlier runs.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "uploadservice" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so GatewayUrl is already set when
        /// Local rewrites the templates; ServiceUrl is assigned in the constructor.
        /// </summary>
        public readonly string GatewayUrl = "http://127.0.0.1:" + FreePort() + "/", ServiceUrl;
        public readonly GatewayServer.GatewayServer Gateway;
        public readonly XDocument ExeConfig;
        /// <summary>
        /// Filled from the process's output and error threads and read by Output, so every access
        /// locks it.
        /// </summary>
        private readonly StringBuilder _output = new StringBuilder();
        private Process _process;

        public string Data { get { return Path.Combine(Root, "Data"); } }
        public string Config { get { return Path.Combine(Root, "Config"); } }
        /// <summary>
        /// Overwritten on each Start; the process runs from this same directory.
        /// </summary>
        public string ExeConfigPath { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CaptureServerUploadService.exe.config"); } }

        /// <param name="serviceUrl">Where the service hosts the capture engine (a free port when not given).</param>
        public ServiceRun(BranchApplicationMode mode, string serviceUrl = null)
        {
            // Callers pass a URL when a client configured elsewhere must reach the engine at a
            // fixed address.
            ServiceUrl = serviceUrl ?? "http://127.0.0.1:" + FreePort() + "/CaptureEngine";
            Gateway = new GatewayServer.GatewayServer(GatewayUrl);
            Gateway.Start();
            Directory.CreateDirectory(Config);
            Directory.CreateDirectory(Data);
            var users = new List<CaptureServerUser>
            {
                new CaptureServerUser { Name = Teller, Password = Password, Branch = "Main" },
                new CaptureServerUser { Name = ServiceUser, Password = Password, Branch = "Main" }
            };
            using (var s = File.Create(Path.Combine(Data, "Users.xml")))
                new XmlSerializer(typeof(List<CaptureServerUser>)).Serialize(s, users);

            // Backslashes become slashes so the default path resolves on Linux, and its directory
            // must exist before the write.
            Directory.CreateDirectory(Path.GetDirectoryName(CaptureEngineInstallSettings.DefaultPath.Replace('\\', '/')));
            // With PublicGateway mode the Replace leaves the template as it is; other modes swap
            // in their own name.
            File.WriteAllText(CaptureEngineInstallSettings.DefaultPath.Replace('\\', '/'),
                Local(File.ReadAllText("CaptureEngineSettings.xml")).Replace("PublicGateway", mode.ToString()));
            // Held in memory so Setting can edit it; nothing reaches disk until Start.
            ExeConfig = XDocument.Parse(Local(File.ReadAllText("service.config")));
            Setting("InitializationDelay", "1");
            Setting("HealthCheckInterval", "2");
        }

        private string Local(string text)
        {
            // Each Replace rewrites every occurrence of the template's fixed root, gateway URL and
            // engine URL to this run's values.
            return text.Replace("/var/tmp/SyrinexCaptureServer", Root).Replace("http://127.0.0.1:8091/", GatewayUrl)
                .Replace("http://127.0.0.1:8731/CaptureEngine", ServiceUrl);
        }

        public void Setting(string key, string value)
        {
            // Edits only an existing add entry; an unknown key makes First throw. A call after
            // Start does not reach the running process.
            ExeConfig.Root.Element("appSettings").Elements("add").First(e => (string)e.Attribute("key") == key).SetAttributeValue("value", value);
        }

        /// <summary>The gateway's branch "Main" with its group, institution, profile (engine timers of a second) and configuration zip.</summary>
        public CaptureEngineConfiguration SeedGateway()
        {
            var institution = new Institution { InstitutionId = Guid.NewGuid(), Name = "First Bank" };
            var group = new BranchGroup { BranchGroupId = Guid.NewGuid(), InstitutionId = institution.InstitutionId, Name = "North" };
            var branch = new Branch { BranchId = Guid.NewGuid(), BranchGroupId = group.BranchGroupId, Name = "Main" };
            // Transmission and message timers of 1000 ms and a 60000 ms download interval.
            var engine = new CaptureEngineConfiguration { TransmissionInterval = 1000, MessageInterval = 1000, DownloadInterval = 60000 };
            var profile = new BranchProfile { Name = "Main", LastModifiedDate = DateTime.Now, CaptureEngineConfiguration = engine };
            // Each object is kept as serialized XML, so later changes to these objects, including
            // the returned engine, do not reach the gateway.
            foreach (object o in new object[] { institution, group, branch, profile, new BranchConfiguration { BranchProfile = profile, DefaultBranchName = "Main", LastUpdated = DateTime.Now } })
                Gateway.Keep(XElement.Parse(o.ToXmlElement().OuterXml));
            // Three entries of one byte each (1, 2, 3), which the configuration-zip test reads
            // back.
            var zip = new Hashtable { { "Reports/Client/Daily.rdlc", new byte[] { 1 } }, { "Resources/logo.txt", new byte[] { 2 } }, { "Client.zip", new byte[] { 3 } } };
            Gateway.Keep(new XElement("Configuration", Convert.ToBase64String(ZipFileManager.Zip(zip, false))));
            return engine;
        }

        public void Start()
        {
            ExeConfig.Save(ExeConfigPath);
            // -a makes xvfb-run pick a free display; --no-daemon keeps mono-service in the
            // foreground; -l names the lock file from which Stop reads the service's pid.
            var start = new ProcessStartInfo("xvfb-run", "-a mono-service --no-daemon -l:" + Path.Combine(Root, "service.lock") + " CaptureServerUploadService.exe")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Makes Mono match file paths case-insensitively and accept backslashes.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            _process = Process.Start(start);
            // Handlers are attached before the reads begin so no early line is lost.
            _process.OutputDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.ErrorDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            // Fails the test after 60 s if the service never reports opening.
            WaitFor("CaptureEngineService Open.");
        }

        public string Output
        {
            get { lock (_output) return _output.ToString(); }
        }

        public void WaitFor(string text, int seconds = 60)
        {
            WaitFor(() => Output.Contains(text), seconds, text);
        }

        /// <summary>
        /// Polls every 200 ms; done is checked before the deadline, so it is always tried at least
        /// once, and a timeout fails with the whole output.
        /// </summary>
        public void WaitFor(Func<bool> done, int seconds = 60, string what = "")
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(seconds), "timed out waiting for " + what + "\n" + Output);
                Thread.Sleep(200);
            }
        }

        /// <summary>Where the branch application's client endpoint (App.config) points.</summary>
        public static string BranchEndpoint
        {
            // Reads the first client endpoint from the test assembly's own configuration.
            get { return ((ClientSection)ConfigurationManager.GetSection("system.serviceModel/client")).Endpoints[0].Address.ToString(); }
        }

        /// <summary>The branch application's client of the hosted capture engine.</summary>
        public IBranchCaptureService Branch()
        {
            // Raises the 65536-byte default so large runs and message lists are accepted.
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            // Each call builds a new factory and channel.
            return new ChannelFactory<IBranchCaptureService>(binding, ServiceUrl).CreateChannel();
        }

        public static CaptureEngineUserCredentials TellerCredentials
        {
            get { return new CaptureEngineUserCredentials(Teller, Password, "", ""); }
        }

        /// <summary>Stops the service as the service manager would (SIGTERM to mono-service).</summary>
        public void Stop()
        {
            // The signal goes to the pid mono-service wrote, not to the xvfb-run process held in
            // _process.
            string pid = File.ReadAllText(Path.Combine(Root, "service.lock")).Trim();
            Process.Start("kill", "-TERM " + pid).WaitForExit();
            Assert.True(_process.WaitForExit(40000), "service did not stop\n" + Output);
            _process = null;
        }

        public void Dispose()
        {
            // _process is cleared only when Stop succeeds, so after a failed Stop it still refers
            // to xvfb-run and can be killed.
            if (_process != null)
                try { Stop(); } catch { _process.Kill(); }
            Gateway.Dispose();
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose; the listener is stopped at once so the port can be
            // handed out.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
