using System;
using System.Collections.Specialized;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceProcess;
using Syrinex.Direct.Configuration;

namespace Syrinex.Direct.Branch.ClientService
{
    /// <summary>
    /// The client agent, a Windows service (mono-service under Mono): signs in with the credentials
    /// of its config (credentialsConfig/Credentials = "user,password"), runs the ClientUploadManager
    /// over the branch's cache folders and hosts the IRunRepository that the branch client hands its
    /// offline runs to (the service endpoint of its config, else AgentService of BranchSettings.xml).
    /// </summary>
    public class ClientAgentService : ServiceBase
    {
        public const string SectionName = "clientUploadManager";

        public ClientUploadManager Manager { get; private set; }
        private ServiceHost _host;

        public ClientAgentService()
        {
            ServiceName = "Syrinex Direct Client Agent";
        }

        public static void Main(string[] args)
        {
            Run(new ClientAgentService());
        }

        protected override void OnStart(string[] args)
        {
            var credentials = ConfigurationManager.GetSection("credentialsConfig") as NameValueCollection;
            string[] user = credentials["Credentials"].Split(new[] { ',' }, 2);
            Start(BranchConfigurationRepository.ReadInstallSettings(), user[0], user[1]);
        }

        protected override void OnStop()
        {
            Shutdown();
        }

        public void Shutdown()
        {
            Manager.Stop();
            _host.Close();
        }

        /// <summary>
        /// Builds the upload manager as ClientUploadManager.FromAdapter does, with the interval and
        /// delays of the clientUploadManager section when the config has one, opens the
        /// IRunRepository host and starts the upload timer.
        /// </summary>
        public void Start(BranchClientInstallSettings settings, string userName, string password)
        {
            CaptureEngineAdapter adapter = CaptureEngineAdapter.FromInstallSettings(settings);
            adapter.Username = userName;
            adapter.Password = password;
            var branchConfig = new BranchConfigurationRepository(adapter, settings);
            branchConfig.PopulateConfigurations();
            adapter.NoSslPort = branchConfig.BranchConfig.BranchProfile.CaptureEngineConfiguration.NoSslPort;
            var repository = new ClientUploadRepository(branchConfig);
            var section = ConfigurationManager.GetSection(SectionName) as ClientUploadManagerConfigurationSection;
            Manager = new ClientUploadManager(section ?? (DepositGateway.Configuration.IClientAgentConfiguration)branchConfig.BranchConfig.BranchProfile.BranchClientSettings.AgentSettings,
                repository, settings, branchConfig.BranchConfig.DeviceConfiguration.EnableDataProtection);
            Manager.TempStorageList = new Client.TemporaryStorageList(repository.Cache);
            ClientUploadManager.SetStatics(branchConfig.BranchConfig.DirectConfig);

            _host = new ServiceHost(new ClientRunRepositoryService(Manager, repository.Cache));
            if (_host.Description.Endpoints.Count == 0)
                _host.AddServiceEndpoint(typeof(IRunRepository), settings.AgentService.CreateBinding(), settings.AgentService.Url);
            var inspector = new DispatchCredentialInspector(new BranchGateKeeper(adapter) { CacheDirectory = settings.ConfigurationPath }, Manager);
            foreach (ServiceEndpoint endpoint in _host.Description.Endpoints)
                endpoint.Behaviors.Add(new CredentialInspectorBehavior(inspector));
            _host.Open();
            Manager.Start();
        }

        /// <summary>Checks the branch user's credential headers of every call to the agent.</summary>
        private class CredentialInspectorBehavior : IEndpointBehavior
        {
            private readonly DispatchCredentialInspector _inspector;

            public CredentialInspectorBehavior(DispatchCredentialInspector inspector)
            {
                _inspector = inspector;
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
            {
                endpointDispatcher.DispatchRuntime.MessageInspectors.Add(_inspector);
            }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
            public void Validate(ServiceEndpoint endpoint) { }
        }
    }
}
