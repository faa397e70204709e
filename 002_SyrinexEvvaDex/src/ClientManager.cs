/*
 * Holds one lazily created client-side context that finds and caches the server communication
 * options and the proxy URL, and exposes a few values read from the app settings. The options XML
 * is downloaded once on first access. Under ClickOnce it comes from a versioned folder next to the
 * update location; otherwise it is resolved against the "ProxyUrl" app setting. The proxy URL then
 * prefers the value inside those options and falls back to the app setting, with its host swapped
 * for the deployment host. ApplicationName must be assigned before the options are first read,
 * because it forms part of the download path.
 */
using System;
using System.Net;
using System.Xml;
using System.IO;
using System.Configuration;
using System.Diagnostics;
using System.ComponentModel;
using System.Deployment.Application;
using Syrinex.EvvaDex.Configuration;


namespace Syrinex.EvvaDex
{
    public class ClientManager
    {
        #region fields
        /// <summary>
        /// Backing field for the singleton, created on the first read of Current.
        /// </summary>
        private static ClientManager _current;
        /// <summary>
        /// Stays null until a download succeeds, so a failed fetch is tried again on the next read
        /// of ServerCommunicationOptions.
        /// </summary>
        private ServerCommunicationOptions _serverCommunicationOptions;
        /// <summary>
        /// Cached result of BuildProxyUrl; a null result is not cached, so it is rebuilt on each
        /// read.
        /// </summary>
        private string _proxyUrl;
        private string _serverCommOptionsFileName = "ServerCommunicationOptions.xml";
        private string _applicationName = string.Empty;
        #endregion

        #region constructors
        /// <summary>
        /// Private so that instances come only from Current.
        /// </summary>
        private ClientManager()
        {
        }
        #endregion

        #region properties
        public static ClientManager Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new ClientManager();
                }

