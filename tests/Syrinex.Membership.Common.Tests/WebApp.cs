using System;
using System.IO;
using System.Web.Hosting;

namespace Syrinex.Membership.Common.Tests
{
    /// <summary>
    /// Runs code inside an ASP.NET application domain whose root holds the part's web.config and page and whose bin/
    /// holds the built assemblies, so the providers are created and initialised from the web.config as a web server's
    /// ASP.NET does. What the code returns, or the type and message of what it throws, comes back as text.
    /// </summary>
    public class WebApp : MarshalByRefObject
    {
        private static readonly Lazy<WebApp> Host = new Lazy<WebApp>(() =>
        {
            string root = MakeSite(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site"));
            return (WebApp)ApplicationHost.CreateApplicationHost(typeof(WebApp), "/", root);
        });

        /// <summary>Lays out the site in the folder: the part's web.config and page, and the built assemblies in bin/.</summary>
        public static string MakeSite(string root)
        {
            string source = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            foreach (string file in new[] { "web.config", "Default.aspx" })
                File.Copy(Path.Combine(source, file), Path.Combine(root, file), true);
            foreach (string dll in Directory.GetFiles(source, "*.dll"))
                File.Copy(dll, Path.Combine(root, "bin", Path.GetFileName(dll)), true);
            return root;
        }

        public static string Run(Func<string> code)
        {
            return Host.Value.Call(code);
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
