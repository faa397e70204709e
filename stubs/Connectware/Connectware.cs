// Stand-in for the Connectware online service that 012's memo posting calls (MemoPostConnectware posts a deposit item,
// ConnectwareController changes the service password), which is not here: one HTTP listener on loopback that answers
// each posted request from what it was sent. The request is an MtvnSvcReq (namespace mtvnCWSvcReq) whose MsgData holds
// the service's data (DPOnlnDolrReqData, SZChgPwdReqData); the answer is
// <CWSvcRes xmlns="mtvnCWSvcRes"><MsgUUID>(the request's)</MsgUUID><Res xmlns="(the data's namespace, ReqData made
// ResData)"><ErrCde/><ErrResnCde/>(an ApplMsg for each fault)</Res></CWSvcRes>.
// - ErrCde 0 when the request signs on (UsrID and Pwd) and gives what its service needs: for DPOnlnDolr the account
//   (E20007) and a number as the amount (E20011), for SZChgPwd a new password (E300205) other than Pwd.
// - Else ErrCde and ErrResnCde are 1 and each fault is an ApplMsg naming the element.
// Start: `Connectware.exe <prefix>` (e.g. http://127.0.0.1:8092/, the appSetting MemoPostConnectwareHostUrl); each
// post is written to the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Connectware
{
    public sealed class ConnectwareServer : IDisposable
    {
        private static readonly XNamespace Request = "mtvnCWSvcReq", Response = "mtvnCWSvcRes";
        private readonly HttpListener _listener = new HttpListener();

        public ConnectwareServer(string prefix)
        {
            _listener.Prefixes.Add(prefix);
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Connectware.exe <prefix, e.g. http://127.0.0.1:8092/>");
                Environment.Exit(1);
            }
            using (var server = new ConnectwareServer(args[0]))
            {
                server.Start();
                Console.WriteLine("Connectware stand-in listening on " + args[0]);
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

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    byte[] reply = Encoding.UTF8.GetBytes(Answer(XDocument.Parse(body).Root).ToString(SaveOptions.DisableFormatting));
                    context.Response.ContentType = "text/xml";
                    context.Response.ContentLength64 = reply.Length;
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                    context.Response.StatusCode = 400;
                }
                context.Response.Close();
            }
        }

        /// <summary>The answer to one request, from what it holds.</summary>
        public static XElement Answer(XElement request)
        {
            XElement data = request.Element(Request + "Svc")?.Element(Request + "MsgData")?.Elements().FirstOrDefault();
            XElement auth = request.Element(Request + "Svc")?.Element(Request + "Security")?.Element(Request + "BasicAuth");
            string service = (string)request.Element(Request + "Svc")?.Element(Request + "SvcParms")?.Element(Request + "SvcID") ?? string.Empty;
            string Value(XElement parent, XNamespace ns, string name) => ((string)parent?.Element(ns + name) ?? string.Empty).Trim();
            XNamespace dataNs = data?.Name.Namespace ?? XNamespace.None;

            var faults = new List<string>();
            foreach (string name in new[] { "UsrID", "Pwd" })
                if (Value(auth, Request, name).Length == 0)
                    faults.Add(name + " is missing");
            if (service == "DPOnlnDolr")
            {
                if (Value(data, dataNs, "E20007").Length == 0)
                    faults.Add("E20007 (account) is missing");
                if (!decimal.TryParse(Value(data, dataNs, "E20011"), NumberStyles.Number, CultureInfo.InvariantCulture, out _))
                    faults.Add("E20011 (amount) is not a number");
            }
            else if (service == "SZChgPwd")
            {
                string password = Value(data, dataNs, "E300205");
                if (password.Length == 0 || password == Value(auth, Request, "Pwd"))
                    faults.Add("E300205 (new password) is missing or unchanged");
            }

            string code = faults.Count == 0 ? "0" : "1";
            XNamespace resNs = dataNs.NamespaceName.Replace("ReqData", "ResData");
            Console.WriteLine("{0} {1} {2} {3}: ErrCde {4} {5}", DateTime.Now.ToString("s"), service, (string)request.Element(Request + "MsgUUID"),
                Value(data, dataNs, "E20007") + " " + Value(data, dataNs, "E20011"), code, string.Join("; ", faults));
            return new XElement(Response + "CWSvcRes",
                new XElement(Response + "MsgUUID", (string)request.Element(Request + "MsgUUID")),
                new XElement(resNs + "Res",
                    new XElement(resNs + "ErrCde", code),
                    new XElement(resNs + "ErrResnCde", code),
                    faults.Select((f, i) => new XElement(resNs + "ApplMsg",
                        new XElement(resNs + "ApplMsgNbr", i + 1),
                        new XElement(resNs + "ApplMsgApplId", (string)request.Element(Request + "Svc")?.Element(Request + "SvcParms")?.Element(Request + "ApplID")),
                        new XElement(resNs + "ApplMsgTxt", f)))));
        }
    }
}
