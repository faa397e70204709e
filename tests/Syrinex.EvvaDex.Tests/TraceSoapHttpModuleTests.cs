using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Xml.Linq;
using Xunit;

namespace Syrinex.EvvaDex.Tests
{
    /// <summary>
    /// Runs the module in an ASP.NET application hosted in-process (ApplicationHost), with the
    /// web.config that 002 ships; Debian's xsp4 4.2 does not start on Mono 6.8.
    /// </summary>
    public class TraceSoapHttpModuleTests
    {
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
            foreach (var assembly in new[] { typeof(TraceSoapHttpModule).Assembly, typeof(Host).Assembly })
                File.Copy(assembly.Location, Path.Combine(site, "bin", Path.GetFileName(assembly.Location)));
            File.WriteAllText(Path.Combine(site, "Echo.ashx"), Handler);
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TraceSoap", "web.config"));
            config.Descendants("add").First(e => (string)e.Attribute("key") == "TraceSoapFolder").SetAttributeValue("value", traceFolder);
            config.Save(Path.Combine(site, "web.config"));
            try
            {
                var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", site);
                string response = host.Post("Echo.ashx", "\"urn:test/GetThing\"", "<soap>ping</soap>");
                Assert.Equal("<echo><soap>ping</soap></echo>", response);

                string requestFile = Directory.GetFiles(traceFolder, "*.Echo.ashx.GetThing.Request.xml").Single();
                Assert.Equal("<soap>ping</soap>", File.ReadAllText(requestFile));
                string responseFile = Directory.GetFiles(traceFolder, "*.Echo.ashx.GetThing.Response.xml").Single();
                Assert.Equal(response, File.ReadAllText(responseFile));

                // A request without SOAPAction is not traced.
                host.Post("Echo.ashx", null, "<plain/>");
                Assert.Equal(2, Directory.GetFiles(traceFolder).Length);
            }
            finally
            {
                Directory.Delete(site, true);
            }
        }

        public class Host : MarshalByRefObject
        {
            public string Post(string page, string soapAction, string body)
            {
                var output = new StringWriter();
                var request = new SoapWorkerRequest(page, soapAction, Encoding.UTF8.GetBytes(body), output);
                HttpRuntime.ProcessRequest(request);
                request.Done.WaitOne(60000);
                return output.ToString();
            }
        }

        private class SoapWorkerRequest : SimpleWorkerRequest
        {
            private readonly string _soapAction;
            private readonly byte[] _body;
            public readonly ManualResetEvent Done = new ManualResetEvent(false);

            public SoapWorkerRequest(string page, string soapAction, byte[] body, TextWriter output)
                : base(page, null, output)
            {
                _soapAction = soapAction;
                _body = body;
            }

            public override string GetHttpVerbName() { return "POST"; }
            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderContentType) return "text/xml";
                if (index == HeaderContentLength) return _body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }
            public override string GetUnknownRequestHeader(string name) { return name == "SOAPAction" ? _soapAction : null; }
            public override string[][] GetUnknownRequestHeaders()
            {
                return _soapAction == null ? new string[0][] : new[] { new[] { "SOAPAction", _soapAction } };
            }
            public override byte[] GetPreloadedEntityBody() { return _body; }
            public override int GetPreloadedEntityBodyLength() { return _body.Length; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
            public override int GetTotalEntityBodyLength() { return _body.Length; }
            public override void EndOfRequest() { base.EndOfRequest(); Done.Set(); }
        }
    }
}
