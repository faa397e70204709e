/*
 * Builds SOAP client proxies that share one configuration. GetInstance creates the client, groups
 * its connections under the given name, optionally overrides its Url, attaches the process's
 * default network credentials, and applies the configured timeout.
 */
using System;
using System.Net;
using System.Web.Services.Protocols;

namespace Syrinex.Direct.DepositGateway.Services.Clients
{
    public class WebServiceFactory
    {
        IClientConfiguration ApplicationConfig { get; set; }

        public WebServiceFactory(IClientConfiguration config) { this.ApplicationConfig = config; }

        public TClient GetInstance<TClient>(string connectionGroupName) where TClient : SoapHttpClientProtocol, new()
        {
            return this.GetInstance<TClient>(connectionGroupName, string.Empty); 
        }

        /// <summary>
        /// The Url is set before credentials are fetched, because the credential step parses
        /// whichever Url the client ends up with. An empty url keeps the proxy's built-in address.
        /// </summary>
        public TClient GetInstance<TClient>(string connectionGroupName, string url) where TClient : SoapHttpClientProtocol, new()
        {
            TClient svc = new TClient()
            { 
                PreAuthenticate = true,
                UnsafeAuthenticatedConnectionSharing = true,
                ConnectionGroupName = connectionGroupName 
            };

            if (!String.IsNullOrEmpty(url)) 
                svc.Url = url;

            svc.Credentials = GetCredentialCacheFromConfig(svc.Url);
            
            if (this.ApplicationConfig.WebRequestTimeout.HasValue)
                svc.Timeout = (int)this.ApplicationConfig.WebRequestTimeout.Value.TotalMilliseconds;

            return svc;
        }

        /// <summary>
        /// Reads nothing from ApplicationConfig. The Url is only parsed, so a null or malformed Url
        /// throws from the Uri constructor before any credentials are returned.
        /// </summary>
        private ICredentials GetCredentialCacheFromConfig(string url)
        {
            // The default credentials, for the Url only; Mono's CredentialCache refuses to hold them
            // for any scheme, so they are given as they are.
            new Uri(url);
            return CredentialCache.DefaultNetworkCredentials;
        }
    }
}
