/*
 * Runs BranchManager against a BranchSite fixture that signs users in and exposes the server
 * folder, settings, agent and server start and stop. Load fills a fixed hopper folder with
 * numbered TIFFs and MICR lines; Capture scans a balanced debit and credit pair into a new run and
 * waits for both ItemCompleted events; ServerRun reads a submitted run back from the server
 * folder's Runs XML. Dialog-driven calls are answered by WinForms timers that find a visible form
 * and act on it while the modal call blocks the test. The hopper is cleared before and after each
 * test, and the site is disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Syrinex.Direct.Branch.ClientService;
using Syrinex.Direct.Client;
using Syrinex.Gui.Ultra.Forms;
using Xunit;

namespace Syrinex.Direct.Branch.Tests
{
    public class BranchManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own site.
        /// </summary>
        readonly BranchSite site = new BranchSite();
        // App.config points the scanner stand-in at this folder.
        readonly string hopper = Path.GetFullPath("hopper");

        public BranchManagerTests()
        {
            // The hopper path is fixed rather than unique, so a previous run's cheques are removed
            // first.
            if (Directory.Exists(hopper))
                Directory.Delete(hopper, true);
        }

        public void Dispose()
        {
            site.Dispose();
            if (Directory.Exists(hopper))
                Directory.Delete(hopper, true);
        }

        /// <summary>Puts cheques in the hopper: a front and a back TIFF each and its line in micr.txt.</summary>
        void Load(params string[] micrLines)
        {
            Directory.CreateDirectory(hopper);
            foreach (string line in micrLines)
            {
                // Counting existing TIFFs gives each cheque two consecutive numbers: the first
                // cheque takes 000 and 001, the second 002 and 003.
                int n = Directory.GetFiles(hopper, "*.tif").Length;
                using (var b = new Bitmap(40, 20))
                {
                    b.Save(Path.Combine(hopper, n.ToString("000") + ".tif"), ImageFormat.Tiff);
                    b.Save(Path.Combine(hopper, (n + 1).ToString("000") + ".tif"), ImageFormat.Tiff);
                }
                File.AppendAllText(Path.Combine(hopper, "micr.txt"), line + "\n");
            }
        }

        /// <summary>Scans a balanced pair of cheques into a new run and waits for their analysis.</summary>
        CaptureRun Capture(BranchManager mgr, string micr = ">111>")
        {
            // Equal amounts of 500 on a debit and a credit make the pair balance.
            Load(micr + "\tDBCR=Debit\tAmount=500", ">222>\tDBCR=Credit\tAmount=500");
            int completed = 0;
            // Each call counts into its own local; handlers from an earlier Capture on the same
            // manager increment their own counters, so the wait below sees only this run's items.
            // Interlocked keeps increments from different threads from being lost.
            mgr.ItemCompleted += (s, e) => Interlocked.Increment(ref completed);
            mgr.AddTransaction();
            mgr.BeginCapture();
            BranchSite.WaitFor(() => completed == 2);
            return mgr.Run;
        }

        CaptureRun ServerRun(Guid id)
        {
            // A submitted run is stored as Runs/{id}.xml in the server folder and is read back
            // with XmlSerializer.
            using (var s = File.OpenRead(Path.Combine(site.ServerFolder, "Runs", id + ".xml")))
                return (CaptureRun)new XmlSerializer(typeof(CaptureRun)).Deserialize(s);
        }

        [Fact]
        public void SignInRefusesAWrongPasswordAndThePasswordCanBeChanged()
        {
            // A wrong password throws rather than returning a manager.
            Assert.Throws<ApplicationException>(() => site.SignIn(BranchSite.Teller, "wrong"));
            BranchManager mgr = site.SignIn();
            Assert.Equal(UserStatus.Valid, mgr.User.Info.Status);
            Assert.Equal("teller@example.org", mgr.GetEmail(BranchSite.Teller));

            // A wrong current password returns InvalidPassword and leaves the stored password
            // unchanged.
            Assert.Equal(PasswordChangeState.InvalidPassword, mgr.ChangeUserPassword(BranchSite.Teller, "not-mine", "Teller-2").PasswordChangeState);
            Assert.Equal(PasswordChangeState.Changed, mgr.ChangeUserPassword(BranchSite.Teller, BranchSite.TellerPassword, "Teller-2").PasswordChangeState);
            Assert.Equal("Teller-2", site.ReadUsers().First(u => u.Name == BranchSite.Teller).Password);
            // After the change the old password is refused and only the new one signs in.
            Assert.Throws<ApplicationException>(() => site.SignIn(BranchSite.Teller, BranchSite.TellerPassword));
            Assert.Equal(UserStatus.Valid, site.SignIn(BranchSite.Teller, "Teller-2").User.Info.Status);
        }

        [Fact]
        public void APrivilegeTheUserLacksNeedsASecondUsersApproval()
        {
            BranchManager mgr = site.SignIn();
            Assert.True(mgr.CheckUserPrivilege("Capture Run_SubmitRun"));
            // A privilege the user neither holds nor may ask for is reported unavailable, while
            // ChangeBranch is available by approval.
            Assert.False(mgr.IsPrivilegeAvailableToUser("Administrative_ReviewRuns"));
            Assert.True(mgr.IsPrivilegeAvailableToUser(BranchPrivilege.ChangeBranch));

            // The teller asks, the supervisor (who holds the privilege) signs in to approve it.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<LoginForm>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Stop();
                form.Username = BranchSite.Supervisor;
                form.Password = BranchSite.SupervisorPassword;
                form.DialogResult = DialogResult.OK;
            };
            timer.Start();
            Assert.True(mgr.CheckUserPrivilege(BranchPrivilege.ChangeBranch));
            timer.Dispose();

            // The approval is recorded with the engine.
            string message = File.ReadAllText(Directory.GetFiles(Path.Combine(site.ServerFolder, "Messages"), "*.xml").Single());
            Assert.Contains(BranchSite.Supervisor, message);
            Assert.Contains(BranchPrivilege.ChangeBranch, message);
        }

        [Fact]
        public void ConfigurationIsDownloadedWhenNewerCachedPerUserAndTheClientRegistered()
        {
            BranchManager mgr = site.SignIn();
            // Configuration is cached per user under ConfigurationPath/USER/<name>, with its
            // templates and reports.
            string userDir = Path.Combine(site.Settings.ConfigurationPath, "USER", BranchSite.Teller);
            Assert.True(mgr.Configs.UpdatedFromServer);
            Assert.Equal("First Bank", mgr.Configs.BranchConfig.Institution.Name);
            Assert.True(File.Exists(Path.Combine(userDir, "BranchProfile.xml")));
            Assert.True(File.Exists(Path.Combine(userDir, "Templates", "Stamp.txt")));
            Assert.True(File.Exists(Path.Combine(userDir, "Reports", "Daily.rdl")));

            // Signing in again downloads nothing until the server's configuration is given a later
            // time.
            Assert.False(site.SignIn().Configs.UpdatedFromServer);
            site.WriteConfiguration(DateTime.Now.AddMinutes(5));
            Assert.True(site.SignIn().Configs.UpdatedFromServer);

            Assert.Null(mgr.ClientRegistration);
            var registration = new RegistrationManager(mgr);
            // Device number 42 shows up as the default device id "000042".
            var reg = registration.RegisterClient(Guid.NewGuid(), 42, 6);
            registration.CacheRegistration(reg);
            Assert.Single(Directory.GetFiles(Path.Combine(site.ServerFolder, "Clients")));
            // A new sign-in loads the cached registration, so the client id matches.
            BranchManager again = site.SignIn();
            Assert.Equal(reg.ClientId, again.ClientRegistration.ClientId);
            Assert.Equal("000042", CaptureRun.DefaultDeviceId);
        }

        [Fact]
        public void ACapturedRunIsAnalysedAndSubmittedToTheEngine()
        {
            BranchManager mgr = site.SignIn();
            CaptureRun run = Capture(mgr);
            // Both items are registered with the engine before the run is submitted.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(site.ServerFolder, "Items", "Registered")).Length);
            Assert.Equal(SubmissionResult.Success, mgr.Submit());
            Assert.Equal(new[] { ">111>", ">222>" }, ServerRun(run.Id).GetAllItems().Select(i => i.RawMicr).OrderBy(m => m));

            // The engine answers a second capture of the same cheque as a duplicate.
            CaptureRun second = Capture(mgr);
            // The duplicate flag arrives asynchronously, so the test waits on it instead of
            // asserting at once.
            BranchSite.WaitFor(() => second.GetAllItems().OfType<PhysicalItem>().Any(i => i.Analysis.IsEnterpriseDuplicate()));
        }

        [Fact]
        public void WithTheEngineDownTheRunIsKeptForTheAgentWhichSubmitsItLater()
        {
            // The agent starts before sign-in so the online submission below can reach it.
            ClientAgentService agent = site.StartAgent();
            BranchManager mgr = site.SignIn();
            // Online, the submission also tells the agent, which checks the teller with the engine.
            Capture(mgr);
            Assert.Equal(SubmissionResult.Success, mgr.Submit());
            CaptureRun run = Capture(mgr, ">333>");
            site.StopServer();
            Assert.Equal(SubmissionResult.SavedAsPending, mgr.Submit());
            // With the server stopped, the run is saved as pending, handed to the agent's
            // temporary storage and not written to the server.
            Assert.True(agent.Manager.TempStorageList.Contains(run.Id));
            Assert.False(File.Exists(Path.Combine(site.ServerFolder, "Runs", run.Id + ".xml")));

            // Images the engine lacks are sent from the run's own folder, while an isolation folder
            // is worked on at the same time (App.config: ProcessThreads 2).
            string images = Path.Combine(site.ServerFolder, run.ProcessingDate.ToString("yyyyMMdd"), run.Id.ToString());
            // Deleting the images and marking every item Unsubmitted in the cached run forces the
            // agent to resend the images from the run's own folder.
            Directory.Delete(images, true);
            foreach (CaptureItemBase item in run.GetAllItems())
                item.ImageStage = ProcessingStage.Unsubmitted;
            mgr.DataRepository.Cache.SaveRun(run);
            Directory.CreateDirectory(Path.Combine(site.Settings.ConfigurationPath, "b"));
            Directory.CreateDirectory(Path.Combine(site.Settings.DataCachePath, "b"));
            site.StartServer();
            // DoWork runs the agent's pass in the test thread; afterwards the server holds both
            // items and four TIFFs, a front and a back for each cheque.
            agent.Manager.DoWork();
            Assert.Equal(2, ServerRun(run.Id).GetAllItems().Count());
            Assert.Equal(4, Directory.GetFiles(images, "*.tif").Length);
        }

        [Fact]
        public void RunsAreLockedCancelledAndReviewed()
        {
            BranchManager teller = site.SignIn();
            Guid id = Capture(teller).Id;
            Assert.Equal(SubmissionResult.Success, teller.Submit());
            BranchManager supervisor = site.SignIn(BranchSite.Supervisor, BranchSite.SupervisorPassword);

            // While the teller holds the lock, the supervisor's cancel returns Released; after
            // unlocking it succeeds, and an unknown id returns NotFound.
            teller.DataRepository.LockCaptureRun(id);
            Assert.Equal(UpdateCancelResult.Released, supervisor.DataRepository.UpdateRunCancel(id, true));
            teller.DataRepository.UnlockCaptureRun(id);
            Assert.Equal(UpdateCancelResult.Success, supervisor.DataRepository.UpdateRunCancel(id, true));
            Assert.True(ServerRun(id).Cancelled);
            Assert.Equal(UpdateCancelResult.NotFound, supervisor.DataRepository.UpdateRunCancel(Guid.NewGuid(), true));

            // Reviewable runs are chosen by status, date and branch: today's query finds the run,
            // yesterday's finds nothing.
            CaptureRunInfo[] reviewed = teller.Adapter.GetReviewableCaptureRunInfos(CaptureRunReviewStatus.Transmitted, DateTime.Today, "Main", false);
            Assert.Equal(id, reviewed.Single().Id);
            Assert.Empty(teller.Adapter.GetReviewableCaptureRunInfos(CaptureRunReviewStatus.Transmitted, DateTime.Today.AddDays(-1), "Main", false));
        }

        [Fact]
        public void ReportsMessagesEndOfDayAndVersionsComeFromTheEngine()
        {
            BranchManager mgr = site.SignIn();
            Guid id = Capture(mgr).Id;
            Assert.Equal(SubmissionResult.Success, mgr.Submit());

            DataSet report = mgr.Adapter.ExecuteReport("Daily", DateTime.Today, DateTime.Today, "Main", "First Bank");
            // The daily report's first row carries the run id, and the items subreport has one row
            // per cheque.
            Assert.Equal(id, report.Tables[0].Rows[0]["Id"]);
            Assert.Equal(2, mgr.Adapter.ExecuteSubReport("Items", id, DateTime.Today, DateTime.Today, "Main").Tables[0].Rows.Count);

            Directory.CreateDirectory(Path.Combine(site.ServerFolder, "Messages", "ToBranch", "Main"));
            var message = new Messaging.MessageTransmission(new Messaging.ApprovalAuditMessage { UserName = "head office" });
            // A message serialized into Messages/ToBranch/Main is what the adapter counts and
            // returns for this branch.
            using (var s = File.Create(Path.Combine(site.ServerFolder, "Messages", "ToBranch", "Main", "1.xml")))
                new XmlSerializer(typeof(Messaging.MessageTransmission)).Serialize(s, message);
            Assert.Equal(1, mgr.Adapter.GetClientMessageCount());
            Assert.Single(mgr.Adapter.GetClientMessages());

            Assert.False(mgr.Adapter.CheckEndOfDaySubmitted(DateTime.Today, "Main"));
            // Submitting end of day returns an XML element whose runs attribute counts today's
            // submitted runs, and afterwards the check reports it done.
            Assert.Equal("1", ((System.Xml.XmlElement)mgr.Adapter.SubmitEndOfDay("Main", Guid.Empty, DateTime.Today)).GetAttribute("runs"));
            Assert.True(mgr.Adapter.CheckEndOfDaySubmitted(DateTime.Today, "Main"));

            File.WriteAllText(Path.Combine(site.ServerFolder, "Version.txt"), "18.0.0.0");
            Assert.True(mgr.Adapter.IsVersionCompatible("18.2.0.0"));
            Assert.False(mgr.Adapter.IsVersionCompatible("17.0.0.0"));
            Assert.False(mgr.IsUpdateAvailable());
            File.WriteAllText(Path.Combine(site.ServerFolder, "Update.txt"), "99.0.0.0");
            Assert.True(mgr.IsUpdateAvailable());
        }

        /// <summary>Acts once on each visible form the steps ask for, in order, from the UI thread's timer.</summary>
        static System.Windows.Forms.Timer Script(params Func<Form, bool>[] steps)
        {
            // Each tick offers the last visible open form to the step at the head of the queue; a
            // step returns false when the form is not its own, so it is retried on the next tick,
            // and true moves on to the next step. The caller disposes the returned timer once the
            // modal call ends.
            var queue = new Queue<Func<Form, bool>>(steps);
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (queue.Count > 0 && form != null && queue.Peek()(form))
                    queue.Dequeue();
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void SupportExtractsACachedRunToAPasswordProtectedZip()
        {
            BranchManager mgr = site.SignIn();
            Guid id = Capture(mgr).Id;
            Assert.Equal(SubmissionResult.Success, mgr.Submit());

            // The three steps pick the second run and set a password on the extraction form, close
            // the "Extract Run" result dialog, then close the extraction form so
            // ShowRunExtractionForm returns. BeginInvoke posts each button click to the message
            // loop so the tick handler returns before any dialog the click opens.
            using (Script(
                f => { if (!(f is Syrinex.Direct.Gui.Forms.CaptureRunExtractionForm)) return false;
                       ((ComboBox)f.Controls.Find("runComboBox", true)[0]).SelectedIndex = 1;
                       f.Controls.Find("passwordTextBox", true)[0].Text = "S3cret";
                       f.BeginInvoke((Action)((Button)f.Controls.Find("extractButton", true)[0]).PerformClick); return true; },
                f => { if (f is Syrinex.Direct.Gui.Forms.CaptureRunExtractionForm || f.Text != "Extract Run") return false; f.Close(); return true; },
                f => { if (!(f is Syrinex.Direct.Gui.Forms.CaptureRunExtractionForm)) return false;
                       f.BeginInvoke((Action)((Button)f.Controls.Find("closeButton", true)[0]).PerformClick); return true; }))
                BranchUI.ShowRunExtractionForm(mgr, null);

            // The archive may sit in any subfolder of SupportDirectory, but exactly one must match
            // the run id.
            string zip = Directory.GetFiles(mgr.SupportDirectory, id + ".zip", SearchOption.AllDirectories).Single();
            using (var archive = Ionic.Zip.ZipFile.Read(zip))
            {
                Ionic.Zip.ZipEntry entry = archive[id + ".xml"];
                // The entry is encrypted: a wrong password throws BadPasswordException and the
                // right one yields non-empty XML.
                Assert.Throws<Ionic.Zip.BadPasswordException>(() => entry.ExtractWithPassword(new MemoryStream(), "wrong"));
                var xml = new MemoryStream();
                entry.ExtractWithPassword(xml, "S3cret");
                Assert.True(xml.Length > 0);
            }
        }
    }

    public class DuplicateImageProviderTests
    {
        [Fact]
        public void AnImageWithNoFileIsNull()
        {
            var provider = new DuplicateImageProvider { BaseDirectory = Path.GetTempPath() };
            // An item with no image file gives null instead of throwing.
            Assert.Null(provider.GetImage(ImageType.BackGrayscale, new PhysicalItem()));
        }
    }
}
