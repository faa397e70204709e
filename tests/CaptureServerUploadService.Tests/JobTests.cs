using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Syrinex.Direct;
using Syrinex.Direct.CaptureServer.Contract;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex;
using Xunit;

namespace CaptureServerUploadService.Tests
{
    /// <summary>One run in PublicGateway mode: the gateway holds branch Main, its profile and configuration zip.</summary>
    public class PublicGatewayRun : IDisposable
    {
        // Hosted where the branch application's client endpoint (App.config) points.
        public readonly ServiceRun Service = new ServiceRun(BranchApplicationMode.PublicGateway, ServiceRun.BranchEndpoint);
        public readonly Guid OldRun = Guid.NewGuid();
        public readonly RunRetransmitRequest Request = new RunRetransmitRequest { RunId = Guid.NewGuid(), RunType = RequestedRunType.DelayedDeposit, BranchName = "Main" };

        public PublicGatewayRun()
        {
            Service.SeedGateway();
            Service.Setting("EnableMessageCompression", "true");
            // An upload recorded long ago, and a cache folder of an old processing date.
            Directory.CreateDirectory(Path.Combine(Service.Data, "Runs"));
            Directory.CreateDirectory(Path.Combine(Service.Data, "Uploaded"));
            Directory.CreateDirectory(Path.Combine(Service.Data, "20200101"));
            File.WriteAllText(Path.Combine(Service.Data, "Runs", OldRun + ".xml"), new CaptureRun { BranchName = "Main" }.ToXmlElement().OuterXml);
            string mark = Path.Combine(Service.Data, "Uploaded", OldRun + ".txt");
            File.WriteAllText(mark, "");
            File.SetLastWriteTime(mark, DateTime.Now.AddDays(-30));
            // A retransmit request from the gateway for a run this engine does not hold.
            // (Kept as the gateway keeps a transmitted message: a SOAP client here would empty this process's configuration under Mono.)
            Service.Gateway.Keep(new XElement("Message", XElement.Parse(new MessageTransmission(Request).ToXmlElement().OuterXml), new XElement("MessageId", Guid.NewGuid())));
            Service.Start();
        }

        public void Dispose()
        {
            Service.Dispose();
        }
    }

    public partial class PublicGatewayJobs : IClassFixture<PublicGatewayRun>
    {
        private readonly PublicGatewayRun _run;
        private ServiceRun Service { get { return _run.Service; } }

        public PublicGatewayJobs(PublicGatewayRun run)
        {
            _run = run;
        }

        internal static CaptureRun NewRun()
        {
            var run = new CaptureRun { BranchName = "Main", UserName = ServiceRun.Teller, ProcessingDate = DateTime.Today };
            var group = new Transaction();
            run.Groups.Add(group);
            group.Items.Add(new PhysicalItem(AmountType.Debit) { Amount = new Currency(12.5), RawMicr = "T011000015T 12345U 1001" });
            return run;
        }

        [Fact]
        public void BranchAppRunIsUploadedToTheGatewayAndRecorded()
        {
            IBranchCaptureService branch = Service.Branch();
            Assert.Equal(UserStatus.Valid, branch.ValidateCredentials(new ValidateCredentialsRequest(ServiceRun.TellerCredentials)).Value.Status);
            CaptureRun run = NewRun();
            branch.SubmitCaptureRun(new SubmitCaptureRunRequest(run.ToXmlElement(), ServiceRun.TellerCredentials));

            Service.WaitFor(() => File.Exists(Path.Combine(Service.Data, "Uploaded", run.Id + ".txt")), 60, "the run's upload record");
            string deposit = Service.Gateway.Kept("Deposit").Single(d => d.ToString().Contains(run.Id.ToString())).ToString();
            Assert.Contains("12345", deposit);
            var held = File.ReadAllText(Path.Combine(Service.Data, "Runs", run.Id + ".xml"));
            Assert.DoesNotContain("<TransmissionGuid>" + Guid.Empty + "</TransmissionGuid>", held);
        }

        [Fact]
        public void ConfigurationZipIsUnpackedIntoTheConfigurationDirectory()
        {
            Service.WaitFor("Configuration has beed updated.");
            Assert.True(File.Exists(Path.Combine(Service.Config, "Reports", "Client", "Daily.rdlc")));
            Assert.True(File.Exists(Path.Combine(Service.Config, "Resources", "logo.txt")));
            Assert.Equal(new byte[] { 3 }, File.ReadAllBytes(Path.Combine(Service.Config, "Client.zip")));
        }

