// Stand-in for xsp4, Mono's stand-alone ASP.NET web server: Debian 12's mono-xsp4 4.2 does not start on its Mono 6.8
// (TypeLoadException for Mono.Security.Protocol.Tls.PrivateKeySelectionCallback). Plain: it takes the xsp4 options
// that the README uses (--root DIR, --address ADDR, --port N, --nonstop), creates the ASP.NET application "/" over
// the root as xsp4 does (ApplicationHost.CreateApplicationHost) and serves HTTP on that address through HttpListener,
// handing each request to HttpRuntime.ProcessRequest, until Enter is pressed (or for ever with --nonstop).
// It puts its own exe into the root's bin/, where the application domain loads it from. No TLS, no virtual paths
// other than "/", no default documents.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Xsp4StandIn
{
    public static class Program
    {
        private static AppHost _host;

        public static int Main(string[] args)
        {
            string root = Directory.GetCurrentDirectory(), address = "127.0.0.1";
            int port = 8080;
            bool nonstop = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--nonstop") nonstop = true;
                else if (i + 1 < args.Length && args[i] == "--root") root = args[++i];
                else if (i + 1 < args.Length && args[i] == "--address") address = args[++i];
                else if (i + 1 < args.Length && args[i] == "--port" && int.TryParse(args[i + 1], out port)) i++;
                else
                {
                    Console.Error.WriteLine("Usage: xsp4-standin [--root DIR] [--address ADDR] [--port N] [--nonstop]");
                    return 1;
                }
            }
            root = Path.GetFullPath(root);
            // The application domain loads this host from the root's bin/, as it loads the site's own assemblies.
            string bin = Path.Combine(root, "bin", Path.GetFileName(typeof(AppHost).Assembly.Location));
            Directory.CreateDirectory(Path.GetDirectoryName(bin));
            File.Copy(typeof(AppHost).Assembly.Location, bin, true);
            _host = CreateHost(root);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://" + address + ":" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(root, new Exchange(context)));
                }
            }) { IsBackground = true }.Start();
            Console.WriteLine("Listening on address: " + address);
            Console.WriteLine("Root directory: " + root);
            Console.WriteLine("Listening on port: " + port + " (non-secure)");
            Console.WriteLine(nonstop ? "Running until stopped." : "Hit Return to stop the server.");
            if (nonstop) Thread.Sleep(Timeout.Infinite);
            else Console.ReadLine();
            listener.Stop();
            return 0;
        }

        private static AppHost CreateHost(string root)
        {
            return (AppHost)ApplicationHost.CreateApplicationHost(typeof(AppHost), "/", root);
        }

        private static void Serve(string root, Exchange exchange)
        {
            try
            {
                try { _host.Process(exchange); }
                catch (AppDomainUnloadedException)
                {
                    // ASP.NET unloads its domain when web.config or bin/ changes; a new one serves from then on.
                    _host = CreateHost(root);
                    _host.Process(exchange);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                exchange.Status(500, "Internal Server Error");
                exchange.End();
            }
        }
    }

    /// <summary>Lives in the ASP.NET application domain and hands requests to its runtime.</summary>
    public class AppHost : MarshalByRefObject
    {
        public void Process(Exchange exchange) { HttpRuntime.ProcessRequest(new WorkerRequest(exchange, exchange.Request)); }

        public override object InitializeLifetimeService() { return null; }
    }

    /// <summary>What the application domain needs of one HTTP request, handed across by value.</summary>
    [Serializable]
    public class Request
    {
        public string Method, RawUrl, Version, RemoteAddress, LocalAddress;
        public int RemotePort, LocalPort;
        public string[][] Headers;
        public byte[] Body;
    }

    /// <summary>One HTTP request and its response, in the listener's domain; called across from the application's.</summary>
    public class Exchange : MarshalByRefObject
    {
        private readonly HttpListenerResponse _response;
        public readonly Request Request;

        public Exchange(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            _response = context.Response;
            var body = new MemoryStream();
            request.InputStream.CopyTo(body);
            Request = new Request
            {
                Method = request.HttpMethod, RawUrl = request.RawUrl, Version = "HTTP/" + request.ProtocolVersion,
                RemoteAddress = request.RemoteEndPoint.Address.ToString(), RemotePort = request.RemoteEndPoint.Port,
                LocalAddress = request.LocalEndPoint.Address.ToString(), LocalPort = request.LocalEndPoint.Port,
                Headers = request.Headers.AllKeys.Select(name => new[] { name, request.Headers[name] }).ToArray(),
                Body = body.ToArray(),
            };
        }

        public void Status(int code, string description)
        {
            _response.StatusCode = code;
            _response.StatusDescription = description;
        }

        public void Header(string name, string value)
        {
            switch (name.ToLowerInvariant())
            {
                case "content-length": _response.ContentLength64 = long.Parse(value); break;
                case "content-type": _response.ContentType = value; break;
                case "transfer-encoding": case "connection": case "keep-alive": break; // HttpListener frames the body
                default: _response.AppendHeader(name, value); break;
            }
        }

        public void Write(byte[] data, int length) { _response.OutputStream.Write(data, 0, length); }

        public void End()
        {
            try { _response.Close(); }
            catch (Exception) { } // the client has gone
        }

        public override object InitializeLifetimeService() { return null; }
    }

    /// <summary>What ASP.NET asks of its web server for one request, answered from and to the exchange.</summary>
    public class WorkerRequest : SimpleWorkerRequest
    {
        private readonly Exchange _exchange;
        private readonly Request _request;

        public WorkerRequest(Exchange exchange, Request request)
            : base(Page(request.RawUrl), Query(request.RawUrl), TextWriter.Null)
        {
            _exchange = exchange;
            _request = request;
        }

        private static string Page(string rawUrl) { return Uri.UnescapeDataString(rawUrl.Split('?')[0]).TrimStart('/'); }

        private static string Query(string rawUrl) { int q = rawUrl.IndexOf('?'); return q < 0 ? string.Empty : rawUrl.Substring(q + 1); }

        private string Find(string name) { return _request.Headers.Where(h => string.Equals(h[0], name, StringComparison.OrdinalIgnoreCase)).Select(h => h[1]).FirstOrDefault(); }

        public override string GetHttpVerbName() { return _request.Method; }
        public override string GetHttpVersion() { return _request.Version; }
        public override string GetRawUrl() { return _request.RawUrl; }
        public override string GetRemoteAddress() { return _request.RemoteAddress; }
        public override int GetRemotePort() { return _request.RemotePort; }
        public override string GetLocalAddress() { return _request.LocalAddress; }
        public override int GetLocalPort() { return _request.LocalPort; }
        // A CGI gateway keeps ASP.NET from framing chunks itself: HttpListener frames the body.
        public override string GetServerVariable(string name) { return name == "GATEWAY_INTERFACE" ? "CGI/1.1" : base.GetServerVariable(name); }
        public override string GetKnownRequestHeader(int index) { return Find(GetKnownRequestHeaderName(index)); }
        public override string GetUnknownRequestHeader(string name) { return Find(name); }
        public override string[][] GetUnknownRequestHeaders() { return _request.Headers.Where(h => GetKnownRequestHeaderIndex(h[0]) < 0).ToArray(); }
        public override byte[] GetPreloadedEntityBody() { return _request.Body; }
        public override int GetPreloadedEntityBodyLength() { return _request.Body.Length; }
        public override int GetTotalEntityBodyLength() { return _request.Body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }

        public override void SendStatus(int statusCode, string statusDescription) { _exchange.Status(statusCode, statusDescription); }
        public override void SendKnownResponseHeader(int index, string value) { _exchange.Header(GetKnownResponseHeaderName(index), value); }
        public override void SendUnknownResponseHeader(string name, string value) { _exchange.Header(name, value); }
        public override void SendResponseFromMemory(byte[] data, int length) { if (length > 0) _exchange.Write(data, length); }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                var data = new byte[length < 0 ? file.Length - offset : length];
                file.Seek(offset, SeekOrigin.Begin);
                int read = 0, n;
                while (read < data.Length && (n = file.Read(data, read, data.Length - read)) > 0) read += n;
                SendResponseFromMemory(data, read);
            }
        }

        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { _exchange.End(); }
    }
}
