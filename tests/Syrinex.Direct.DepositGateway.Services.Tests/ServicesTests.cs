/*
 * Tests the gateway services against local endpoints. TestData copies the shipped database file to
 * ServicesTests.xml once per AppDomain, calls stored procedures on it through Run and Read, and
 * picks free loopback ports. SmtpSink takes mail on a fixed port. The tests cover queued email
 * notifications sent over SMTP, SOAP clients talking to a GatewayServer inside a separate
 * AppDomain, and duplicate detection both directly and through a pooled queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Syrinex.Direct.DepositGateway.Services;
using Syrinex.Direct.DepositGateway.Services.Clients;
using Syrinex.Direct.DepositGateway.Services.DuplicateDetection;
using Syrinex.Direct.DepositGateway.Services.EmailNotifications;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Utility;
using Syrinex.VectorDuplicateDetection;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Services.Tests
{
    // App.config points the databases at the SqlServerStandIn ("ServicesTests.xml"), SMTP at 127.0.0.1:2525 and the
    // duplicate server at 127.0.0.1.
    public static class TestData
    {
        /// <summary>
        /// A static readonly initializer runs once per AppDomain, no later than the first read of a
        /// static field. Reading Started is therefore enough to make sure the copy has happened.
        /// </summary>
        private static readonly bool Started = StartDatabase();

        /// <summary>The gateway database of the tests: started afresh from the one 012's Host ships.</summary>
        private static bool StartDatabase()
        {
            // Overwrite is true, so a file left by an earlier run is replaced and each AppDomain
            // starts from the shipped content.
            File.Copy("depositgateway.xml", "ServicesTests.xml", true);
            return true;
        }

        /// <summary>Starts the database before a test's first use of it (the stand-in keeps it once opened).</summary>
        public static void UseDatabase()
        {
            // A bare field read is not a valid C# statement, so the read goes to a discard.
            _ = Started;
        }

        public static XElement ToXElement(this XmlNode node)
        {
            // Parses the node's OuterXml text, so the XElement is a separate copy with no link to
            // the node's document.
            return XElement.Parse(node.OuterXml);
        }

        /// <summary>
        /// Takes alternating names and values like Read does. Unlike the core helper, it sets no
        /// DbType, and ExecuteNonQuery discards any rows.
        /// </summary>
        public static void Run(string procedure, params object[] nameValues)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory("SqlServerStandIn");
            using (DbConnection connection = factory.CreateConnection())
            {
                // UseDatabase runs before Open so the file copy exists before the connection first
                // reads it.
                UseDatabase();
                connection.ConnectionString = "Data Source=ServicesTests.xml";
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = procedure;
                for (int i = 0; i < nameValues.Length; i += 2)
                {
                    DbParameter p = command.CreateParameter();
                    p.ParameterName = (string)nameValues[i];
                    p.Value = nameValues[i + 1];
                    command.Parameters.Add(p);
                }
                command.ExecuteNonQuery();
            }
        }

        public static List<Dictionary<string, object>> Read(string procedure, params object[] nameValues)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory("SqlServerStandIn");
            var rows = new List<Dictionary<string, object>>();
            using (DbConnection connection = factory.CreateConnection())
            {
                UseDatabase();
                connection.ConnectionString = "Data Source=ServicesTests.xml";
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = procedure;
                for (int i = 0; i < nameValues.Length; i += 2)
                {
                    DbParameter p = command.CreateParameter();
                    p.ParameterName = (string)nameValues[i];
                    p.Value = nameValues[i + 1];
                    command.Parameters.Add(p);
                }
                using (IDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(Enumerable.Range(0, reader.FieldCount).ToDictionary(reader.GetName, reader.GetValue));
            }
            return rows;
        }

        public static int FreePort()
        {
            // Port 0 lets the operating system choose a free port, which is read back and released
            // at once for the caller to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>A one-connection-at-a-time SMTP sink on 127.0.0.1 that keeps the DATA of each message.</summary>
    public sealed class SmtpSink : IDisposable
    {
        private readonly TcpListener _listener;
        public readonly List<string> Messages = new List<string>();

        /// <summary>
        /// The listener starts inside the constructor, so the port is bound before it returns. One
        /// background thread then serves connections one after another, so a second client waits
        /// until the first one sends QUIT or disconnects.
        /// </summary>
        public SmtpSink(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            // The whole loop sits in one try. When Dispose stops the listener, AcceptTcpClient
            // throws and the thread ends without a report, and an error on any connection ends the
            // sink the same way.
            try
            {
                while (true)
                {
                    using (TcpClient client = _listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                    using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        writer.WriteLine("220 sink");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Only the first word of a line decides the reply: DATA switches to
                            // reading a message, QUIT closes the connection, EHLO gets "250 sink"
                            // and anything else gets "250 ok".
                            string verb = line.Split(' ')[0].ToUpperInvariant();
                            if (verb == "DATA")
                            {
                                writer.WriteLine("354 go");
                                var data = new StringBuilder();
                                while ((line = reader.ReadLine()) != null && line != ".") data.AppendLine(line);
                                // Messages are added on the sink's thread while the test reads the
                                // list on its own thread, so each addition locks the list.
                                lock (Messages) Messages.Add(data.ToString());
                                writer.WriteLine("250 kept");
                            }
                            else if (verb == "QUIT") { writer.WriteLine("221 bye"); break; }
                            else writer.WriteLine(verb == "EHLO" ? "250 sink" : "250 ok");
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        public void Dispose() { _listener.Stop(); }
    }

    public class EmailNotificationTests
    {
        /// <summary>
        /// Renders the Amount of a Notify document into one paragraph; for example, an Amount of
        /// 125.00 gives "Deposit 125.00 received".
        /// </summary>
        private const string Xsl = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>" +
            "<xsl:template match='/'><p>Deposit <xsl:value-of select='/Notify/Amount'/> received</p></xsl:template></xsl:stylesheet>";

        [Fact]
        public void QueuedNotificationIsTransformedSentBySmtpAndItsStatusRecorded()
        {
            // Notification 41 carries its own subject and stylesheet and goes to two recipients
            // separated by a semicolon. The empty strings give values to the other columns.
            TestData.Run("InsertEmailNotification", "@EmailNotificationId", 41, "@MessageType", "Generic", "@EmailTo", "owner@example.com; clerk@example.com",
                "@MessageSubject", "Deposit received", "@MessageBodyXml", "<Notify><Amount>125.00</Amount></Notify>", "@MessageBodyTemplate", Xsl,
                "@AttemptCount", 0, "@Status", 0, "@LastModified", DateTime.Now.ToString(),
                "@MessageBodyText", "", "@EmailCc", "", "@EmailBcc", "", "@EmailFrom", "", "@ErrorMessage", "", "@MessageDetails", "", "@SmtpServer", "");
            // Notification 42 is of type PasswordReset and has no subject or template in its row.
            // The test expects the subject "Your password was reset" and a body rendered from
            // password-reset.xsl.
            TestData.Run("InsertEmailNotification", "@EmailNotificationId", 42, "@MessageType", "PasswordReset", "@EmailTo", "ann@example.com",
                "@MessageBodyXml", "<Reset><User>ann</User></Reset>", "@AttemptCount", 0, "@Status", 0, "@LastModified", DateTime.Now.ToString(),
                "@MessageBodyText", "", "@EmailCc", "", "@EmailBcc", "", "@EmailFrom", "", "@ErrorMessage", "", "@MessageDetails", "", "@SmtpServer", "");
            // The reset stylesheet is the same one with its text swapped, so a User of ann renders
            // as "New password for ann".
            File.WriteAllText("password-reset.xsl", Xsl.Replace("Deposit <xsl:value-of select='/Notify/Amount'/> received", "New password for <xsl:value-of select='/Reset/User'/>"));
            // The port matches the SMTP setting in App.config, and the sink must be listening
            // before the notifications start.
            using (var sink = new SmtpSink(2525))
            {
                var controller = new NotificationController();
                controller.Initialize();
                controller.StartNotifications();
                // Polls every 100 ms for at most 100 rounds, about ten seconds, until both
                // notifications have a status row. The asserts run afterwards whether or not both
                // rows arrived.
                for (int i = 0; i < 100 && TestData.Read("GetEmailNotificationStatus", "@NotificationId", 41).Count + TestData.Read("GetEmailNotificationStatus", "@NotificationId", 42).Count < 2; i++) Thread.Sleep(100);
                controller.StopNotifications();

                var reset = Assert.Single(TestData.Read("GetEmailNotificationStatus", "@NotificationId", 42));
                Assert.Equal((int)NotificationStatus.Success, Convert.ToInt32(reset["Status"]));
                // The kept DATA holds the headers as well as the body, so the subject and the
                // recipient can both be matched in one message.
                Assert.Contains(sink.Messages, m => m.Contains("Subject: Your password was reset") && m.Contains("ann@example.com"));
                Assert.Contains("New password for ann", (string)reset["EmailBodyText"]);

                var status = Assert.Single(TestData.Read("GetEmailNotificationStatus", "@NotificationId", 41));
                Assert.Equal((int)NotificationStatus.Success, Convert.ToInt32(status["Status"]));
                Assert.Contains("Deposit 125.00 received", (string)status["EmailBodyText"]);
                // The message is picked by its first recipient, and both recipients must appear in
                // that one message.
                string message = sink.Messages.First(m => m.Contains("owner@example.com"));
                Assert.Contains("Subject: Deposit received", message);
                Assert.Contains("owner@example.com", message);
                Assert.Contains("clerk@example.com", message);
            }
        }
    }

    // Mono empties ConfigurationManager's sections for the rest of a process once a SOAP client is made, so these
    // run in an AppDomain of their own.
    public class GatewayClientTests
    {
        /// <summary>
        /// A MarshalByRefObject is used across the domain boundary through a proxy. Run returns
        /// null when body finishes and the exception's ToString text when it throws.
        /// </summary>
        public class Runner : MarshalByRefObject
        {
            public string Run(Action body)
            {
                try { body(); return null; }
                catch (Exception ex) { return ex.ToString(); }
            }
        }

        /// <summary>
        /// The new domain copies the current setup, optionally with another configuration file, and
        /// runs body there. It is unloaded in finally even when the assert fails. body crosses into
        /// that domain, so it may only capture values that can be serialized; the lambdas here
        /// capture nothing.
        /// </summary>
        public static void Isolated(Action body, string configurationFile = null)
        {
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            if (configurationFile != null) setup.ConfigurationFile = configurationFile;
            AppDomain domain = AppDomain.CreateDomain("gateway", null, setup);
            try
            {
                var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                string error = runner.Run(body);
                // A null error means body finished, and otherwise the exception text becomes the
                // assertion message.
                Assert.True(error == null, error);
            }
            finally { AppDomain.Unload(domain); }
        }

        /// <summary>
        /// Builds a SOAP client of type T through WebServiceFactory, keyed by the type's name and
        /// pointed at url.
        /// </summary>
        private static T Client<T>(string url) where T : System.Web.Services.Protocols.SoapHttpClientProtocol, new()
        {
            return new WebServiceFactory(new WebServiceClientConfiguration()).GetInstance<T>(typeof(T).Name, url);
        }

        [Fact]
        public void MessagesTransmittedAreListedAndReadBack()
        {
            Isolated(() =>
            {
                // Each test takes a free loopback port, so its GatewayServer does not collide with
                // another test's server.
                string url = "http://127.0.0.1:" + TestData.FreePort() + "/";
                using (var server = new GatewayServer.GatewayServer(url))
                {
                    server.Start();
                    IDGMessaging messaging = Client<DGMessagingWS>(url + "DGMessagingWebService.asmx");
                    var message = new Message { ConversationId = Guid.NewGuid(), BranchName = "Main Street" };
                    // Exactly one message id must be listed afterwards, and the message read back
                    // by that id is an XmlNode that SerializeAs turns into a MessageTransmission.
                    Assert.Equal(MessageSubmissionStatus.Success, messaging.TransmitMessage(new MessageTransmission(message)));

                    Guid id = Assert.Single(messaging.GetBranchMessageIds(new GetBranchMessageIdsRequest()).MessageIds);
                    XmlNode read = messaging.GetBranchMessage(new GetBranchMessageRequest { MessageId = id }).Message;
                    MessageTransmission transmission = read.SerializeAs<MessageTransmission>();
                    Assert.Equal(message.ConversationId, transmission.Content.ConversationId);
                    Assert.Equal("Main Street", transmission.Content.BranchName);
                }
            });
        }

        [Fact]
        public void ConfigurationLookupsAreCachedAndDepositsTransmitted()
        {
            Isolated(() =>
            {
                string url = "http://127.0.0.1:" + TestData.FreePort() + "/";
                using (var server = new GatewayServer.GatewayServer(url))
                {
                    server.Start();
                    Guid institution = Guid.NewGuid();
                    // Keep gives the server an institution as XML, which the config service must
                    // then return for that id.
                    server.Keep(new Configuration.Institution { InstitutionId = institution, Name = "First Bank" }.ToXml().ToXElement());
                    var config = Client<DGConfigWS>(url + "DGConfigWebService.asmx");
                    var deposit = Client<DGDepositWS>(url + "DGDepositWebService.asmx");
                    var provider = new CachedConfigurationProvider(new Hashtable(), config, deposit);

                    // The second lookup must return the same object, so the provider answers it
                    // from its Hashtable without a new object. An unknown id asked of the service
                    // directly gives null.
                    var first = provider.GetInstitution(institution);
                    Assert.Equal("First Bank", first.Name);
                    Assert.Same(first, provider.GetInstitution(institution));
                    Assert.Null(config.GetInstitution(Guid.NewGuid()));

                    var transmission = new DepositTransmission { Deposit = new Deposit { DepositId = Guid.NewGuid() } };
                    // The deposit must reach the server as one kept Deposit element, whose first
                    // child holds the user name and whose text contains the deposit id.
                    deposit.TransmitDeposit("teller1", transmission);
                    XElement kept = Assert.Single(server.Kept("Deposit"));
                    Assert.Equal("teller1", kept.Elements().First().Value);
                    Assert.Contains(transmission.Deposit.DepositId.ToString(), kept.ToString());
                }
            });
        }
    }

    public class DuplicateDetectionTests
    {
        /// <summary>
        /// Each call builds a new item with the same account, routing number and serial, so later
        /// items match earlier ones by those fields. Each item keeps its own Id, which the pooled
        /// result must report.
        /// </summary>
        private static PhysicalItem Item()
        {
            var item = new PhysicalItem();
            item.Fields["Account"] = "12345";
            item.Fields["RoutingNumber"] = "011000015";
            item.Fields["Serial"] = "1001";
            item.Fields["TranCode"] = "";
            return item;
        }

        [Fact]
        public void PooledQueueReportsAnItemInsertedEarlierAsDuplicate()
        {
            var config = VectorDuplicateServerConfiguration.FromAppSettings();
            var first = Item();
            // Through the manager, the insert of first must not be flagged as a duplicate. A new
            // item with the same fields, asked about afterwards, must be flagged as one.
            var manager = new EnterpriseDuplicateManager { VectorDupDetect = new VectorDuplicateDetector(config) };
            manager.VectorDupDetect.Initialize();
            Assert.Equal(VectorStatusCodes.OK, manager.SendInsertRequest(first));
            Assert.False(manager.GetDuplicateResult().IsDuplicate);
            Assert.Equal(VectorStatusCodes.OK, manager.SendIsDuplicateRequest(Item()));
            Assert.True(manager.GetDuplicateResult().IsDuplicate);

            // The pool holds one detector, created and initialized by the factory, with work run
            // by a BackgroundDispatcher. The adapter sends its requests through that pool.
            var pool = new DuplicateDetectionQueueWithPooling(1, new Factory<IVectorDuplicateDetector>(() =>
            {
                var detector = new VectorDuplicateDetector(config);
                detector.Initialize();
                return detector;
            }), new BackgroundDispatcher());
            var adapter = new VectorDuplicateAdapter(pool, config);
            var kept = Item();
            // The insert request is queued and its response waited on for up to RequestTimeout,
            // and that response must not flag a duplicate.
            Assert.False(pool.Enqueue(kept.ToDuplicateInsertRequest()).WaitForResponse(config.RequestTimeout).IsDuplicate);
            var second = Item();
            var result = adapter.IsDuplicate(second);
            // The pool is stopped before the asserts, so a failing assert does not leave it
            // running.
            pool.Stop();

            Assert.True(result.IsDuplicate);
            // The previous item reported must be kept, the latest insert with these fields, rather
            // than first from the manager path.
            Assert.Equal(kept.Id, result.PreviousItemId);
            Assert.Equal(second.Id, result.RequestId);
        }
    }
}
