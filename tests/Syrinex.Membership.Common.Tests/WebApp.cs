using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace Syrinex.Membership.Common.Tests
{
    /// <summary>
    /// Runs code inside an ASP.NET application domain whose root holds the part's web.config and page and whose bin/
    /// holds the built assemblies (Debian's xsp4 4.2 does not start on Mono 6.8), so the page runs and the providers
    /// are created and initialised from the web.config as a web server's ASP.NET does. What the code returns, or the
    /// type and message of what it throws, comes back as text.
    /// </summary>
    public class WebApp : MarshalByRefObject
    {
        private static readonly Lazy<WebApp> Host = new Lazy<WebApp>(() =>
        {
            string source = AppDomain.CurrentDomain.BaseDirectory;
            string root = Path.Combine(source, "site");
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            foreach (string file in new[] { "web.config", "Default.aspx" })
                File.Copy(Path.Combine(source, file), Path.Combine(root, file), true);
            foreach (string dll in Directory.GetFiles(source, "*.dll"))
                File.Copy(dll, Path.Combine(root, "bin", Path.GetFileName(dll)), true);
            return (WebApp)ApplicationHost.CreateApplicationHost(typeof(WebApp), "/", root);
        });

        public static string Run(Func<string> code)
        {
            return Host.Value.Call(code);
        }

        /// <summary>Answers a GET request for the page, as a web server hands it to ASP.NET.</summary>
        public static string Get(string page)
        {
            return Host.Value.Answer(page);
        }

        public string Answer(string page)
        {
            var response = new StringWriter();
            HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, string.Empty, response));
            return response.ToString();
        }

        public string Call(Func<string> code)
        {
            try
            {
                return code();
            }
            catch (Exception e)
            {
                return e.GetType().Name + ": " + e.Message;
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
