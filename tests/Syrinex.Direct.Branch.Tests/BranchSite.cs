/*
 * Builds a branch environment for tests on this machine. The static constructor picks two loopback
 * ports once and points the app config's client endpoints, and the first endpoint of its first
 * service, at them. Each instance creates a temporary root with server, data and config folders,
 * writes the Users.xml, BranchConfiguration.xml and Client.zip files the server reads, and hosts
 * CaptureEngineService over the server folder. SignIn and StartAgent share the instance's install
 * settings and record what they create, so Dispose can shut it down, close the host, clear
 * RegistrationManager.ClientRegistration and delete the root. Parallel test runs are disabled for
 * the assembly, so instances run one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading;
using System.Xml.Serialization;
using Syrinex.Direct.Branch.ClientService;
using Syrinex.Direct.CaptureServer;
using Syrinex.Direct.CaptureServer.Contract;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using Xunit;
using BranchConfiguration = Syrinex.Direct.DepositGateway.Configuration.BranchConfiguration;
using DeviceConfiguration = Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Syrinex.Direct.Branch.Tests
{
    /// <summary>
    /// A branch on this machine: the capture server stand-in hosted on 127.0.0.1 over its data
    /// folder, the branch's install folders, and the config's loopback endpoints moved to free ports.
    /// </summary>
    public class BranchSite : IDisposable
    {
        /// <summary>
        /// The constructor writes these two users. The teller may capture, submit and upload, while
        /// the supervisor may capture and change branch. SignIn defaults to the teller, and
        /// StartAgent always uses the teller.
        /// </summary>
        public const string Teller = "teller", TellerPassword = "Teller-1", Supervisor = "supervisor", SupervisorPassword = "Super-1";

        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no dashes, so every instance gets its own
        /// folder under the temp path.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "branch" + Guid.NewGuid().ToString("N"));
        public string ServerFolder { get { return Path.Combine(Root, "server"); } }
        public readonly BranchClientInstallSettings Settings;
        private ServiceHost _server;
        /// <summary>
        /// Managers and agents handed out by this site, released by Dispose in the order they were
        /// created.
        /// </summary>
        private readonly List<IDisposable> _owned = new List<IDisposable>();

        public static readonly string ServerUrl, AgentUrl;

        /// <summary>
        /// Runs once per process, so every instance shares the same two URLs. Client endpoints
        /// named "Agent" get AgentUrl and all other client endpoints get ServerUrl.
        /// </summary>
        static BranchSite()
        {
            ServerUrl = string.Format("http://127.0.0.1:{0}/CaptureEngine", FreePort());
            AgentUrl = string.Format("http://127.0.0.1:{0}/ClientAgent", FreePort());
            foreach (ChannelEndpointElement e in ((ClientSection)ConfigurationManager.GetSection("system.serviceModel/client")).Endpoints)
                e.Address = new Uri(e.Name == "Agent" ? AgentUrl : ServerUrl);
            ((ServicesSection)ConfigurationManager.GetSection("system.serviceModel/services")).Services[0].Endpoints[0].Address = new Uri(AgentUrl);
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose an unused port. The listener is stopped straight
        /// away so the port is free for the host that later uses it.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public BranchSite()
        {
            // CreateDirectory also creates Root, since it creates any missing parent folders.
            Directory.CreateDirectory(ServerFolder);
            // CreateDirectory returns a DirectoryInfo, so FullName yields the absolute path of
            // each new folder.
            Settings = new BranchClientInstallSettings
            {
                DataCachePath = Directory.CreateDirectory(Path.Combine(Root, "data")).FullName,
                ConfigurationPath = Directory.CreateDirectory(Path.Combine(Root, "config")).FullName
            };
            WriteUsers(new CaptureServerUser { Name = Teller, Password = TellerPassword, Email = "teller@example.org", Branch = "Main", Privileges = { "Capture Run_CaptureRun", "Capture Run_SubmitRun", "Client Upload Service_ClientUploadServiceUser" } },
                       new CaptureServerUser { Name = Supervisor, Password = SupervisorPassword, Branch = "Main", Privileges = { "Capture Run_CaptureRun", BranchPrivilege.ChangeBranch } });
            // Tests can call WriteConfiguration again later with another timestamp to present a
            // changed configuration.
            WriteConfiguration(DateTime.Now);
            StartServer();
        }

        /// <summary>
        /// File.Create truncates, so each call replaces the whole user list. It is written as
        /// List&lt;CaptureServerUser&gt;, the same shape ReadUsers expects.
        /// </summary>
        public void WriteUsers(params CaptureServerUser[] users)
        {
            using (var s = File.Create(Path.Combine(ServerFolder, "Users.xml")))
                new XmlSerializer(typeof(List<CaptureServerUser>)).Serialize(s, new List<CaptureServerUser>(users));
        }

        public List<CaptureServerUser> ReadUsers()
        {
            using (var s = File.OpenRead(Path.Combine(ServerFolder, "Users.xml")))
                return (List<CaptureServerUser>)new XmlSerializer(typeof(List<CaptureServerUser>)).Deserialize(s);
        }

        /// <summary>The branch configuration the server hands out; its Reports come in Client.zip.</summary>
        public void WriteConfiguration(DateTime lastUpdated)
        {
            // The profile lists two zip directives, but its embedded zip holds only
            // Templates/Stamp.txt.
            var profile = new BranchProfile();
            profile.BranchClientSettings.ZipFileDirectives.Add(new ZipDirective { Name = "Templates" });
            profile.BranchClientSettings.ZipFileDirectives.Add(new ZipDirective { Name = "Reports" });
            profile.BranchClientSettings.ZipFileBytes = ZipFileManager.Zip(new Hashtable { { "Templates/Stamp.txt", new byte[] { 1, 2 } } }, false);
            var direct = new DirectConfiguration();
            direct.ItemTypes.Add(new CaptureItemType("Check"));
            var config = new BranchConfiguration
            {
                BranchProfile = profile,
                Institution = new LightWeightBranchInstitutionObject { Name = "First Bank" },
                DirectConfig = direct,
                DeviceConfiguration = new DeviceConfiguration(),
                IqaConfiguration = new IqaConfiguration(),
                DisplayConfiguration = new DisplayConfiguration { DisplayConfig = new DisplayConfig() },
                DefaultBranchName = "Main",
                LastUpdated = lastUpdated
            };
            using (var s = File.Create(Path.Combine(ServerFolder, "BranchConfiguration.xml")))
                new XmlSerializer(typeof(BranchConfiguration)).Serialize(s, config);
            // Client.zip holds a single one-byte entry, Reports/Daily.rdl.
            File.WriteAllBytes(Path.Combine(ServerFolder, "Client.zip"), ZipFileManager.Zip(new Hashtable { { "Reports/Daily.rdl", new byte[] { 3 } } }, false));
        }

        public void StartServer()
        {
            // The host is built from one service instance over ServerFolder, so every request is
            // served by the same object.
            _server = new ServiceHost(new CaptureEngineService(ServerFolder), new Uri(ServerUrl));
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            // Raises the string and array quotas to the maximum, so large payloads such as zip
            // byte arrays are not rejected by the binding.
            binding.ReaderQuotas.MaxStringContentLength = binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            _server.AddServiceEndpoint(typeof(IBranchCaptureService), binding, "");
            _server.Open();
        }

        /// <summary>
        /// StartServer can be called again afterwards, since it builds a new host and replaces
        /// _server.
        /// </summary>
        public void StopServer()
        {
            _server.Close();
        }

        public BranchManager SignIn(string user = Teller, string password = TellerPassword)
        {
            var mgr = new BranchManager { InstallSettings = Settings };
            // The manager is recorded before Initialize, so Dispose still releases it if sign-in
            // throws.
            _owned.Add(mgr);
            mgr.Initialize(user, password);
            return mgr;
        }

        public ClientAgentService StartAgent()
        {
            var agent = new ClientAgentService();
            // The agent is recorded only after Start returns, so an agent whose Start throws is
            // not tracked.
            agent.Start(Settings, Teller, TellerPassword);
            _owned.Add(agent);
            return agent;
        }

        /// <summary>
        /// Polls every 50 ms and fails the test with "timed out" once 60 seconds have passed
        /// without done returning true.
        /// </summary>
        public static void WaitFor(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(60), "timed out");
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            foreach (IDisposable d in _owned)
                try { if (d is ClientAgentService a) a.Shutdown(); else d.Dispose(); } catch (Exception) { }
            // If Close throws, for example because the host is already closed or faulted, Abort
            // tears it down instead.
            try { _server.Close(); } catch (Exception) { _server.Abort(); }
            // Resets the static registration so the next site starts without the previous one's
            // client registration.
            RegistrationManager.ClientRegistration = null;
            // An IOException, such as a file still in use, leaves the folder behind instead of
            // failing the test.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
