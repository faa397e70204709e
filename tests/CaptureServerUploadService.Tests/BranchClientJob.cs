using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Syrinex.Direct;
using Syrinex.Direct.Branch;
using Syrinex.Direct.Client;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using Xunit;
using BranchConfiguration = Syrinex.Direct.DepositGateway.Configuration.BranchConfiguration;
using DeviceConfiguration = Syrinex.Direct.DepositGateway.Configuration.DeviceConfiguration;

namespace CaptureServerUploadService.Tests
{
    public partial class PublicGatewayJobs
    {
        /// <summary>
        /// The branch application's own client (005's BranchManager, as 025's Program.Main builds it from BranchSettings.xml)
        /// logs in to the hosted engine, captures two cheques from the scanner stand-in and submits the run; the service
        /// uploads it to the gateway.
        /// </summary>
        [Fact]
        public void BranchApplicationLogsInAndItsCapturedRunIsUploaded()
        {
            WriteBranchConfiguration();
            Load(">111>\tDBCR=Debit\tAmount=500", ">222>\tDBCR=Credit\tAmount=500");
            Guid runId;
            Guid[] items = CaptureAndSubmit(Service, out runId);

            Service.WaitFor(() => File.Exists(Path.Combine(Service.Data, "Uploaded", runId + ".txt")), 60, "the run's upload record");
            string deposit = Service.Gateway.Kept("Deposit").Single(d => d.ToString().Contains(runId.ToString())).ToString();
            Assert.All(items, id => Assert.Contains(id.ToString(), deposit));
        }

        /// <summary>
        /// As 025 does: the branch application's own client (005's BranchManager, built from BranchSettings.xml) logs in
        /// to the hosted engine, captures the cheques in the hopper and submits the run; returns the ids of its items.
        /// </summary>
        internal static Guid[] CaptureAndSubmit(ServiceRun service, out Guid runId)
        {
            string common = Directory.CreateDirectory(Path.Combine(service.Root, "branch")).FullName;
            File.WriteAllText(Path.Combine(common, "BranchSettings.xml"), File.ReadAllText("BranchSettings.xml").Replace("/var/tmp/SyrinexBranch", common));
            ClientDirectories.Default.CommonApplicationDataLong = common;
            BranchClientInstallSettings install = BranchConfigurationRepository.ReadInstallSettings();
            foreach (DirectoryInfo d in install.GetDirectories())
                d.Create();
            using (var manager = new BranchManager { InstallSettings = install, AutoParseTransactions = true })
            {
                Assert.Equal(UserStatus.Valid, manager.Initialize(ServiceRun.Teller, ServiceRun.Password).Status);
                // As 025's capture pane starts a capture.
                manager.AddTransaction();
                manager.BeginCapture(true, true);
                int count = File.ReadAllLines(Path.Combine("hopper", "micr.txt")).Length;
                service.WaitFor(() => manager.Run != null && manager.Run.Items.Count == count
                    && manager.Run.Items.OfType<PhysicalItem>().All(i => i.Analysis != null && i.Analysis.Status != Syrinex.Direct.Utility.AnalysisStatus.Pending), 60, "the captured items");
                runId = manager.Run.Id;
                Guid[] items = manager.Run.Items.OfType<PhysicalItem>().Select(i => i.Id).ToArray();
                Assert.Equal(SubmissionResult.Success, manager.Submit());
                return items;
            }
        }

        /// <summary>The configuration the engine hands its branch applications (its data folder's BranchConfiguration.xml).</summary>
        private void WriteBranchConfiguration()
        {
            var config = new BranchConfiguration
            {
                BranchProfile = new BranchProfile(),
                Institution = new LightWeightBranchInstitutionObject { Name = "First Bank" },
                DirectConfig = new DirectConfiguration(),
                DeviceConfiguration = new DeviceConfiguration(),
                IqaConfiguration = new IqaConfiguration(),
                DisplayConfiguration = new DisplayConfiguration { DisplayConfig = new DisplayConfig() },
                DefaultBranchName = "Main",
                DefaultBranchGroupName = "North",
                LastUpdated = DateTime.Now
            };
            using (var s = File.Create(Path.Combine(Service.Data, "BranchConfiguration.xml")))
                new XmlSerializer(typeof(BranchConfiguration)).Serialize(s, config);
        }

        /// <summary>Puts cheques in the scanner stand-in's emptied hopper: front and back TIFFs and the MICR line of each.</summary>
        internal static void Load(params string[] micrLines)
        {
            string hopper = Path.GetFullPath("hopper");
            if (Directory.Exists(hopper))
                Directory.Delete(hopper, true);
            Directory.CreateDirectory(hopper);
            using (var b = new Bitmap(120, 50))
            {
                using (var g = Graphics.FromImage(b))
                    g.Clear(Color.White);
                for (int n = 0; n < micrLines.Length * 2; n++)
                    b.Save(Path.Combine(hopper, n.ToString("000") + ".tif"), ImageFormat.Tiff);
            }
            File.WriteAllLines(Path.Combine(hopper, "micr.txt"), micrLines);
        }
    }
}
