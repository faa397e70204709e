// Stand-in for the Deposit Gateway's SOAP web services (DGConfig, DGDeposit, DGMessaging and the BranchProxy service),
// which are not in this tree: one HTTP listener on this machine's loopback that answers SOAP 1.1 calls at any path from
// what it was sent and keeps, with no code per service. The operation is the body's first element, "<Verb><Entity>"
// with an optional By.../For... tail ("GetDepositGroupByUser", "TransmitHealthCheckMessage").
// - Transmit/ReTransmit/Add/Register/Update/Save/Set/Log/Remove keep the call's parameters under the entity (the
//   parameter holding an XML document is kept as that document, with a new <Entity>Id unless it has one) and answer "true" (TransmitMessage answers the
//   MessageSubmissionStatus "Sucess").
// - Any other verb reads the kept entries of the entity, or of its shorter names ("BranchMessage", then "Message"; a
//   plural entity reads its singular and answers an array). An entry matches when each leaf parameter that names one
//   of its elements equals it, without regard to case. One entry answers with its elements, an array with the entries
//   themselves; none answers nothing (null). Members of a request object's type answer in its namespace. "...Ids" answers the <Entity>Id values of the matching entries as guids,
//   and GetBranchMessage answers the matching message as its Message. An entry holding one element of its own name is an
//   XML document that the service hands out as it stands, whatever the parameters (BranchProxy's GetBranchConfiguration).
// - A message that answers another (its UpdateId names that message's Id) goes to the gateway, and the message it answers
//   is done: no read serves either of them, so a branch is not handed its own answer or the request it answered.
// Data: `GatewayServer.exe <prefix> [data.xml]` (e.g. http://127.0.0.1:8091/) loads kept entries from the children
// of data.xml's root (each element an entity, in the form the services' XML serializer writes) and saves them back
// there; GET <prefix>kept/<Entity> lists what is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace GatewayServer
{
    public sealed class GatewayServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly string[] StoreVerbs = { "Transmit", "ReTransmit", "Add", "Register", "Update", "Save", "Set", "Log", "Remove" };
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<XElement> _kept = new List<XElement>();
        private readonly string _dataFile;

        public GatewayServer(string prefix, string dataFile = null)
        {
            _dataFile = dataFile;
            if (dataFile != null && File.Exists(dataFile))
                _kept.AddRange(XDocument.Load(dataFile).Root.Elements());
            _listener.Prefixes.Add(prefix);
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: GatewayServer.exe <prefix, e.g. http://127.0.0.1:8091/> [data.xml]");
                Environment.Exit(1);
            }
            using (GatewayServer server = new GatewayServer(args[0], args.Length > 1 ? args[1] : null))
            {
                server.Start();
                Console.WriteLine("Deposit Gateway stand-in listening on " + args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>Keeps an entry (an element named as its entity), as a call or the data file would.</summary>
        public void Keep(XElement entry)
        {
            lock (_kept)
            {
                _kept.Add(new XElement(entry));
                if (_dataFile != null)
                    new XDocument(new XElement("GatewayData", _kept)).Save(_dataFile);
            }
        }

        public List<XElement> Kept(string entity)
        {
            lock (_kept)
                return _kept.Where(e => e.Name.LocalName == entity).Select(e => new XElement(e)).ToList();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string body;
            int status = 200;
            try
            {
                string path = context.Request.Url.AbsolutePath;
                if (context.Request.HttpMethod == "GET" && path.StartsWith("/kept/"))
                    body = new XElement("Kept", Kept(path.Substring(6))).ToString();
                else
                {
                    XElement call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                    body = new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Body", Run(call)))).ToString(SaveOptions.DisableFormatting);
                }
            }
            catch (Exception ex)
            {
                status = 500;
                body = new XElement(Soap + "Envelope", new XElement(Soap + "Body", new XElement(Soap + "Fault",
                    new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message)))).ToString();
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>Runs one call and returns its response element.</summary>
        public XElement Run(XElement call)
        {
            string operation = call.Name.LocalName;
            XNamespace ns = call.Name.Namespace;
            XElement response = new XElement(ns + (operation + "Response"));
            XName result = ns + (operation + "Result");
            Match name = Regex.Match(operation, @"^(?<verb>[A-Z][a-z]+)(?<entity>[A-Z]\w*?)(?:(?:By|For)[A-Z]\w*)?$");
            if (!name.Success)
                throw new NotSupportedException("Unknown operation " + operation);
            string verb = name.Groups["verb"].Value, entity = name.Groups["entity"].Value;
            if (operation.StartsWith("ReTransmit")) { verb = "ReTransmit"; entity = operation.Substring(10); }

            if (StoreVerbs.Contains(verb))
            {
                XElement entry = new XElement(entity, call.Elements().Select(p => p.Elements().Count() == 1 && p.Elements().First().HasElements
                    ? (object)p.Elements().First() : p));
                if (!entry.Descendants().Any(d => d.Name.LocalName == entity + "Id"))
                    entry.Add(new XElement(entity + "Id", Guid.NewGuid()));
                Keep(entry);
                response.Add(new XElement(result, operation == "TransmitMessage" ? "Sucess" : "true"));
                return response;
            }

            // The members of a request or response object stand in that object's namespace: the one the call's
            // parameters use for theirs.
            XNamespace members = call.Elements().SelectMany(p => p.Elements()).Select(e => e.Name.Namespace).FirstOrDefault(n => n != XNamespace.None) ?? ns;
            bool ids = entity.EndsWith("Ids");
            if (ids) entity = entity.Substring(0, entity.Length - 3);
            Dictionary<string, string> filters = call.Descendants().Where(d => !d.HasElements && d.Value.Length > 0)
                .GroupBy(d => d.Name.LocalName.ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First().Value);
            bool many = false;
            List<XElement> found = null;
            foreach (string candidate in ShorterNames(entity))
            {
                found = Matching(candidate, filters);
                if (found.Count == 0 && candidate.EndsWith("s"))
                {
                    found = Matching(candidate.Substring(0, candidate.Length - 1), filters);
                    many = found.Count > 0;
                }
                if (found.Count > 0) { entity = candidate; break; }
            }
            if (ids)
            {
                string last = Regex.Match(entity, "[A-Z][a-z0-9]*$").Value;
                response.Add(new XElement(result, new XElement(members + (last + "Ids"), found.SelectMany(f => f.Descendants())
                    .Where(d => d.Name.LocalName == last + "Id").Select(d => new XElement(members + "guid", d.Value)))));
            }
            else if (found.Count > 0 && operation == "GetBranchMessage")
                response.Add(new XElement(result, new XElement(members + "Message", found[0].Elements().First())));
            else if (found.Count > 0 && IsDocument(found[0]))
                response.Add(new XElement(result, found[0].Elements().Single()));
            else if (many)
                response.Add(new XElement(result, found.Select(f => Renamed(f, ns + f.Name.LocalName))));
            else if (found.Count > 0)
                response.Add(Renamed(found[0], result));
            return response;
        }

        private static IEnumerable<string> ShorterNames(string entity)
        {
            foreach (Match word in Regex.Matches(entity, "[A-Z]"))
                yield return entity.Substring(word.Index);
        }

        private List<XElement> Matching(string entity, Dictionary<string, string> filters)
        {
            HashSet<string> answered;
            lock (_kept)
                answered = new HashSet<string>(_kept.SelectMany(e => e.Descendants()).Where(d => d.Name.LocalName == "UpdateId"
                    && d.Value != Guid.Empty.ToString()).Select(d => d.Value), StringComparer.OrdinalIgnoreCase);
            return Kept(entity).Where(e => !e.Descendants().Any(d => d.Name.LocalName == "UpdateId" || d.Name.LocalName == "Id" && answered.Contains(d.Value)))
                .Where(e => IsDocument(e) || filters.All(f =>
            {
                List<XElement> named = e.Descendants().Where(d => d.Name.LocalName.ToLowerInvariant() == f.Key && !d.HasElements).ToList();
                return named.Count == 0 || named.Any(d => string.Equals(d.Value, f.Value, StringComparison.OrdinalIgnoreCase));
            })).ToList();
        }

        /// <summary>An entry holding one element of its own name: an XML document, which no parameter selects.</summary>
        private static bool IsDocument(XElement entry)
        {
            return entry.Elements().Count() == 1 && entry.Elements().Single().Name.LocalName == entry.Name.LocalName;
        }

        /// <summary>The entry under the given name, its unqualified elements moved into the response's namespace.</summary>
        private static XElement Renamed(XElement entry, XName name)
        {
            XElement copy = new XElement(name, entry.Attributes().Where(a => !a.IsNamespaceDeclaration), entry.Nodes());
            foreach (XElement d in copy.Descendants().Where(d => d.Name.Namespace == XNamespace.None))
                d.Name = name.Namespace + d.Name.LocalName;
            return copy;
        }
    }
}