        [Fact]
        public void HealthCheckOfARunInProcessIsSentCompressed()
        {
            CaptureRun run = NewRun();
            Service.Branch().RegisterRun(new RegisterRunRequest(run.ToXmlElement(), ServiceRun.TellerCredentials));
            string text = null;
            Service.WaitFor(() => Service.Gateway.Kept("Message").Select(Unzipped).Any(t => (text = t) != null && t.Contains(run.Id.ToString())), 60, "a compressed health check");
            Assert.Contains("HealthCheckMessage", text);
            // The message text alone is compressed, with no unused buffer bytes after it.
            Assert.Equal('>', text[text.Length - 1]);
        }

        private static string Unzipped(XElement message)
        {
            XElement content = message.Descendants().FirstOrDefault(e => e.Name.LocalName == "CompressedContent");
            if (content == null) return null;
            using (var zip = new GZipStream(new MemoryStream(Convert.FromBase64String(content.Value)), CompressionMode.Decompress))
            using (var reader = new StreamReader(zip, Encoding.ASCII))
                return reader.ReadToEnd();
        }

        [Fact]
        public void RetransmitRequestIsAnsweredAndBranchMessagesFlowBothWays()
        {
            // The request names a run this engine does not hold, so it is rejected.
            Service.WaitFor(() => Service.Gateway.Kept("Message").Any(m => m.ToString().Contains("Run either already transmitted or not found.")
                && m.ToString().Contains("<UpdateId>" + _run.Request.Id + "</UpdateId>")), 60, "the reject");

            // A message of the branch application goes up; one the gateway holds for branch Main comes down to it.
            var note = new Message { BranchName = "Main", ConversationId = Guid.NewGuid() };
            Service.Branch().SubmitMessage(new SubmitMessageRequest(new MessageTransmission(note).ToXmlElement(), ServiceRun.TellerCredentials));
            Service.WaitFor(() => Service.Gateway.Kept("Message").Any(m => m.ToString().Contains(note.ConversationId.ToString())), 60, "the branch message");
            var forBranch = new Message { BranchName = "Main", ConversationId = Guid.NewGuid() };
            Service.Gateway.Keep(new XElement("Message", XElement.Parse(new MessageTransmission(forBranch).ToXmlElement().OuterXml), new XElement("MessageId", Guid.NewGuid())));
            Service.WaitFor(() => Inbox().Any(m => m.Contains(forBranch.ConversationId.ToString())), 60, "the message for the branch");
        }

        /// <summary>The messages the engine holds for branch Main, as the branch application asks for them.</summary>
        private string[] Inbox()
        {
            return Service.Branch().GetMessages(new GetMessagesRequest("Main", ServiceRun.TellerCredentials)).Value.Select(m => m.OuterXml).ToArray();
        }

        /// <summary>
        /// A rescan request the gateway holds for branch Main reaches the branch's inbox; once the branch answers it, the
        /// answer goes up to the gateway, and neither it nor the request comes back to the inbox.
        /// </summary>
        [Fact]
        public void AnsweredRescanRequestDoesNotComeBack()
        {
            var request = new RescanRequest { BranchName = "Main", ConversationId = Guid.NewGuid() };
            Service.Gateway.Keep(new XElement("Message", XElement.Parse(new MessageTransmission(request).ToXmlElement().OuterXml), new XElement("MessageId", Guid.NewGuid())));
            Service.WaitFor(() => Inbox().Any(m => m.Contains(request.Id.ToString())), 60, "the request in the inbox");

            var answer = new RescanRequestRejectMessage { RejectReason = "Cheque returned to the customer", NewValue = MessageStatus.Rejected };
            answer.Associate(request);
            Service.Branch().SubmitMessage(new SubmitMessageRequest(new MessageTransmission(answer).ToXmlElement(), ServiceRun.TellerCredentials));
            Service.WaitFor(() => Service.Gateway.Kept("Message").Any(m => m.ToString().Contains(answer.RejectReason)), 60, "the answer at the gateway");
            // Two more rounds of the message timer (each sends, then fetches the gateway's messages).
            Func<int> rounds = () => Regex.Matches(Service.Output, "<<<<<<<<<<<<< Message <<<").Count;
            int seen = rounds();
            Service.WaitFor(() => rounds() >= seen + 2, 30, "two message rounds");
            Assert.DoesNotContain(Inbox(), m => m.Contains(request.ConversationId.ToString()));
        }

        [Fact]
        public void OldUploadedRunsAndCacheFoldersAreCleanedUp()
        {
            Service.WaitFor("Cleanup Data an Images 7 days.");
            Service.WaitFor(() => !File.Exists(Path.Combine(Service.Data, "Runs", _run.OldRun + ".xml"))
                && !Directory.Exists(Path.Combine(Service.Data, "20200101")), 10, "the removal of the old run and cache folder");
        }
    }
}
