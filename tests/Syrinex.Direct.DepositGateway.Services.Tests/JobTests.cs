/*
 * Exercises the deposit gateway services: approval decisions, the branch proxy's transmission
 * rewrite, messaging to an in-process gateway server, and memo posting to local HTTP and TCP
 * listeners that answer as the posting hosts. The approval and branch proxy tests build their
 * inputs in memory. The memo-post tests reach the database through TestData and
 * DGConfigAdminDataController, and most run inside GatewayClientTests.Isolated. Where a host
 * thread answers a fixed number of requests, the code under test runs on the test thread and the
 * host is joined before the captured request bodies are checked. Private members such as
 * TryChangePassword, RemoveMemoPostQueuedJobs and the MemoPostConnectware type are reached by
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Syrinex.Direct.DepositGateway.Common;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.DepositGateway.Services.Approval;
using Syrinex.Direct.DepositGateway.Services.BranchProxy;
using Syrinex.Direct.DepositGateway.Services.Clients;
using Syrinex.Direct.DepositGateway.Services.MemoPost;
using Syrinex.Direct.Utility;
using Xunit;
using MemoPostSchedule = Syrinex.Direct.DepositGateway.Core.MemoPostSchedule;

namespace Syrinex.Direct.DepositGateway.Services.Tests
{
    /// <summary>
    /// Checks ApprovalProcessDecisionEngine, MerchantApprovalEngine and ApprovalStateFactory
    /// against deposits whose only varied failure source is the AmountLimitExceeded flag.
    /// </summary>
    public class ApprovalTests
    {
        private static DepositTransmission Transmission(bool amountLimitExceeded)
        {
            // The deposit gets a fresh id and the transmission no items, so an item-count check
            // can still fire unless a test adds items.
            return new DepositTransmission { Deposit = new Deposit { DepositId = Guid.NewGuid(), AmountLimitExceeded = amountLimitExceeded } };
        }

        private static ApprovalProfile MerchantProfile(FIApprovalCodes mask)
        {
            var profile = new ApprovalProfile(ApprovalProfile.DepositSchemaType.Merchant);
            // The cast relies on a Merchant schema profile carrying FIMerchantApprovalCriteria and
            // would throw InvalidCastException if the criteria were of another type.
            var criteria = (FIMerchantApprovalCriteria)profile.FIApprovalCriteria;
            criteria.Enabled = true;
            // The mask chooses which failure codes lead to approval; failures outside it are
            // ignored.
            criteria.Mask = mask;
            return profile;
        }

        [Fact]
        public void MerchantDepositsNeedApprovalOnlyForMaskedFailures()
        {
            // The deposit exceeds its limit and the mask names AmountLimitExceeded, so approval is
            // required.
            Assert.True(ApprovalProcessDecisionEngine.IsApprovalRequired(MerchantProfile(FIApprovalCodes.AmountLimitExceeded), Transmission(true)));
            // The same failure is present, but the mask names only NewMerchant, so no approval is
            // required.
            Assert.False(ApprovalProcessDecisionEngine.IsApprovalRequired(MerchantProfile(FIApprovalCodes.NewMerchant), Transmission(true)));
            // A null profile yields false rather than an exception.
            Assert.False(ApprovalProcessDecisionEngine.IsApprovalRequired(null, Transmission(true)));

            // An enabled ATM profile needs no mask: approval is required even for a deposit
            // without the limit flag.
            var atm = new ApprovalProfile(ApprovalProfile.DepositSchemaType.ATM) { ApprovalProfileId = Guid.NewGuid() };
            atm.FIApprovalCriteria.Enabled = true;
            var transmission = Transmission(false);
            Assert.True(ApprovalProcessDecisionEngine.IsApprovalRequired(atm, transmission));
            // Deciding also writes the profile's id onto the deposit, a side effect callers can
            // depend on.
            Assert.Equal(atm.ApprovalProfileId, transmission.Deposit.ApprovalProfileId);
        }

        [Fact]
        public void ZeroItemMaskReportsOnlyThatDepositFailure()
        {
            // Both codes are masked and the limit is exceeded, yet with zero items only
            // ItemCountEqualsZero is reported, keyed by the deposit id.
            var profile = MerchantProfile(FIApprovalCodes.ItemCountEqualsZero | FIApprovalCodes.AmountLimitExceeded);
            var transmission = Transmission(true);
            var failure = Assert.Single(new MerchantApprovalEngine((FIMerchantApprovalCriteria)profile.FIApprovalCriteria, null).GetFailuresForDeposit(transmission));
            Assert.Equal(transmission.Deposit.DepositId, failure.Key);
            Assert.Equal(FIApprovalCodes.ItemCountEqualsZero, failure.Value);

            // A deposit that holds items gets its real checks.
            transmission.Items.Add(new VirtualItem());
            // With one item present the zero-item code disappears and AmountLimitExceeded is
            // reported instead, so the zero-item check replaces the other checks instead of adding
            // to them.
            failure = Assert.Single(new MerchantApprovalEngine((FIMerchantApprovalCriteria)profile.FIApprovalCriteria, null).GetFailuresForDeposit(transmission));
            Assert.Equal(FIApprovalCodes.AmountLimitExceeded, failure.Value);
        }

        [Fact]
        public void ApprovalStateFactoryRecordsDepositFailuresAndHandsOutCopies()
        {
            var transmission = Transmission(true);
            // AddItems returns the factory itself, which allows the chained call.
            var factory = new ApprovalStateFactory(transmission.Deposit).AddItems(transmission);
            var state = factory.GetState();
            var failure = Assert.Single(state.Failures);
            Assert.Equal(FIApprovalCodes.AmountLimitExceeded, failure.Value);
            // Clearing the returned state's failures leaves the factory's record intact, so each
            // GetState hands out a separate copy.
            state.Failures.Clear();
            Assert.Single(factory.GetState().Failures);
        }
    }

    /// <summary>
    /// Checks the branch proxy's rewrite of a captured transmission and the messaging calls a
    /// branch makes to the gateway server.
    /// </summary>
    public class BranchProxyTests
    {
        /// <summary>
        /// The same namespace serves the d: prefix in the input and in the XPath lookups; if they
        /// differed, SelectSingleNode would return null and the asserts would throw.
        /// </summary>
        private const string Direct = Syrinex.Direct.DirectNamespace.Direct;

        [Fact]
        public void TransformTransmissionStampsInstitutionUserAndDeviceSequences()
        {
            var doc = new XmlDocument();
            // The input holds values the transform must overwrite: an empty-guid InstitutionId and
            // the username x. The item's capturing user sits under Fields/UserName.
            doc.LoadXml("<DepositTransmission xmlns:d='" + Direct + "'><d:Deposit><d:SourceName/><d:InstitutionId>" + Guid.Empty +
                "</d:InstitutionId><d:Username>x</d:Username><d:DeviceIdLength>4</d:DeviceIdLength></d:Deposit><d:Items><d:PhysicalItem>" +
                "<d:Fields><d:UserName>clerk</d:UserName></d:Fields><d:CaptureSequence>123</d:CaptureSequence></d:PhysicalItem></d:Items></DepositTransmission>");
            var institution = new Institution { InstitutionId = Guid.NewGuid(), BranchItemCustomFields = new System.Collections.Generic.List<CustomField>() };

            // The core is built with null; the user teller1, the device id ABCD and the
            // institution are passed in.
            XmlDocument result = new BranchProxyCore(null).TransformTransmission(doc.DocumentElement, "teller1", "ABCD", institution);

            var ns = new XmlNamespaceManager(result.NameTable);
            ns.AddNamespace("d", Direct);
            Assert.Equal(institution.InstitutionId.ToString(), result.SelectSingleNode("//d:Deposit/d:InstitutionId", ns).InnerText);
            Assert.Equal("teller1", result.SelectSingleNode("//d:Deposit/d:Username", ns).InnerText);
            // The item's Fields/UserName comes out as Fields/CaptureUserName.
            Assert.Equal("clerk", result.SelectSingleNode("//d:Fields/d:CaptureUserName", ns).InnerText);
            // The expected sequence joins the device id ABCD with the item's 123, left-padded with
            // zeros to eleven digits, fifteen characters in all.
            Assert.Equal("ABCD00000000123", result.SelectSingleNode("//d:CaptureSequence", ns).InnerText);
        }

        [Fact]
        public void HealthChecksAndEndOfDayMessagesAreSent()
        {
            GatewayClientTests.Isolated(() =>
            {
                // A free port keeps the in-process GatewayServer clear of other listeners.
                string url = "http://127.0.0.1:" + TestData.FreePort() + "/";
                using (var server = new GatewayServer.GatewayServer(url))
                {
                    server.Start();
                    // The client is created through WebServiceFactory under the name Messaging and
                    // used only through IDGMessaging.
                    IDGMessaging messaging = new WebServiceFactory(new WebServiceClientConfiguration()).GetInstance<DGMessagingWS>("Messaging", url);
                    Guid branch = Guid.NewGuid();
                    var eod = new XmlDocument();
                    eod.LoadXml("<Message><Content><EndOfDaySummary><ProcessingDate>2024-03-05</ProcessingDate></EndOfDaySummary></Content></Message>");
                    messaging.TransmitEndOfDayMessage(branch, eod);
                    messaging.TransmitHealthCheck(new BranchHealthCheckMessage { BranchId = branch }, DirectClientApplication.DirectBranchCaptureClient);
                    messaging.TransmitHealthCheck(new BranchHealthCheckMessage { BranchId = branch }, DirectClientApplication.Branch);

                    // Kept(name) returns what the server recorded under a message name; exactly
                    // one end-of-day message must carry the branch id and the summary content.
                    string kept = Assert.Single(server.Kept("EndOfDayMessage")).ToString();
                    Assert.Contains(branch.ToString(), kept);
                    Assert.Contains("2024-03-05", kept);
                    Assert.Contains("EndOfDaySummary", kept);
                    Assert.Single(server.Kept("ClientHealthCheckMessage"));
                    // The two health checks differ only in client application and must land under
                    // two different message names, one each.
                    Assert.Single(server.Kept("HealthCheckMessage"));
                }
            });
        }
    }

    /// <summary>
    /// Checks memo posting: the MemoPostConnectware provider and password change against a local
    /// HTTP listener, MemoPostHorizon against a local TLS or plain TCP host, and
    /// MemoPostProcessManager running database schedules.
    /// </summary>
    public class MemoPostTests
    {
        /// <summary>A Connectware host on the port that App.config's MemoPostConnectwareHostUrl names, answering each
        /// post with the error code given for the posted account.</summary>
        private static string Answer(HttpListener listener, string failingAccount)
        {
            // GetContext blocks until one request arrives, so each call serves exactly one post
            // and must run on its own thread while the provider posts.
            HttpListenerContext context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            // A body that mentions the failing account gets code 12 in both ErrCde and ErrResnCde;
            // every other body gets 0.
            string code = body.Contains(failingAccount) ? "12" : "0";
            byte[] reply = Encoding.UTF8.GetBytes("<CWSvcRes xmlns='mtvnCWSvcRes'><MsgUUID>" + Guid.NewGuid() + "</MsgUUID><Res xmlns='mtvnCWDPOnlnDolrResData'>" +
                "<ErrCde>" + code + "</ErrCde><ErrResnCde>" + code + "</ErrResnCde></Res></CWSvcRes>");
            // The length is set before writing so the client reads a complete fixed-length body;
            // Close ends the response.
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
            return body;
        }

        [Fact]
        public void ConnectwarePostsItemsAndRecordsTheirResults()
        {
            using (var listener = new HttpListener())
            {
                // The port is fixed because the provider takes its host URL from configuration,
                // not from this test.
                listener.Prefixes.Add("http://127.0.0.1:18092/");
                listener.Start();
                // MemoPostConnectware is looked up by name in MemoPostProvider's assembly and
                // namespace, and created with nonPublic true so a non-public constructor is
                // accepted.
                var provider = (MemoPostProvider)Activator.CreateInstance(typeof(MemoPostProvider).Assembly.GetType(typeof(MemoPostProvider).Namespace + ".MemoPostConnectware"), true);
                var config = new MemoPostConfigConnectware { ProviderName = "cw", UserId = "user", Password = "secret", BankNumber = "7", VendorId = "v", LogType = "D", FloatValue = "0", DepositCategory = "C", TransactionCode = 1 };
                foreach (string account in new[] { "1111", "2222" })
                {
                    var job = new MemoPostJob { ItemId = Guid.NewGuid(), Account = account, Amount = 1250m };
                    // Post takes both arguments by ref as object, so the job and settings are held
                    // in object locals; job still refers to the same instance for the status
                    // check.
                    object item = job, settings = config;
                    string body = null;
                    // The answering thread starts before Post and is joined after it, so body is
                    // read only once the request has been served; reading it earlier could see
                    // null.
                    var answer = new Thread(() => body = Answer(listener, "2222"));
                    answer.Start();
                    provider.Post(ref item, ref settings);
                    answer.Join();

                    Assert.Contains("<E20007>" + account + "</E20007>", body);
                    // For an Amount of 1250m the posted E20011 field is expected to begin with
                    // 12.5.
                    Assert.Contains("<E20011>12.5", body);
                    // Account 2222 is the failing account, so it gets code 12 and must end Failed;
                    // 1111 gets 0 and must end Success.
                    Assert.Equal(account == "1111" ? MemoPostJob.MemoPostStatus.Success : MemoPostJob.MemoPostStatus.Failed, job.Status);
                }
            }
        }

        [Fact]
        public void ConnectwarePasswordIsRotatedWhenExpiredAndStored()
        {
            // App.config with PasswordChangeTimeOfDay a minute ago, so the ten-minute change window is open.
            string file = Path.GetFullPath("rotation.config");
            // The running test's own configuration file is copied so that only the change time
            // differs.
            XDocument doc = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            // The time is written in sortable s format, a minute in the past.
            doc.Root.Element("ConnectwarePasswordConfiguration").Element("PasswordChangeTimeOfDay").SetAttributeValue("value", DateTime.Now.AddMinutes(-1).ToString("s"));
            doc.Save(file);
            // Isolated receives the copied file as its second argument.
            GatewayClientTests.Isolated(() =>
            {
                // LastPasswordChangedDate lies 61 days back; the test expects a password change to
                // be attempted from it.
                var config = new MemoPostConfigConnectware { ProviderId = Guid.NewGuid(), InstitutionId = Guid.NewGuid(), Active = true, UserId = "user", Password = "old",
                    BankNumber = "7", VendorId = "v", LastPasswordChangedDate = DateTime.Now.AddDays(-61) };
                var bodies = new List<string>();
                using (var listener = new HttpListener())
                {
                    listener.Prefixes.Add("http://127.0.0.1:18092/");
                    listener.Start();
                    var host = new Thread(() =>
                    {
                        try
                        {
                            // The host answers two requests, code 5 first and then 0; the test
                            // expects a second attempt with a different new password after the
                            // first answer.
                            foreach (string code in new[] { "5", "0" })
                            {
                                HttpListenerContext context = listener.GetContext();
                                // bodies is filled on the host thread and read by the test thread
                                // only after the Join below.
                                bodies.Add(new StreamReader(context.Request.InputStream).ReadToEnd());
                                byte[] reply = Encoding.UTF8.GetBytes("<CWSvcRes xmlns='mtvnCWSvcRes'><MsgUUID>" + Guid.NewGuid() + "</MsgUUID><Res xmlns='mtvnCWSZChgPwdResData'><ErrCde>" + code + "</ErrCde></Res></CWSvcRes>");
                                context.Response.ContentLength64 = reply.Length;
                                context.Response.OutputStream.Write(reply, 0, reply.Length);
                                context.Response.Close();
                            }
                        }
                        catch (Exception) { }
                    });
                    host.Start();
                    // TryChangePassword is private and static and takes the config as its only
                    // argument, which it updates in place.
                    typeof(MemoPostDataController).GetMethod("TryChangePassword", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { config });
                    // The ten-second bounded Join fails the test if the host has not served both
                    // requests.
                    Assert.True(host.Join(10000));
                }

                // The first attempt is refused, the second, with a fresh password, accepted.
                Assert.Equal(2, bodies.Count);
                // Every attempt authenticates with the old password; the candidate password
                // travels in E300205.
                Assert.All(bodies, b => Assert.Contains("<Pwd>old</Pwd>", b));
                // Group 1 takes the text between the E300205 tags of each body, or an empty string
                // when they are missing.
                string[] sent = bodies.Select(b => Regex.Match(b, "<E300205>(.*)</E300205>").Groups[1].Value).ToArray();
                Assert.NotEqual(sent[0], sent[1]);
                Assert.Equal(sent[1], config.Password);
                Assert.Equal(12, sent[1].Length);
                // The accepted password must be 12 characters long, with at least two digits and
                // at least one of !#$%; the password is passed as the failure message.
                Assert.True(sent[1].Count(char.IsDigit) >= 2 && sent[1].Count(c => "!#$%".IndexOf(c) >= 0) >= 1, sent[1]);
                Assert.True(config.LastPasswordChangedDate > DateTime.Now.AddMinutes(-1));
                // The stored copy is read back through DGConfigAdminDataController, which must
                // hold exactly one config for the institution, and is parsed by MemoPostHelper.
                var stored = MemoPostHelper.GetMemoPostConnectwareConfig(Assert.Single(DGConfigAdminDataController.GetMemoPostConfigs(config.InstitutionId)));
                Assert.Equal(sent[1], stored.Password);
            }, file);
        }

        [Fact]
        public void HorizonSignsOnAndPostsTheMemoOverTlsOrPlainText()
        {
            GatewayClientTests.Isolated(() =>
            {
                // The Horizon host: a TLS listener on 127.0.0.1 whose certificate, made here, is trusted like an installed root.
                string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "horizon-" + Guid.NewGuid().ToString("N"))).FullName;
                foreach (string args in new[] { "req -x509 -newkey rsa:2048 -nodes -keyout k.pem -out c.pem -days 1 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1",
                    "pkcs12 -export -in c.pem -inkey k.pem -out c.pfx -passout pass:x -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1" })
                    Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false }).WaitForExit();
                var certificate = new X509Certificate2(Path.Combine(dir, "c.pfx"), "x");
                // The directory can go once the certificate is loaded into memory.
                Directory.Delete(dir, true);
                // The Mono TLS default settings are reached by reflection; replacing TrustAnchors
                // with this one certificate lets the client accept the self-signed host.
                object settings = Type.GetType("Mono.Security.Interface.MonoTlsSettings, Mono.Security").GetProperty("DefaultSettings").GetValue(null);
                settings.GetType().GetProperty("TrustAnchors").SetValue(settings, new X509CertificateCollection { new X509Certificate(certificate.RawData) });
                // Port 0 lets the system choose a free port, which is read back from LocalEndpoint
                // when the config is built.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                var received = new List<string>();
                var host = new Thread(() =>
                {
                    // Each reply comes in two records; the second session's memo is rejected, and the third session is plain text.
                    foreach (string memoReply in new[] { "<TrnsAddMemoRs><MESSAGE><MESSAGETEXT>posted</MESSAGETEXT></MESSAGE></TrnsAddMemoRs>",
                        "<TrnsAddMemoRs><ERROR><ERRORMSG>Invalid account</ERRORMSG></ERROR></TrnsAddMemoRs>", "<TrnsAddMemoRs><MESSAGE><MESSAGETEXT>posted</MESSAGETEXT></MESSAGE></TrnsAddMemoRs>" })
                    {
                        try
                        {
                            using (TcpClient client = listener.AcceptTcpClient())
                            using (var ssl = new SslStream(client.GetStream()))
                            {
                                client.ReceiveTimeout = 10000;
                                // Each session appends two lines, so the first two sessions begin
                                // with counts 0 and 2 and use TLS, and the third begins at 4 and
                                // uses the raw network stream. That matches SSLEnabled being
                                // turned off before the third Post; the SslStream then stays
                                // unauthenticated.
                                Stream stream = received.Count < 4 ? ssl : (Stream)client.GetStream();
                                if (stream == ssl)
                                    ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                                var reader = new StreamReader(stream, Encoding.ASCII);
                                foreach (string reply in new[] { "<SignonRs><ResponseData><JobNbr>42</JobNbr></ResponseData></SignonRs>", memoReply })
                                {
                                    // One line is read before each reply: the sign-on request,
                                    // then the memo request.
                                    received.Add(reader.ReadLine());
                                    byte[] bytes = Encoding.ASCII.GetBytes(reply + "\r\n");
                                    // Each reply is sent as its first 20 bytes, a flush, a 200 ms
                                    // pause and then the rest, so the client must assemble a
                                    // response that arrives in pieces.
                                    stream.Write(bytes, 0, 20);
                                    stream.Flush();
                                    Thread.Sleep(200);
                                    stream.Write(bytes, 20, bytes.Length - 20);
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                });
                host.Start();
                var job = new MemoPostJob { ItemId = Guid.NewGuid(), Account = "123456", Amount = 250.00m, TranCode = "SV37" };
                object item = job, config = new MemoPostConfigHorizon { ServerName = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port,
                    UserName = "teller", Password = "pw", TransactionCode = 37, AvailableAmount = 40, SSLEnabled = true };
                // Post returns 0 in all three cases, the rejected one included; the outcome is
                // read from each job's Status and ErrorMessage.
                Assert.Equal(0, new MemoPostHorizon().Post(ref item, ref config));
                var rejected = new MemoPostJob { ItemId = Guid.NewGuid(), Account = "999999", Amount = 1.00m, TranCode = "SV37" };
                object rejectedItem = rejected;
                Assert.Equal(0, new MemoPostHorizon().Post(ref rejectedItem, ref config));
                var plain = new MemoPostJob { ItemId = Guid.NewGuid(), Account = "123456", Amount = 3.00m, TranCode = "SV37" };
                object plainItem = plain;
                ((MemoPostConfigHorizon)config).SSLEnabled = false;
                Assert.Equal(0, new MemoPostHorizon().Post(ref plainItem, ref config));
                host.Join(10000);
                listener.Stop();

                Assert.True(job.Status == MemoPostJob.MemoPostStatus.Success, job.ErrorMessage);
                Assert.Equal(MemoPostJob.MemoPostStatus.Failed, rejected.Status);
                Assert.Equal("Invalid account", rejected.ErrorMessage);
                Assert.True(plain.Status == MemoPostJob.MemoPostStatus.Success, plain.ErrorMessage);
                // Three sessions of two lines each give six.
                Assert.Equal(6, received.Count);
                // The sign-on carries the first eight characters of the item id as SEQUENCE,
                // followed by the user and password.
                Assert.Contains("<SEQUENCE>" + job.ItemId.ToString().Substring(0, 8) + "</SEQUENCE><USERID>teller</USERID><PASSWORD>pw</PASSWORD>", received[0]);
                Assert.Contains("<APPLCD>SV</APPLCD><ACTNBR>123456</ACTNBR><TRANCD>0000</TRANCD><TRANAMT>250.00</TRANAMT>", received[1]);
                Assert.Contains("<AVAILAMT>100", received[1]);
            });
        }

        [Fact]
        public void ScheduledItemsArePostedToConnectwareAndTheirResultsRecorded()
        {
            // The database holds a schedule whose window is now, a Connectware configuration and items for it.
            Guid schedule = Guid.NewGuid(), provider = Guid.NewGuid();
            // The schedule's window runs from a minute ago to an hour ahead, so it is open when
            // the manager starts.
            TestData.Run("AddMemoPostSchedule", "@ScheduleId", schedule, "@Description", "now", "@Enabled", true, "@Interval", 1,
                "@StartTime", DateTime.Now.AddMinutes(-1), "@EndTime", DateTime.Now.AddHours(1), "@ExportConfigId", Guid.NewGuid());
            var config = new MemoPostConfigConnectware { ProviderId = provider, InstitutionId = Guid.NewGuid(), Active = true, UserId = "user", Password = "secret",
                BankNumber = "7", VendorId = "v", FloatValue = "0", DepositCategory = "C", TransactionCode = 1, LastPasswordChangedDate = DateTime.Now };
            // The config is saved under ProviderId so the manager can find it for the items.
            DGConfigAdminDataController.UpdateMemoPostConfig(config, "test", null);
            var items = new Dictionary<Guid, string> { { Guid.NewGuid(), "1111" }, { Guid.NewGuid(), "2222" } };
            // These two items carry no schedule or job id.
            foreach (var item in items)
                TestData.Run("AddMerchantItem", "@MemoPostId", item.Key, "@MerchantId", Guid.NewGuid(), "@MerchantName", "Corner Shop", "@DepositId", Guid.NewGuid(),
                    "@ItemId", Guid.NewGuid(), "@Account", item.Value, "@Amount", 1250m, "@ProviderId", provider);
            // A third item was marked for the schedule by a session that stopped before posting it: it is given back and posted.
            Guid left = Guid.NewGuid();
            items.Add(left, "3333");
            // This item already carries a ScheduleId and JobId, the state of an item marked by an
            // earlier session; all three must still be posted.
            TestData.Run("AddMerchantItem", "@MemoPostId", left, "@MerchantId", Guid.NewGuid(), "@MerchantName", "Corner Shop", "@DepositId", Guid.NewGuid(),
                "@ItemId", Guid.NewGuid(), "@Account", "3333", "@Amount", 700m, "@ProviderId", provider, "@ScheduleId", schedule, "@JobId", Guid.NewGuid());

            // The server listens on the same fixed port the provider posts to.
            using (var connectware = new Connectware.ConnectwareServer("http://127.0.0.1:18092/"))
            {
                connectware.Start();
                var manager = new MemoPostProcessManager();
                manager.Start();
                // Polls for up to 200 × 100 ms, twenty seconds, stopping early once three items
                // are posted; the manager is stopped either way, and a shortfall shows up in the
                // asserts.
                for (int i = 0; i < 200 && manager.TotalItemsPosted < 3; i++) Thread.Sleep(100);
                manager.Stop();
                // The schedule is deleted before any assert, so a failing assert cannot leave it
                // behind.
                TestData.Run("DeleteMemoPostSchedule", "@ScheduleId", schedule);

                MemoPostStatusManager status = manager.GetStatusManager();
                // Update is called before the totals are read.
                status.Update();
                Assert.Equal(3, status.TotalItemsSucceeded);
                foreach (var item in items)
                {
                    // Each item id must have exactly one job row, with Success status and error
                    // code 0.
                    var recorded = Assert.Single(TestData.Read("GetMemoPostJob", "@MemoPostId", item.Key));
                    Assert.Equal((int)MemoPostJob.MemoPostStatus.Success, Convert.ToInt32(recorded["Status"]));
                    Assert.Equal("0", recorded["ErrorCode"]);
                }
                // Both sides are sorted, so only the set of accounts in completed tasks is
                // compared, not their order.
                Assert.Equal(items.Values.OrderBy(a => a), status.GetCompletedTasks().SelectMany(t => t.Jobs).Select(j => j.Account).OrderBy(a => a));
                // Items whose results are recorded are not given back at the next start.
                var leftOver = (List<MemoPostJob>)typeof(MemoPostDataController).GetMethod("RemoveMemoPostQueuedJobs", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                Assert.DoesNotContain(schedule, leftOver.Select(j => j.ScheduleId));
            }
        }

        [Fact]
        public void ScheduleInItsWindowRunsATaskUntilTheWindowCloses()
        {
            // The database holds a schedule whose window closes in fifteen seconds and one whose window closed an hour ago.
            DateTime now = DateTime.Now;
            Guid openId = Guid.NewGuid(), closedId = Guid.NewGuid();
            TestData.Run("AddMemoPostSchedule", "@ScheduleId", openId, "@Description", "open", "@Enabled", true, "@Interval", 1,
                "@StartTime", now.AddMinutes(-1), "@EndTime", now.AddSeconds(15), "@ExportConfigId", Guid.NewGuid());
            TestData.Run("AddMemoPostSchedule", "@ScheduleId", closedId, "@Description", "closed", "@Enabled", true, "@Interval", 1,
                "@StartTime", now.AddHours(-2), "@EndTime", now.AddHours(-1), "@ExportConfigId", Guid.NewGuid());
            var manager = new MemoPostProcessManager();
            manager.Start();

            MemoPostProcessTask task = null;
            // Polls for up to 200 × 50 ms, ten seconds, for the first processing task.
            for (int i = 0; i < 200 && task == null; i++) { Thread.Sleep(50); task = manager.ProcessingTasks.FirstOrDefault(); }
            // Both schedules are deleted before the asserts so a failure cannot leave them behind.
            TestData.Run("DeleteMemoPostSchedule", "@ScheduleId", openId);
            TestData.Run("DeleteMemoPostSchedule", "@ScheduleId", closedId);
            Assert.NotNull(task);
            // Only the open schedule gets a task; the closed one gets none.
            Assert.Equal(openId, task.ScheduleId);
            // Find returns null when a schedule is missing, and the IsRunning checks below would
            // then throw.
            MemoPostSchedule open = manager.TaskScheduler.Schedules.Find(s => s.ScheduleId == openId), closed = manager.TaskScheduler.Schedules.Find(s => s.ScheduleId == closedId);
            Assert.True(task.IsRunning && open.IsRunning);

            // Waits up to 600 × 50 ms, thirty seconds, well beyond the fifteen seconds left in the
            // open window.
            for (int i = 0; i < 600 && manager.CompletedTasks.Count == 0; i++) Thread.Sleep(50);
            manager.Stop();
            // The task that ran is the one and only completed task, and nothing is left
            // processing.
            Assert.Same(task, Assert.Single(manager.CompletedTasks));
            Assert.Empty(manager.ProcessingTasks);
            Assert.False(task.IsRunning || open.IsRunning || closed.IsRunning);
        }
    }
}
