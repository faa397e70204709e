/*
 * Builds the IRunRepository for a BranchManager. A client endpoint in the service-model
 * configuration selects the channel setup, and without one the install settings' agent-service
 * binding and URL are used. The result is a SafeRunRepository wrapped by MethodLogger under the
 * name "Agent".
 */
using Syrinex.Direct.Branch.ClientService;
using Syrinex.Direct.Utility;
using System.Configuration;
using System.Linq;
using System.ServiceModel.Configuration;

namespace Syrinex.Direct.Branch
{
    public class SafeRepositoryFactory : IFactory<BranchManager, IRunRepository>
    {
        public IRunRepository Create(BranchManager manager)
        {
            var section = ConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;
            // Matching is by substring, so the first endpoint whose contract contains
            // "IRunRepository" is used.
            var endpoint = section?.Endpoints.OfType<ChannelEndpointElement>().FirstOrDefault(e => e.Contract.Contains("IRunRepository"));

            var factory = section is null || endpoint is null
                ? new ClientServiceChannelFactory(
                    manager,
                    manager.InstallSettings.AgentService.CreateBinding(),
                    manager.InstallSettings.AgentService.Url)
                : new ClientServiceChannelFactory(manager);

            return MethodLogger.Create<IRunRepository>(
                new SafeRunRepository(manager.User, factory),
                "Agent");
        }
    }
}
