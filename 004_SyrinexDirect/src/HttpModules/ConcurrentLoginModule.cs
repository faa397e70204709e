using System;
using System.Configuration;
using System.Net;
using System.Web;
using System.Web.Caching;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Xml;
using System.Web.Security;

namespace Syrinex.Direct.HttpModules
{
    /// <summary>
    /// concurrent login handler
    /// </summary>
    public class ConcurrentLoginModule : IHttpModule
    {
        private static bool _useServiceCache;
        private static string _serviceCacheUrl;
        private static string _serviceNamespace;

        /// <summary>
        /// Initializes static members of the <see cref="ConcurrentLoginModule"/> class.
        /// </summary>
        static ConcurrentLoginModule()
        {
            _useServiceCache = false;
            _serviceCacheUrl = string.Empty;
            _serviceNamespace = string.Empty;

            if (!string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["ConcurrentServiceCacheUrl"]))
            {
                _serviceCacheUrl = ConfigurationManager.AppSettings["ConcurrentServiceCacheUrl"];
                var webClient = new WebClient();
                
                // Checking to see if the ConcurrentServiceCacheUrl is valid.  This is done to protect
                // code from invalid application settings.
                try
                {
                    webClient.UseDefaultCredentials = true;
                    webClient.OpenRead(_serviceCacheUrl);
                }
                catch (Exception ex)
                {
                    _useServiceCache = false;
                    _serviceCacheUrl = string.Empty;
                    
                    ExceptionPolicy.HandleException(
                        new ApplicationException("Unable to enable ConcurrentCacheService.", ex), "WebClient");
                    return;
                }
            }

            if (!string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["ConcurrentServiceCacheNamespace"]))
            {
                _serviceNamespace = ConfigurationManager.AppSettings["ConcurrentServiceCacheNamespace"];
                _useServiceCache = true;
            }

