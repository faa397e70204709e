/*
 * Runs a capture manager end to end with test-only sign-in, repository and analyzer. Load writes
 * cheque images and MICR lines to the hopper folder, BeginCapture scans them into the manager's
 * run, analysis sets each item's status, and Submit checks the run against the repository's rules.
 * The constructor resets the process-wide registries, templates and image folder before each test,
 * and Dispose deletes the test's folder and the hopper. Captures finish asynchronously, so tests
 * count the manager's events and poll with WaitFor. Each capture adds a transaction before
 * BeginCapture, and managers made by NewManager share one cache folder, so later managers see what
 * earlier ones stored.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Syrinex.Direct;
using Syrinex.Direct.Client;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Imaging;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex;
using Syrinex.Imaging;
using Xunit;

// The capture library, the item registries and the image folder are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Syrinex.Direct.Client.Tests
{
    /// <summary>A manager as the branch client derives one; sign-in answers come from the test.</summary>
    public class TestManager : CaptureManagerBase
    {
        /// <summary>
        /// Initialize invokes this delegate directly, so it must be assigned before anything signs
        /// in.
        /// </summary>
        public Func<string, string, UserInfo> SignIn;
        /// <summary>
        /// ChangeUserPassword passes all three arguments here and returns the delegate's answer
        /// unchanged.
        /// </summary>
        public Func<string, string, string, PasswordChangeInfo> PasswordChange;
        /// <summary>
        /// Holds only the last notification, as the username, a space and the email; the new
        /// password is not kept. For example, "ann" and "branch" give "ann branch".
        /// </summary>
        public string Notified;

        public override UserInfo Initialize(string username, string pwd) { return SignIn(username, pwd); }

        public override PasswordChangeInfo ChangeUserPassword(string userName, string oldPwd, string newPwd) { return PasswordChange(userName, oldPwd, newPwd); }

        public override void AddEmailNotificationForResetAndChangePword(string username, string newPassword, string email) { Notified = username + " " + email; }
    }

    /// <summary>Submits a run that passes DataRepositoryBase's rules, keeping runs in the client cache.</summary>
    public class TestRepository : DataRepositoryBase
    {
        /// <summary>
        /// Runs are kept under cachePath by the ClientCacheManager handed to the base.
        /// </summary>
        public TestRepository(string cachePath) : base(new ClientCacheManager { CachePath = cachePath }) { }

        /// <summary>
        /// Registering only writes the run to the cache; nothing is validated here.
        /// </summary>
        public override void RegisterRun(CaptureRun run) { Cache.RegisterRun(run); }

        /// <summary>
        /// Validation comes first, so a refused run stays registered in the cache; only a run that
        /// validates OK is unregistered and reported as Success.
        /// </summary>
        public override SubmissionResult Submit(CaptureRun run)
        {
            if (Validate(run) != ValidationResult.OK)
                return SubmissionResult.Failed;
            Cache.Unregister(run);
            return SubmissionResult.Success;
        }

        /// <summary>
        /// The run status and account name are ignored, so approval follows the same rules as
        /// Submit.
        /// </summary>
        public override SubmissionResult SubmitForApproval(CaptureRun run, string runStatus, string accountName) { return Submit(run); }
    }

    /// <summary>An analyzer with no engine: each item gets an empty analysis and its status from the rules.</summary>
    public class TestAnalyzer : ItemAnalyzerBase
    {
        /// <summary>
        /// Returns a new, empty analysis, so the item's status comes only from what UpdateStatus
        /// derives.
        /// </summary>
        public override CaptureItemAnalysis GetItemAnalysis(PhysicalItem item) { return new CaptureItemAnalysis(); }

        /// <summary>
        /// Only the synchronous path is used; the Begin/End pair throws for any caller.
        /// </summary>
        public override IAsyncResult BeginGetItemAnalysis(PhysicalItem item, AsyncCallback callback, object asyncState) { throw new NotSupportedException(); }

        public override CaptureItemAnalysis EndGetItemAnalysis(IAsyncResult asyncResult) { throw new NotSupportedException(); }

        /// <summary>
        /// Runs to the end on the calling thread. The analysis is filled first and the status is
        /// derived from it, so the completion notice comes last and listeners see the final status.
        /// </summary>
        public override void PerformItemAnalysisAsync(CaptureRun run, PhysicalItem item)
        {
            PerformItemAnalysis(item);
            UpdateStatus(item);
            OnItemAnalysisCompleted(item);
        }
    }

    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose after it, so each test gets a
    /// fresh root folder and freshly reset statics.
    /// </summary>
    public class CaptureSessionTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" format (32 hex digits, no hyphens) makes the folder unique to each test
        /// instance.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "dcli" + Guid.NewGuid().ToString("N"));
        // App.config points the scanner stand-in at this folder.
        readonly string hopper = Path.GetFullPath("hopper");
        /// <summary>
        /// Only Cache is created by the constructor; Config is passed on as the manager's
        /// ConfigDirectory.
        /// </summary>
        string Cache { get { return Path.Combine(root, "cache"); } }
        string Config { get { return Path.Combine(root, "config"); } }

        public CaptureSessionTests()
        {
            Directory.CreateDirectory(Cache);
            // Cheques left by an earlier test would otherwise be scanned into this test's run.
            if (Directory.Exists(hopper))
                Directory.Delete(hopper, true);
            // Image providers default to this test's cache, which is where the first test looks
            // for the saved front image.
            ImageFileProviderBase.DefaultDirectory = Cache;
            // Fresh registries drop the keys, item types and templates left by earlier tests.
            // "Check" is the one item type registered, and it is marked virtual; it is the name
            // AddVirtualItem is given below.
            CaptureFieldDictionary.AvailableKeys = new CaptureKeyCollection();
            CaptureItemType.AvailableItemTypes = new CaptureItemTypeCollection();
            CaptureItemType.AvailableItemTypes.Add(new CaptureItemType("Check") { IsVirtual = true });
            VirtualItem.AvailableTemplates = new ImageTemplateCollection { Template("Check"), Template("VDP") };
            // This switch is static, so it applies to every manager in the process, including
            // those made by NewManager.
            CaptureManagerBase.EnableDataProtection = false;
        }

        /// <summary>
        /// Recursive deletes remove the cache and config folders with everything in them.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(root, true);
            if (Directory.Exists(hopper))
                Directory.Delete(hopper, true);
        }

        /// <summary>
        /// The element fills the whole 120 by 40 template and has "0.00" as its Amount default.
        /// </summary>
        static ImageTemplate Template(string name)
        {
            var t = new ImageTemplate { Name = name, Size = new Size(120, 40) };
            t.Elements.Add(new DynamicTextElement { Key = "Amount", DefaultValue = "0.00", FontName = "DejaVu Sans", EmSize = 12, Location = new Point(0, 0), Size = new Size(120, 40) });
            return t;
        }

        /// <summary>Puts cheques in the hopper: a front and a back TIFF each and its line in micr.txt.</summary>
        void Load(params string[] micrLines)
        {
            // The folder is created on demand, because the constructor deletes the hopper and an
            // earlier Load may already have made it.
            Directory.CreateDirectory(hopper);
            foreach (string line in micrLines)
            {
                // Counting the TIFFs present at each step numbers files on. Two cheques in one
                // call write 000 to 003, and the next cheque starts after whatever files are still
                // there.
                int n = Directory.GetFiles(hopper, "*.tif").Length;
                using (var b = new Bitmap(40, 20))
                {
                    b.Save(Path.Combine(hopper, n.ToString("000") + ".tif"), ImageFormat.Tiff);
                    b.Save(Path.Combine(hopper, (n + 1).ToString("000") + ".tif"), ImageFormat.Tiff);
                }
                // Each cheque gets one line, in the same order as its image pair; the
                // tab-separated fields after the MICR text carry its DBCR and Amount.
                File.AppendAllText(Path.Combine(hopper, "micr.txt"), line + "\n");
            }
        }

        /// <summary>
        /// The condition is checked before the clock, so a condition already met returns at once.
        /// Otherwise it is polled every 50 ms, and the test fails after 30 seconds.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                Thread.Sleep(50);
            }
        }

        TestManager NewManager()
        {
            // Increment 10 is what makes the tests' sequences step 10, 20, 30.
            var cfg = new Syrinex.Direct.Configuration.DeviceConfiguration();
            cfg.SequenceConfiguration = new Syrinex.Direct.Configuration.CaptureSequenceConfiguration { SequenceLength = 9, Increment = 10, Max = 999999999, Warn = 999999999 };
            return new TestManager
            {
                LocalCachePath = Cache,
                LocalDataCachePath = Cache,
                ConfigDirectory = Config,
                DataRepository = new TestRepository(Cache),
                ItemAnalyzer = new TestAnalyzer(),
                DeviceConfiguration = cfg
            };
        }

        [Fact]
        public void CaptureSessionScansAnalysesRescansInsertsAndSubmitsABalancedRun()
        {
            using (TestManager mgr = NewManager())
            {
                // Handlers may run off the test thread, so the counters are bumped with
                // Interlocked and read by WaitFor's polling.
                int completed = 0, rescanned = 0, inserted = 0;
                mgr.ItemCompleted += (s, e) => Interlocked.Increment(ref completed);
                mgr.ItemRescanned += (s, e) => Interlocked.Increment(ref rescanned);
                mgr.ItemInserted += (s, e) => Interlocked.Increment(ref inserted);
                // Two cheques: a debit of 500, then a credit of 300.
                Load(">111>\tDBCR=Debit\tAmount=500", ">222>\tDBCR=Credit\tAmount=300");
                // A transaction is added before capture starts, as in every capture in these
                // tests.
                mgr.AddTransaction();
                mgr.BeginCapture();
                WaitFor(() => completed == 2);
                CaptureRun run = mgr.Run;
                Assert.Equal(2, run.Items.Count);
                var first = (PhysicalItem)run.Items[0];
                Assert.Equal(">111>", first.RawMicr);
                // Sequences follow the configured increment: the first item gets 10 and the second
                // gets 20.
                Assert.Equal(new[] { 10d, 20d }, new[] { first.CaptureSequence, run.Items[1].CaptureSequence });
                Assert.Equal(AnalysisStatus.Passed, first.Analysis.Status);
                Assert.Equal(AnalysisStatus.Passed, ((PhysicalItem)run.Items[1]).Analysis.Status);
                // The front bitonal image is found in the cache folder set as the image default.
                Assert.True(File.Exists(Path.Combine(Cache, ((ImageFileProviderBase)first.ImageProvider).GetFileName(ImageType.FrontBitonal, first))));

                // A rescan request puts the manager in ItemRescan mode. The next scanned cheque
                // replaces the first item instead of being added, so the count stays at two and
                // the mode falls back to NewCapture.
                mgr.ItemRescanRequested(this, new CaptureItemEventArgs(first));
                Assert.Equal(ScanMode.ItemRescan, mgr.Mode);
                Load(">111>\tDBCR=Debit\tAmount=500");
                WaitFor(() => rescanned == 1);
                Assert.Equal(2, run.Items.Count);
                Assert.Equal(ScanMode.NewCapture, mgr.Mode);

                CaptureItemBase second = run.Items[1];
                // An insert request places the next scanned cheque before the given item.
                mgr.ItemInsertRequested(this, new CaptureItemEventArgs(second));
                Load(">333>\tDBCR=Credit\tAmount=200");
                // The inserted item's analysis leaves nothing pending once it completes.
                WaitFor(() => inserted == 1 && completed == 3 && !mgr.HasPendingAnalysis);
                // The inserted item takes index 1 and sequence 11, between its neighbours' 10 and
                // 20; the item it precedes moves to index 2.
                Assert.Equal(">333>", run.Items[1].RawMicr);
                Assert.Equal(11d, run.Items[1].CaptureSequence);
                Assert.Same(second, run.Items[2]);

                var debit = new StringDictionary { { "DBCR", "Debit" } };
                // A virtual item takes the next step of the sequence, 30 after 20, and gets its
                // amount type from the DBCR value.
                VirtualItem vitem = mgr.AddVirtualItem("Check", new Currency(100L), debit);
                Assert.Equal(30d, vitem.CaptureSequence);
                Assert.Equal(AmountType.Debit, vitem.AmountType);
                Assert.Equal(4, run.Items.Count);
                // The extra debit puts the run out of balance, so Submit fails and the manager
                // keeps the run.
                Assert.Equal(SubmissionResult.Failed, mgr.Submit());
                Assert.Same(run, mgr.Run);

                // A matching credit balances the run again, and a successful Submit clears Run.
                mgr.AddVirtualItem("Check", new Currency(100L), new StringDictionary { { "DBCR", "Credit" } });
                Assert.Equal(SubmissionResult.Success, mgr.Submit());
                Assert.Null(mgr.Run);
                // After the second virtual item, the device's sequence stands at 40, ten past the
                // first virtual item's 30.
                Assert.Equal(40d, mgr.Device.CurrentSequence);
            }
        }

        /// <summary>Captures the cheque in the hopper as the first item of a new run.</summary>
        static CaptureItemBase CaptureOne(TestManager mgr)
        {
            // Each call adds its own handler, so the count covers only completions after this
            // call.
            int completed = 0;
            mgr.ItemCompleted += (s, e) => Interlocked.Increment(ref completed);
            mgr.AddTransaction();
            mgr.BeginCapture();
            WaitFor(() => completed == 1);
            return mgr.Run.Items[0];
        }

        [Fact]
        public void SequenceNumberIsKeptAcrossRestarts()
        {
            // The first manager, over an empty cache, starts the sequence at 10.
            Load(">1>");
            using (TestManager mgr = NewManager())
                Assert.Equal(10d, CaptureOne(mgr).CaptureSequence);
            // Emptying the hopper leaves only the second cheque to scan and restarts file
            // numbering at 000.
            Directory.Delete(hopper, true);
            Load(">2>");
            // A new manager over the same cache continues from the stored sequence, so its first
            // item gets 20, not 10.
            using (TestManager mgr = NewManager())
            {
                CaptureItemBase second = CaptureOne(mgr);
                Assert.Equal(">2>", second.RawMicr);
                Assert.Equal(20d, second.CaptureSequence);

                // A cached sequence off the step of ten is read back rounded up to the next ten.
                mgr.Device.CurrentSequence = 25;
            }
            using (TestManager mgr = NewManager())
                Assert.Equal(30d, mgr.Device.CurrentSequence);
        }

        [Fact]
        public void InsertModeEndsWhenItsReferenceItemWasRemoved()
        {
            Load(">1>");
            using (TestManager mgr = NewManager())
            {
                CaptureItemBase item = CaptureOne(mgr);
                mgr.ItemInsertRequested(this, new CaptureItemEventArgs(item));
                // The reference item is removed right after the insert request, before the next
                // cheque is loaded.
                mgr.Run.Items.Remove(item);
                Load(">2>");
                WaitFor(() => mgr.Mode == ScanMode.NewCapture);
                // With its reference item gone, the scanned cheque is not added, and the run stays
                // empty.
                Assert.Empty(mgr.Run.Items);
            }
        }

        [Fact]
        public void CurrentRunIdFileFollowsTheManagersRun()
        {
            using (TestManager mgr = NewManager())
            {
                // Adding a transaction creates the run, whose id the current-run file in the cache
                // then holds.
                mgr.AddTransaction();
                Guid id = mgr.Run.Id;
                Assert.Equal(id, new CurrentRunIdFile(Cache).GetLastKnownRunId());
                // The static reader, given the folder and the file name, agrees with the file
                // object.
                Assert.Equal(id, CaptureManagerBase.GetLastKnownRunId(Cache, CurrentRunIdFile.CurrentRunIdFilename));
                // Clear leaves no current run, which the file then reads as Guid.Empty.
                mgr.Clear();
                Assert.Equal(Guid.Empty, new CurrentRunIdFile(Cache).GetLastKnownRunId());
            }
            // A file emptied by a power failure reads as no run.
            File.WriteAllText(Path.Combine(Cache, CurrentRunIdFile.CurrentRunIdFilename), "");
            Assert.Equal(Guid.Empty, new CurrentRunIdFile(Cache).GetLastKnownRunId());
        }

        [Fact]
        public void RemovingTheRunsOnlyGroupLeavesNoGroupSelected()
        {
            using (TestManager mgr = NewManager())
            {
                Transaction only = mgr.AddTransaction();
                // AddTransaction returns the group it added; removing the run's only group from
                // Groups clears the selection.
                mgr.Run.Groups.Remove(only);
                Assert.Null(mgr.SelectedGroup);
            }
        }

        static PhysicalItem Item(AmountType type, long amount)
        {
            // Items start as Passed, so each validation case fails only on the rule the test
            // changes.
            var item = new PhysicalItem { AmountType = type, Amount = amount };
            item.Analysis.Status = AnalysisStatus.Passed;
            return item;
        }

        [Fact]
        public void SubmitRulesRefuseFailedZeroErrorTypedAndOverLimitItems()
        {
            var repo = new TestRepository(Cache);
            PhysicalItem debit = Item(AmountType.Debit, 500), credit = Item(AmountType.Credit, 500);
            // A credit-and-debit item adds to both sides, so it keeps the run balanced.
            var items = new CaptureItemCollection { debit, credit, Item(AmountType.CreditAndDebit, 200) };
            Assert.Equal(ValidationResult.OK, repo.Validate(items));

            // Each rule is broken, checked, then allowed or undone before the next one, so every
            // assert shows a single rule.
            debit.Analysis.Status = AnalysisStatus.Failed;
            Assert.Equal(ValidationResult.FailedAnalysis, repo.Validate(items));
            repo.AllowFailedItemSubmit = true;
            Assert.Equal(ValidationResult.OK, repo.Validate(items));

            // A limit of 400 is below the 500 credit; 1000 clears it again.
            repo.MaxCreditAmount = 400;
            Assert.Equal(ValidationResult.FailedMaxValue, repo.Validate(items));
            repo.MaxCreditAmount = 1000;

            credit.ItemTypeName = CaptureItemType.Error.Name;
            Assert.Equal(ValidationResult.FailedItemType, repo.Validate(items));
            repo.AllowTypeErrorItemSubmit = true;

            // The credit stays error-typed but is now allowed, so the zero amount is what gets
            // refused.
            credit.Amount = 0;
            Assert.Equal(ValidationResult.FailedZeroAmount, repo.Validate(items));
            // Cancelling the zero credit clears the zero-amount refusal. The sides then differ
            // (700 of debits against 200 of credits), so the run is out of balance.
            credit.Cancelled = true;
            Assert.Equal(ValidationResult.FailedOutOfBalance, repo.Validate(items));
        }

        [Fact]
        public void RunCacheKeepsRunsByDateListsPendingRunsAndRestoresAnUnfinishedSave()
        {
            var run = new CaptureRun { ProcessingDate = new DateTime(2026, 1, 2), Stage = ProcessingStage.ReadyForEngine };
            // One cache manager registers the run and another with the same path and entropy reads
            // it back, so the checks see what the first one stored.
            new ClientCacheManager { CachePath = Cache, DataProtectionEntropy = "client tests" }.RegisterRun(run);

            var cache = new ClientCacheManager { CachePath = Cache, DataProtectionEntropy = "client tests" };
            string path = cache.GetRunPath(run), id = run.Id.ToString();
            // Runs are stored under a folder named for the processing date as eight digits (year,
            // month, day), then in a folder and file named for the run id.
            Assert.Equal(Path.Combine(Cache, "20260102", id, id + ".xml"), path);
            Assert.Equal(new[] { new DateTime(2026, 1, 2) }, cache.GetCachedDates());
            Assert.Equal(run.Id, cache.RetrieveCachedRun(run.Id).Id);
            // RetrieveCachedRuns filters by stage: the one run is ReadyForEngine, and none is
            // Submitted.
            Assert.Single(cache.RetrieveCachedRuns(ProcessingStage.ReadyForEngine));
            Assert.Empty(cache.RetrieveCachedRuns(ProcessingStage.Submitted));
            var pending = new TemporaryStorageList(cache);
            Assert.True(pending.Contains(run.Id));

            // A save copies the last good file aside first; one that never finished leaves that copy.
            File.Copy(path, path + ".bak");
            // The main file is overwritten with unreadable XML, while the copy beside it keeps the
            // good content.
            File.WriteAllText(path, "<broken");
            Assert.True(cache.HasBackup(run));
            // Restoring puts the copy back in place of the broken file, after which HasBackup is
            // false and the run reads with its stage again.
            cache.RestoreBackup(run);
            Assert.False(cache.HasBackup(run));
            Assert.Equal(ProcessingStage.ReadyForEngine, cache.GetCaptureRun(path).Stage);

            run.Stage = ProcessingStage.Submitted;
            // The run is saved as Submitted, and its path is removed from the pending list before
            // the list is saved; a freshly built list then no longer holds the run.
            cache.SaveRun(run);
            pending.RemoveRun(path);
            pending.Save();
            Assert.False(new TemporaryStorageList(cache).Contains(run.Id));
        }
    }
}
