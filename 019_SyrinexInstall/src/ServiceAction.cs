using System.Net;

namespace Syrinex.Install
{
    /// <summary>
    /// Represents a pre- or post-upgrade action that needs performed on a server process (appPool or service).
    /// </summary>
    public class ServiceAction
    {
        public ServiceAction()
        {
            // Defaults to the local machine's host name, so actions run locally unless another
            // server is given.
            ServerName = Dns.GetHostName();
            ServiceName = string.Empty;
            // None for both Action and InstallSequence means a new instance does nothing until
            // configured.
            Action = AppPoolOrServiceActions.None;
            InstallSequence = InstallSequence.None;
        }

        public string ServiceName { get; set; }
        public string ServerName { get; set; }
        public AppPoolOrServiceActions Action { get; set; }
        public InstallSequence InstallSequence { get; set; }
    }
}
