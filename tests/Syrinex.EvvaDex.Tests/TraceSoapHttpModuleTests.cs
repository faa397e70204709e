/*
 * Builds a throwaway ASP.NET site in a temp folder. The site holds the module's assembly in bin,
 * an echo handler, and the shipped web.config with its TraceSoapFolder setting pointed at a trace
 * subfolder. The test serves the site with Xsp4Site and posts to it over HTTP. A request carrying
 * a SOAPAction header must leave exactly one request file and one response file, each named after
 * the handler path and the action's last segment. A request without the header must add nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Syrinex.Tests.Shared;
using System.Xml.Linq;
using Xunit;

namespace Syrinex.EvvaDex.Tests
{
    /// <summary>
    /// Runs the module in an ASP.NET application with the web.config that 002 ships, served over HTTP by the xsp4
    /// stand-in (stubs/Xsp4; Debian's xsp4 4.2 does not start on Mono 6.8) started as its own process.
    /// </summary>
    public class TraceSoapHttpModuleTests
    {
        /// <summary>
        /// ASP.NET compiles this .ashx source on first request. It wraps the raw request body in
        /// echo elements, so the expected response follows directly from the posted text.
        /// </summary>
        private const string Handler =
            "<%@ WebHandler Language=\"C#\" Class=\"Echo\" %>\n" +
            "using System.Web;\n" +
            "public class Echo : IHttpHandler {\n" +
            "  public bool IsReusable { get { return true; } }\n" +
            "  public void ProcessRequest(HttpContext c) { c.Response.ContentType = \"text/xml\";\n" +
            "    c.Response.Write(\"<echo>\" + new System.IO.StreamReader(c.Request.InputStream).ReadToEnd() + \"</echo>\"); }\n" +
            "}\n";

        [Fact]
        public void SoapRequestLeavesRequestAndResponseFiles()
        {
            string site = Path.Combine(Path.GetTempPath(), "tracesoap-" + Guid.NewGuid().ToString("N"));
            string traceFolder = Path.Combine(site, "trace");
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            string module = typeof(TraceSoapHttpModule).Assembly.Location;
            File.Copy(module, Path.Combine(site, "bin", Path.GetFileName(module)));
            File.WriteAllText(Path.Combine(site, "Echo.ashx"), Handler);
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TraceSoap", "web.config"));
            // Picks the first add element keyed TraceSoapFolder and points it at the trace folder.
            // First throws if the shipped config has no such key, which fails the test before any
            // server starts.
            config.Descendants("add").First(e => (string)e.Attribute("key") == "TraceSoapFolder").SetAttributeValue("value", traceFolder);
            config.Save(Path.Combine(site, "web.config"));

            using (var server = new Xsp4Site(site))
            {
                var client = new WebClient { Proxy = null };
                client.Headers["Content-Type"] = "text/xml";
                // The quoted action urn:test/GetThing must show up as GetThing in the trace file
                // names checked below.
                client.Headers["SOAPAction"] = "\"urn:test/GetThing\"";
                string response = client.UploadString(server.Url("Echo.ashx"), "<soap>ping</soap>");
                Assert.Equal("<echo><soap>ping</soap></echo>", response);

                // Single fails on zero matches and on several, so exactly one request trace must
                // exist.
                string requestFile = Directory.GetFiles(traceFolder, "*.Echo.ashx.GetThing.Request.xml").Single();
                Assert.Equal("<soap>ping</soap>", File.ReadAllText(requestFile));
                string responseFile = Directory.GetFiles(traceFolder, "*.Echo.ashx.GetThing.Response.xml").Single();
                Assert.Equal(response, File.ReadAllText(responseFile));

                // A request without SOAPAction is not traced.
                new WebClient { Proxy = null }.UploadString(server.Url("Echo.ashx"), "<plain/>");
                // Two files are only the SOAP request's pair, so the plain post must have added
                // none.
                Assert.Equal(2, Directory.GetFiles(traceFolder).Length);
            }
        }
    }
}
