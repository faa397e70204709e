using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using Syrinex.Direct.DepositGateway.Common;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.DepositGateway.Services.Approval;
using Syrinex.Direct.DepositGateway.Services.BranchProxy;
using Syrinex.Direct.DepositGateway.Services.Clients;
using Syrinex.Direct.DepositGateway.Services.MemoPost;
using Syrinex.Direct.Utility;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Services.Tests
{
    public class ApprovalTests
    {
        private static DepositTransmission Transmission(bool amountLimitExceeded)
        {
            return new DepositTransmission { Deposit = new Deposit { DepositId = Guid.NewGuid(), AmountLimitExceeded = amountLimitExceeded } };
        }

        private static ApprovalProfile MerchantProfile(FIApprovalCodes mask)
        {
            var profile = new ApprovalProfile(ApprovalProfile.DepositSchemaType.Merchant);
            var criteria = (FIMerchantApprovalCriteria)profile.FIApprovalCriteria;
            criteria.Enabled = true;
            criteria.Mask = mask;
            return profile;
        }

        [Fact]
        public void MerchantDepositsNeedApprovalOnlyForMaskedFailures()
        {
            Assert.True(ApprovalProcessDecisionEngine.IsApprovalRequired(MerchantProfile(FIApprovalCodes.AmountLimitExceeded), Transmission(true)));
            Assert.False(ApprovalProcessDecisionEngine.IsApprovalRequired(MerchantProfile(FIApprovalCodes.NewMerchant), Transmission(true)));
            Assert.False(ApprovalProcessDecisionEngine.IsApprovalRequired(null, Transmission(true)));

            var atm = new ApprovalProfile(ApprovalProfile.DepositSchemaType.ATM) { ApprovalProfileId = Guid.NewGuid() };
            atm.FIApprovalCriteria.Enabled = true;
            var transmission = Transmission(false);
            Assert.True(ApprovalProcessDecisionEngine.IsApprovalRequired(atm, transmission));
            Assert.Equal(atm.ApprovalProfileId, transmission.Deposit.ApprovalProfileId);
        }

        [Fact]
        public void ZeroItemMaskReportsOnlyThatDepositFailure()
        {
            var profile = MerchantProfile(FIApprovalCodes.ItemCountEqualsZero | FIApprovalCodes.AmountLimitExceeded);
            var transmission = Transmission(true);
            var failure = Assert.Single(new MerchantApprovalEngine((FIMerchantApprovalCriteria)profile.FIApprovalCriteria, null).GetFailuresForDeposit(transmission));
            Assert.Equal(transmission.Deposit.DepositId, failure.Key);
            Assert.Equal(FIApprovalCodes.ItemCountEqualsZero, failure.Value);
        }

        [Fact]
        public void ApprovalStateFactoryRecordsDepositFailuresAndHandsOutCopies()
        {
            var transmission = Transmission(true);
            var factory = new ApprovalStateFactory(transmission.Deposit).AddItems(transmission);
            var state = factory.GetState();
            var failure = Assert.Single(state.Failures);
            Assert.Equal(FIApprovalCodes.AmountLimitExceeded, failure.Value);
            state.Failures.Clear();
            Assert.Single(factory.GetState().Failures);
        }
    }

    public class BranchProxyTests
    {
        private const string Direct = Syrinex.Direct.DirectNamespace.Direct;

        [Fact]
        public void TransformTransmissionStampsInstitutionUserAndDeviceSequences()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<DepositTransmission xmlns:d='" + Direct + "'><d:Deposit><d:SourceName/><d:InstitutionId>" + Guid.Empty +
                "</d:InstitutionId><d:Username>x</d:Username><d:DeviceIdLength>4</d:DeviceIdLength></d:Deposit><d:Items><d:PhysicalItem>" +
                "<d:Fields><d:UserName>clerk</d:UserName></d:Fields><d:CaptureSequence>123</d:CaptureSequence></d:PhysicalItem></d:Items></DepositTransmission>");
            var institution = new Institution { InstitutionId = Guid.NewGuid(), BranchItemCustomFields = new System.Collections.Generic.List<CustomField>() };

            XmlDocument result = new BranchProxyCore(null).TransformTransmission(doc.DocumentElement, "teller1", "ABCD", institution);

            var ns = new XmlNamespaceManager(result.NameTable);
            ns.AddNamespace("d", Direct);
            Assert.Equal(institution.InstitutionId.ToString(), result.SelectSingleNode("//d:Deposit/d:InstitutionId", ns).InnerText);
            Assert.Equal("teller1", result.SelectSingleNode("//d:Deposit/d:Username", ns).InnerText);
            Assert.Equal("clerk", result.SelectSingleNode("//d:Fields/d:CaptureUserName", ns).InnerText);
            Assert.Equal("ABCD00000000123", result.SelectSingleNode("//d:CaptureSequence", ns).InnerText);
        }

        [Fact]
        public void HealthChecksAndEndOfDayMessagesAreSent()
        {
            GatewayClientTests.Isolated(() =>
            {
                string url = "http://127.0.0.1:" + TestData.FreePort() + "/";
                using (var server = new GatewayServer.GatewayServer(url))
                {
                    server.Start();
                    IDGMessaging messaging = new WebServiceFactory(new WebServiceClientConfiguration()).GetInstance<DGMessagingWS>("Messaging", url);
                    Guid branch = Guid.NewGuid();
                    var eod = new XmlDocument();
                    eod.LoadXml("<Message><Content><EndOfDaySummary><ProcessingDate>2024-03-05</ProcessingDate></EndOfDaySummary></Content></Message>");
                    messaging.TransmitEndOfDayMessage(branch, eod);
                    messaging.TransmitHealthCheck(new BranchHealthCheckMessage { BranchId = branch }, DirectClientApplication.DirectBranchCaptureClient);
                    messaging.TransmitHealthCheck(new BranchHealthCheckMessage { BranchId = branch }, DirectClientApplication.Branch);

                    string kept = Assert.Single(server.Kept("EndOfDayMessage")).ToString();
                    Assert.Contains(branch.ToString(), kept);
                    Assert.Contains("2024-03-05", kept);
                    Assert.Contains("EndOfDaySummary", kept);
                    Assert.Single(server.Kept("ClientHealthCheckMessage"));
                    Assert.Single(server.Kept("HealthCheckMessage"));
                }
            });
        }
    }

    public class MemoPostTests
    {
        /// <summary>A Connectware host on the port that App.config's MemoPostConnectwareHostUrl names, answering each
        /// post with the error code given for the posted account.</summary>
        private static string Answer(HttpListener listener, string failingAccount)
        {
            HttpListenerContext context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            string code = body.Contains(failingAccount) ? "12" : "0";
            byte[] reply = Encoding.UTF8.GetBytes("<CWSvcRes xmlns='mtvnCWSvcRes'><MsgUUID>" + Guid.NewGuid() + "</MsgUUID><Res xmlns='mtvnCWDPOnlnDolrResData'>" +
                "<ErrCde>" + code + "</ErrCde><ErrResnCde>" + code + "</ErrResnCde></Res></CWSvcRes>");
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
                listener.Prefixes.Add("http://127.0.0.1:18092/");
                listener.Start();
                var provider = (MemoPostProvider)Activator.CreateInstance(typeof(MemoPostProvider).Assembly.GetType(typeof(MemoPostProvider).Namespace + ".MemoPostConnectware"), true);
                var config = new MemoPostConfigConnectware { ProviderName = "cw", UserId = "user", Password = "secret", BankNumber = "7", VendorId = "v", LogType = "D", FloatValue = "0", DepositCategory = "C", TransactionCode = 1 };
                foreach (string account in new[] { "1111", "2222" })
                {
                    var job = new MemoPostJob { ItemId = Guid.NewGuid(), Account = account, Amount = 1250m };
                    object item = job, settings = config;
                    string body = null;
                    var answer = new Thread(() => body = Answer(listener, "2222"));
                    answer.Start();
                    provider.Post(ref item, ref settings);
                    answer.Join();

                    Assert.Contains("<E20007>" + account + "</E20007>", body);
                    Assert.Contains("<E20011>12.5", body);
                    Assert.Equal(account == "1111" ? MemoPostJob.MemoPostStatus.Success : MemoPostJob.MemoPostStatus.Failed, job.Status);
                }
            }
        }
    }
}
