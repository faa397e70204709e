/*
 * Holds basic-auth settings and a request timeout for web-service clients; the timeout defaults to
 * 30 seconds, and setting it to null leaves each client's own timeout in place.
 */
using System;

namespace Syrinex.Direct.DepositGateway.Services.Clients
{
    public class WebServiceClientConfiguration : IClientConfiguration, IClientCredentials
    {
        public string BasicAuthUser { get; set; }
        public string BasicAuthPassword { get; set; }
        public string BasicAuthDomain { get; set; }
        public TimeSpan? WebRequestTimeout { get; set; }

        public WebServiceClientConfiguration() { this.WebRequestTimeout = TimeSpan.FromSeconds(30); }
    }
}