                return _current;
            }
        }

        protected string ServerCommOptionsFileName
        {
            get { return _serverCommOptionsFileName; }
        }

        public ServerCommunicationOptions ServerCommunicationOptions
        {
            get
            {
                // Any exception from the fetch is logged and swallowed, so callers get null rather
                // than an exception and must check for it.
                if (_serverCommunicationOptions == null)
                {
                    try
                    {
                        _serverCommunicationOptions = GetServerCommunicationOptions();
                    }
                    catch (Exception ex)
                    {
                        LogError(ex);
                    }
                }

                return _serverCommunicationOptions;
            }
        }

        public string ProxyUrl
        {
            get
            {
                // The first read triggers BuildProxyUrl, which may itself read
                // ServerCommunicationOptions and start the download.
                if (_proxyUrl == null)
                {
                    _proxyUrl = BuildProxyUrl();
                }

                return _proxyUrl;
            }
        }

        public string ApplicationName
        {
            set { _applicationName = value; }
            get { return _applicationName; }
        }

        public string Reporting
        {
            get 
            {
                // Each of these settings properties reads the config on every access and returns
                // null when the key is absent.
                string reporting = ConfigurationManager.AppSettings["Reporting"];

                return reporting;
            }
        }

        public string TransactionDefinition
        {
            get 
            {
                string TransactionDefinition = ConfigurationManager.AppSettings["TransactionDefinition"];

                return TransactionDefinition;
            }
        }

        public string DefaultTransactionDefinition
        {
            get
            {
                string defaultTransactionDefinition = ConfigurationManager.AppSettings["DefaultTransactionDefinition"];

                return defaultTransactionDefinition;
            }
        }
        
        public string DefaultPrimaryColor
        {
            get
            {
                string defonlineprimarycolor = ConfigurationManager.AppSettings["DefaultPrimaryColor"];

                return defonlineprimarycolor;
            }
        }

        public string DefaultAlternativeColor
        {
            get
            {
                string defonlinealternativecolor = ConfigurationManager.AppSettings["DefaultAlternativeColor"];

                return defonlinealternativecolor;
            }
        }

        #endregion

        #region methods
        /// <summary>
        /// Picks the proxy in priority order: a non-empty ProxyUrl from the downloaded options,
        /// then the "ProxyUrl" app setting, then null.
        /// </summary>
        private string BuildProxyUrl()
        {
            if (ServerCommunicationOptions != null && !String.IsNullOrEmpty(ServerCommunicationOptions.ProxyUrl))
            {
                return ServerCommunicationOptions.ProxyUrl;
            }
            else
            {
                string proxyUrl = ConfigurationManager.AppSettings["ProxyUrl"];

                if (!string.IsNullOrEmpty(proxyUrl))
                {
                    // Only the host is replaced below, so the scheme, port and path of the
                    // configured URL are kept.
                    UriBuilder proxyBuilder = new UriBuilder(proxyUrl);

                    try
                    {
                        // Under ClickOnce the proxy is pointed at the host the application was
                        // deployed from. The empty catch below keeps the configured host when
                        // deployment information is unavailable.
                        if (ApplicationDeployment.IsNetworkDeployed)
                        {
                            Uri updateLocation = new Uri(ApplicationDeployment.CurrentDeployment.UpdateLocation.AbsoluteUri);
                            proxyBuilder.Host = updateLocation.Host;
                        }
                    }
                    catch (InvalidDeploymentException)
                    {
                    }

                    return proxyBuilder.Uri.ToString();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Downloads and deserializes the options XML. A 404 yields a default, empty options
        /// object, and any other WebException propagates to the caller.
        /// </summary>
        private ServerCommunicationOptions GetServerCommunicationOptions()
        {
            ServerCommunicationOptions commOptions = new ServerCommunicationOptions();
            // Starts empty so that a 404 falls through to the Length check and returns the default
            // instance.
            byte[] fileData = new byte[0];

            try
            {                
                XmlUrlResolver resolver = new XmlUrlResolver();
                Uri addressUri;
                string address = String.Empty;

                if (ApplicationDeployment.IsNetworkDeployed)
                {
                    addressUri = new Uri(ApplicationDeployment.CurrentDeployment.UpdateLocation.AbsoluteUri);
                    address = String.Format(
                                        @"{0}_{1}_{2}_{3}_{4}\" + ServerCommOptionsFileName,
                                        _applicationName,
                                        ApplicationDeployment.CurrentDeployment.CurrentVersion.Major,
                                        ApplicationDeployment.CurrentDeployment.CurrentVersion.Minor,
                                        ApplicationDeployment.CurrentDeployment.CurrentVersion.Build,
                                        ApplicationDeployment.CurrentDeployment.CurrentVersion.Revision);
                }
                else
                {
                    // Outside ClickOnce the options file is looked up relative to the configured
                    // proxy URL.
                    addressUri = new Uri(ConfigurationManager.AppSettings["ProxyUrl"]);
                    address = ServerCommOptionsFileName;
                }

                // Resolves the relative file name against the base address, as a relative URI
                // reference.
                Uri fileUri = resolver.ResolveUri(addressUri, address);

                fileData = UriDownloader.Download(fileUri);
            }
            catch (WebException ex)
            {
                if (ex.Status == WebExceptionStatus.ProtocolError && 
                    ex.Response is HttpWebResponse &&
                    (ex.Response as HttpWebResponse).StatusCode == HttpStatusCode.NotFound)
                {
                    // HTTP 404: The file does not exist.
                }
                else
                {
                    throw;
                }
            }

            // A zero-length body, whether from a 404 or an empty file, leaves the
            // default-constructed options in place.
            if (fileData.Length != 0)
            {
                System.Xml.Serialization.XmlSerializer xmlser = new System.Xml.Serialization.XmlSerializer(typeof(ServerCommunicationOptions));
                commOptions = (ServerCommunicationOptions)xmlser.Deserialize(new MemoryStream(fileData));
            }

            return commOptions;
        }

        /// <summary>
        /// Writes the message to the Windows event log under source "EvvaDex". Only Win32Exception
        /// is caught; it routes both exceptions to Trace instead.
        /// </summary>
        public void LogError(Exception ex)
        {
            try
            {
                EventLog.WriteEntry("EvvaDex", ex.Message);
            }
            catch (Win32Exception wex)
            {
                Trace.WriteLine("Unexpected error writing message to event log:");
                Trace.WriteLine(wex.ToString());
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Forces a fresh download and replaces the cache on success. Returns true only when no
        /// exception was thrown, so a missing file (404) still counts as connected. On failure the
        /// error is logged and the previous cached options remain.
        /// </summary>
        public bool IsConnectRemoteServer()
        {
            bool IsConnecttRemoteServer = false;

            try
            {
                _serverCommunicationOptions = this.GetServerCommunicationOptions();
                IsConnecttRemoteServer = true;
            }
            catch (WebException wex)
            {
                this.LogError(wex);
            }
            catch (Exception ex)
            {
                this.LogError(ex);
            }

            return IsConnecttRemoteServer;
        }

        #endregion
    }
}