            if (!string.IsNullOrWhiteSpace(_serviceCacheUrl) && string.IsNullOrWhiteSpace(_serviceNamespace))
            {
                _useServiceCache = false;
                ExceptionPolicy.HandleException(
                    new ConfigurationException(string.Format(
                        "Unable to enable ConcurrentCacheService.  URL {0} provided, but no namespace set.", 
                        _serviceCacheUrl)), 
                    "WebClient");
            }
        }

        /// <summary>
        /// Re-does the interface methods.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Used for concurrent login
        /// </summary>
        /// <param name="application"></param>
        public void Init(HttpApplication application)
        {
            application.PostAcquireRequestState += Application_PostAcquireRequestState;
            application.PostMapRequestHandler += Application_PostMapRequestHandler;
        }

        private void Application_PostMapRequestHandler(object source, EventArgs e)
        {
            HttpApplication app = (HttpApplication)source;
            if (app.Context.Handler is System.Web.SessionState.IReadOnlySessionState
                || app.Context.Handler is System.Web.SessionState.IRequiresSessionState)
            {
                return;
            }
            
            app.Context.Handler = new ConcurrentLoginHandler(app.Context.Handler);
        }

        /// <summary>
        /// Application the post acquire request state.
        /// </summary>
        /// <param name="source">Source for this event.</param>
        /// <param name="e">Event args associated with this event.</param>
        private void Application_PostAcquireRequestState(object source, EventArgs e)
        {
            HttpApplication app = (HttpApplication)source;
            TimeSpan timeOut = new TimeSpan(0);
            HttpApplication mySender = (HttpApplication)source;
            HttpContext context = mySender.Context;

            ConcurrentLoginHandler handler = HttpContext.Current.Handler as ConcurrentLoginHandler ;
            if ( handler != null )
            {
                HttpContext.Current.Handler = handler.OriginalHandler ;
            }

            if (context.User.Identity.IsAuthenticated && HttpContext.Current.Session != null)
            {
                if (context.Session["KeyForConcurrency"] == null)
                {
                    string keyCon = HttpContext.Current.User.Identity.Name + "_ConcurrntLoginKey";

                    TimeSpan timeoutDateTime = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                    string value = (Guid.NewGuid()).ToString();
                    AddCacheValue(keyCon, timeoutDateTime, value);
                    HttpContext.Current.Session["KeyForConcurrency"] = keyCon;
                    HttpContext.Current.Session["ValueForConcurrency"] = value.ToString();
                }
            }

            if (HttpContext.Current.Session != null && HttpContext.Current.Session["KeyForConcurrency"] != null)
            {
                string keyConcurrency = HttpContext.Current.Session["KeyForConcurrency"].ToString();
                string cacheValue = GetCacheValue(keyConcurrency);

                if (cacheValue != HttpContext.Current.Session["ValueForConcurrency"].ToString())
                {
                    FormsAuthentication.SignOut();
                    HttpContext.Current.Session.Abandon();
                    string alreadyLoggedInURL = "AlreadyLoggedInURL";
                    if (ConfigurationManager.AppSettings[alreadyLoggedInURL] != null)
                    {
                        HttpContext.Current.Response.Redirect(ConfigurationManager.AppSettings[alreadyLoggedInURL]);
                    }
                    else
                    {
                        FormsAuthentication.RedirectToLoginPage();
                    }
                }
            }
        }

        /// <summary>
        /// Adds the cache value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="timeOut">The time out.</param>
        /// <param name="value">The value.</param>
        private void AddCacheValue(string key, TimeSpan timeOut, string value)
        {
            if (_useServiceCache)
            {
                // Uses external Web Service, ConcurrentService.asmx, to cache values to allow for
                // sharing of data across multiple servers.
                try
                {
                    string returnValue = string.Empty;
                    
                    using (var webClient = new WebClient())
                    {
                        // Uses HTTP Header
                        webClient.Headers.Add(HttpRequestHeader.ContentType, "text/xml");
                        
                        // Uses the default credentials to communncate with the web service.
                        webClient.UseDefaultCredentials = true;
                        
                        // Build the SOAP envelope.
                        var envelope = string.Format("<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><AddCacheValue xmlns=\"{0}\"><key>{1}</key><timeOutInSeconds>{2}</timeOutInSeconds><value>{3}</value></AddCacheValue></soap:Body></soap:Envelope>", _serviceNamespace, key, timeOut.TotalSeconds, value);
                        returnValue = webClient.UploadString(_serviceCacheUrl, envelope);
                    }

                }
                catch (Exception ex)
                {
                    ExceptionPolicy.HandleException(
                        new ApplicationException("ConcurrentCacheService returned an exception adding cache value.", ex), "WebClient");
                }
            }
            else
            {
                // Uses current in-server cache object.
                // Removed first: Mono's cache fails to replace an existing NotRemovable item in place.
                HttpContext.Current.Cache.Remove(key);
                HttpContext.Current.Cache.Insert(key, value, null, Cache.NoAbsoluteExpiration, timeOut, CacheItemPriority.NotRemovable, null);
            }
        }
        
        /// <summary>
        /// Gets the cache value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The cache value</returns>
        private string GetCacheValue(string key)
        {
            if (_useServiceCache)
            {
                // Uses external Web Service, ConcurrentService.asmx, to retrieve cached values to allow for
                // sharing of data across multiple servers.
                try
                {
                    string startValue = string.Empty;
                    using (var webClient = new WebClient())
                    {
                        // Uses HTTP Header
                        webClient.Headers.Add(HttpRequestHeader.ContentType, "text/xml");
                        
                        // Uses the default credentials to communncate with the web service.
                        webClient.UseDefaultCredentials = true;
                        
                        // Build the SOAP envelope.
                        var envelope = string.Format(
                            "<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><GetCacheValue xmlns=\"{0}\"><key>{1}</key></GetCacheValue></soap:Body></soap:Envelope>", 
                            _serviceNamespace, key);
                        startValue = webClient.UploadString(_serviceCacheUrl, envelope);
                    }

                    // Turn the returned XML string into an XML document.
                    var filepath = new XmlDocument();
                    //Mitigate checkmarx vulnerability
                    filepath.XmlResolver = null;
                    filepath.LoadXml(startValue);

                    // 'SelectSingleNode' using an XPath is not possible here as GetCacheValue returns
                    // a simple type instead of nodes, which in turn prevents us from receiving a
                    // namespace for the XML data.  So we instead select the element directly by
                    // ignoring any XML namespace prefixes attached to the element.
                    var startNode = filepath.SelectSingleNode("//*[local-name()='GetCacheValueResult']");

                    if (startNode != null &&  !string.IsNullOrEmpty(startNode.InnerText))
                    {
                        return startNode.InnerText;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionPolicy.HandleException(
                        new ApplicationException("ConcurrentCacheService returned an exception retrieving cache value.", ex), "WebClient");
                }

                return string.Empty;
            }
            else
            {
                // Uses current in-server cache object.
                return HttpContext.Current.Cache[key] as string;
            }
        }
    }
}
