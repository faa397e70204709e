using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Syrinex.Direct;
using Syrinex.Direct.CaptureServer.Contract;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Utility;
using Xunit;

namespace CaptureServerUploadService.Tests
{
    public class CentralJobs
    {
        /// <summary>
        /// Central mode: the branch proxy hands out the branch configuration (compressed), which the engine keeps for
        /// its branch apps; a run the branch app transmits goes up through the branch proxy and is recorded.
        /// </summary>
        [Fact]
        public void CentralModeDownloadsThroughTheBranchProxyAndUploadsTheBranchAppRun()
        {
            using (var service = new ServiceRun(BranchApplicationMode.Central))
            {
                var engine = new CaptureEngineConfiguration { TransmissionInterval = 1000, MessageInterval = 1000, DownloadInterval = 60000 };
                var config = new BranchConfiguration { BranchProfile = new BranchProfile { Name = "Main", CaptureEngineConfiguration = engine }, DefaultBranchName = "Main", LastUpdated = DateTime.Now };
                byte[] zip = ZipFileManager.Zip(new Hashtable { { "CompressedBranchConfiguration", Encoding.UTF8.GetBytes(config.ToXmlElement().OuterXml) } });
                service.Gateway.Keep(new XElement("BranchConfiguration", new XElement("BranchConfiguration", new XElement("CompressedBranchConfiguration", Convert.ToBase64String(zip)))));
                service.Start();

                service.WaitFor("Update saved.");
                Assert.Equal("Main", XDocument.Load(Path.Combine(service.Data, "BranchConfiguration.xml")).Descendants().Single(e => e.Name.LocalName == "DefaultBranchName").Value);
                CaptureRun run = PublicGatewayJobs.NewRun();
                service.Branch().SubmitCaptureRun(new SubmitCaptureRunRequest(run.ToXmlElement(), ServiceRun.TellerCredentials));
                service.WaitFor(() => File.Exists(Path.Combine(service.Data, "Uploaded", run.Id + ".txt")), 60, "the run's upload record");
                Assert.Contains(run.Id.ToString(), service.Gateway.Kept("DepositWithDeviceId").Single().ToString());
            }
        }

        /// <summary>
        /// Central mode on the example gateway data (GatewayData.xml): the engine takes the branch configuration the branch
        /// proxy hands out, the branch application captures two cheques and submits them, and the run's items and each
        /// one's four images (bitonal and grayscale, front and back) go up through the branch proxy.
        /// </summary>
        [Fact]
        public void CentralModeOnTheExampleDataUploadsTheBranchAppRunWithItsImages()
        {
            using (var service = new ServiceRun(BranchApplicationMode.Central, ServiceRun.BranchEndpoint))
            {
                foreach (XElement entry in XDocument.Load("GatewayData.xml").Root.Elements())
                    service.Gateway.Keep(entry);
                service.Start();
                service.WaitFor("Update saved.");
                PublicGatewayJobs.Load(">111>\tDBCR=Debit\tAmount=500", ">222>\tDBCR=Credit\tAmount=500");
                Guid runId;
                Guid[] items = PublicGatewayJobs.CaptureAndSubmit(service, out runId);

                service.WaitFor(() => File.Exists(Path.Combine(service.Data, "Uploaded", runId + ".txt")), 90, "the run's upload record");
                string deposits = string.Concat(service.Gateway.Kept("DepositWithDeviceId"));
                var images = service.Gateway.Kept("ImagesInfo").SelectMany(e => e.Descendants().Where(d => d.Name.LocalName == "ImageWrapper")).ToList();
                foreach (Guid id in items)
                {
                    Assert.Contains(id.ToString(), deposits);
                    Assert.Equal(4, images.Count(w => w.Elements().Any(d => d.Name.LocalName == "ItemGuid" && d.Value == id.ToString())
                        && w.Elements().Any(d => d.Name.LocalName == "ImageData" && d.Value.Length > 0)));
                }
            }
        }

        /// <summary>
        /// Central mode through the branch proxy: the branch app logs in, the configuration the gateway does not
        /// give backs the download off, and the password the gateway rotates is written, protected again, into
        /// branchProxyConfig and the engine's user store.
        /// </summary>
        [Fact]
        public void CentralModeServesTheBranchAppBacksOffAndRotatesTheServicePassword()
        {
            using (var service = new ServiceRun(BranchApplicationMode.Central))
            {
                const string rotated = "Rotated-2";
                service.Gateway.Keep(new XElement("UserPasswordEnhanced", EncryptDecryptPassword.GetEncryptedPassword(ServiceRun.ServiceUser, rotated)));
                service.ExeConfig.Save(service.ExeConfigPath);
                ProtectConfiguration.ProtectConfigFile(service.ExeConfigPath, "branchProxyConfig");
                service.ExeConfig.Root.ReplaceWith(XDocument.Load(service.ExeConfigPath).Root);
                service.Start();

                Assert.Equal(UserStatus.Valid, service.Branch().ValidateCredentials(new ValidateCredentialsRequest(ServiceRun.TellerCredentials)).Value.Status);
                service.WaitFor("Password for capture server upload service is changed.");
                service.WaitFor(() => service.Output.Contains("Starting Download Timer, Interval = [ 00:01:") || service.Output.Contains("Interval = [ 00:02:00 ]"), 30, "the back-off");
                service.Stop();

                Assert.True(ProtectConfiguration.IsConfigEncrypted(service.ExeConfigPath, "branchProxyConfig"));
                var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = service.ExeConfigPath }, ConfigurationUserLevel.None);
                Assert.Equal(ServiceRun.ServiceUser + "," + rotated, ((AppSettingsSection)config.GetSection("branchProxyConfig")).Settings["Credentials"].Value);
                Assert.Contains("<Password>" + rotated + "</Password>", File.ReadAllText(Path.Combine(service.Data, "Users.xml")));
            }
        }

        [Fact]
        public void StopClosesTheTimersAndTheHost()
        {
            using (var service = new ServiceRun(BranchApplicationMode.PublicGateway))
            {
                service.Start();
                service.Stop();
                Assert.Contains("Stopping Timers...", service.Output);
                Assert.Contains("Closing CaptureEngineService...", service.Output);
                Assert.Contains("Completed Stop of UploadService.", service.Output);
                Assert.ThrowsAny<Exception>(() => service.Branch().ValidateCredentials(new ValidateCredentialsRequest(ServiceRun.TellerCredentials)));
            }
        }
    }
}
