/*
 * Moves capture runs between a local run cache and a remote engine adapter, and falls back to
 * cached data when the adapter throws network or communication errors and caching is enabled.
 * Submit calls the instance SubmitToEngine, which raises BeforeSubmit, validates the run, rewrites
 * signature images, registers each item's images, and then sends a cloned shell run followed by
 * its items in batches of ten. If Submit fails with a network error, the run goes to the offline
 * repository as pending. ProcessReadyForEngineRuns later retries the runs listed in temporary
 * storage. Lock and unlock change cached stages locally where they can and call the adapter
 * otherwise.
 */
using Syrinex.EvvaDex;
using Syrinex.Direct.Branch.ClientService;
using Syrinex.Direct.Branch.Extract;
using Syrinex.Direct.Client;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Common;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Imaging;
using Syrinex.Direct.Messaging;
using Syrinex.Direct.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// The cache given to the base class, Adapter, OfflineRepository and the flags set through
    /// SetConfig are shared by every method here. OfflineRepository is not set by either
    /// constructor, so it has to be assigned before GetCaptureRun reaches its pending check or an
    /// offline Submit needs it.
    /// </summary>
    public class BranchDataRepository : DataRepositoryBase, IBranchDataRepository
    {
        /// <summary>
        /// Adapter stays null here, so it must be assigned through the property before any method
        /// that calls the adapter runs.
        /// </summary>
        public BranchDataRepository(IClientCacheManager cache)
            : this((IEngineAdapter)null, cache)
        {
        }

        /// <summary>
        /// Defaults are caching on, grayscale upload on and selective MICR off. SetConfig can
        /// change all of them later.
        /// </summary>
        public BranchDataRepository(IEngineAdapter apd, IClientCacheManager cache)
            : base(cache)
        {
            Adapter = apd;
            CachingEnabled = true;
            UploadGrayScale = true;
            SelectiveMICR = false;
        }

        /// <summary>
        /// The default filter keeps only entries that parsed to a path and whose file exists. Runs
        /// are not relocked after submission.
        /// </summary>
        public int ProcessReadyForEngineRuns(Guid CurrentRunId, TemporaryStorageList TempStorageList)
        {
            return ProcessReadyForEngineRuns(CurrentRunId, TempStorageList, (CaptureRunPath p) => p != null && p.Exists());
        }

        /// <summary>
        /// Each listed run file is parsed, filtered and loaded from the cache by path, then
        /// submitted, marked as submitted, saved and removed from the list. The return value counts
        /// only runs that reached the end of that sequence. For example, with three files where one
        /// fails the filter, one is the run the caller has open and one submits, the result is 1.
        /// Runs that fail stay in the list for a later pass.
        /// </summary>
        public int ProcessReadyForEngineRuns(Guid CurrentRunId, TemporaryStorageList TempStorageList, Func<CaptureRunPath, bool> filter, bool lockAfterSubmit)
        {
            Trace.WriteLine(string.Format("ProcessReadyForEngineRuns TempStorage count {0}", TempStorageList.GetRunFiles().Count()));
            int uploaded = 0;

            // Entries that do not parse become null paths, so any filter passed in must accept a
            // null argument.
            var paths = TempStorageList.GetRunFiles().Select(CaptureRunPath.TryParse);

            foreach (var path in paths)
            {
                if (!filter(path))
                {
                    if (path == null)
                        Trace.WriteLine("Null path in temporary storage");
                    else
                        Trace.WriteLine(string.Format("'{0}' excluded by filter. CachePath '{1}'. File does{2} exist.",
                            path.FullPath, path.CachePath, path.Exists() ? string.Empty : " not"));
                    continue;
                }

                CaptureRun captureRun = null;
                try
                {
                    Trace.WriteLine(string.Format("Reading Pending Run at {0}'", path.FullPath));
                    captureRun = this.Cache.GetCaptureRun(path.FullPath);

                    // CurrentRunId excludes the run the caller is working on. Runs whose state is
                    // no longer pending have already been handled and are skipped.
                    if (captureRun == null || captureRun.Id == CurrentRunId || !captureRun.State.IsPending())
                    {
                        Trace.WriteLine("Skipping Run.  Either the run is currently in use or is no longer pending.");
                        continue;
                    }

                    Trace.WriteLine("Attempting to submit Pending Run...");

                    // The stage is read before submission so that the relock decision uses the
                    // stage the run was saved with, not the stage OnSubmit sets afterwards.
                    var origStage = captureRun.Stage;

                    this.SubmitToEngine(captureRun);
                    // Only runs that were locked for editing, in Batching or Scanning, are locked
                    // again at the engine after they are submitted.
                    if (lockAfterSubmit && (origStage == ProcessingStage.Batching || origStage == ProcessingStage.Scanning))
                        this.Adapter.LockCaptureRun(captureRun.Id, true);

                    // The state change comes before SaveRun so the saved copy records the
                    // submission. Removal from the list comes after the save, so a failure before
                    // that point leaves the run listed for a retry.
                    captureRun.State.OnSubmit(true);
                    Trace.WriteLine("Saving Run to Disk...");
                    Trace.WriteLine(string.Format("State = {0} Status = {1}", captureRun.Stage, captureRun.Status));
                    this.Cache.SaveRun(captureRun);

                    Trace.WriteLine("Removing Run from Temp Storage List...");
                    TempStorageList.RemoveRun(path.FullPath);

                    uploaded++;

                    Trace.WriteLine("Pending Run Uploaded.");
                    continue;
                }
                catch (WebException)
                {
                    // Network failures leave the run unchanged and still listed, so the next pass
                    // tries it again.
                    continue;
                }
                catch (CommunicationException)
                {
                    // Communication failures are handled the same way as network failures.
                    continue;
                }
                catch (Exception ex)
                {
                    // Any other failure is logged as a warning. OfflineHold is set only on the
                    // loaded object, and this method does not save it. The path also stays in the
                    // list.
                    string msg = new ApplicationException("Cannot submit pending run", ex).ToString();
                    Auditor.LogEvent(msg, EventLogEntryType.Warning);
                    if (captureRun != null)
                        captureRun.Stage = ProcessingStage.OfflineHold;
                    continue;
                }
            }

            // Saving once after the loop writes every removal made during the pass in one step.
            TempStorageList.Save();
            return uploaded;
        }

        /// <summary>
        /// This overload never relocks runs after submission.
        /// </summary>
        public int ProcessReadyForEngineRuns(Guid CurrentRunId, TemporaryStorageList TempStorageList, Func<CaptureRunPath, bool> filter)
        {
            return ProcessReadyForEngineRuns(CurrentRunId, TempStorageList, filter, false);
        }

        /// <summary>
        /// Raised by the instance SubmitToEngine before validation. Handlers receive the run and a
        /// progress object whose TotalSteps is already set.
        /// </summary>
        public event EventHandler<BeforeSubmitEventArgs> BeforeSubmit;

        /// <summary>
        /// Carries the run being submitted and the progress object that the rest of the submission
        /// steps.
        /// </summary>
        public class BeforeSubmitEventArgs : EventArgs
        {
            public CaptureRun Run { get; set; }

            public WorkProgress Progress { get; set; }

            public BeforeSubmitEventArgs(CaptureRun run)
            {
                this.Run = run;
                // A new progress object is created for each submission, so its steps start from
                // zero.
                this.Progress = new WorkProgress();
            }
        }


        /// <summary>
        /// Used to check whether a run is pending offline, to queue runs whose submission hit a
        /// network error, and to remove runs after a successful submit.
        /// </summary>
        public ClientService.IRunRepository OfflineRepository { get; set; }

        public bool AutoCacheOffline { get; set; }

        /// <summary>
        /// When false, adapter failures are rethrown instead of being answered from cached runs.
        /// </summary>
        public bool CachingEnabled { get; set; }

        public IEngineAdapter Adapter { get; set; }

        /// <summary>
        /// Sets the grayscale choice that applies to every item when images are filtered for
        /// upload.
        /// </summary>
        public bool UploadGrayScale { get; set; }

        /// <summary>
        /// Consulted only when UploadGrayScale is false. In that case an item whose "UploadGray"
        /// field equals "1" has grayscale images uploaded.
        /// </summary>
        public bool SelectiveMICR { get; set; }

        /// <summary>
        /// Any exception from the adapter is rethrown when caching is off. When caching is on, the
        /// ids of all cached runs are returned instead, with no filtering by stage or cancellation.
        /// </summary>
        public Guid[] GetAvailableRunIds()
        {
            try
            {
                return Adapter.GetAvailableRunIds();
            }
            catch (Exception ex)
            {
                if (!CachingEnabled)
                    throw;

                Auditor.LogEvent(ex.ToString(), EventLogEntryType.Warning);
                List<Guid> runIds = new List<Guid>();

                foreach (CaptureRun run in Cache.RetrieveCachedRuns())
                    runIds.Add(run.Id);

                return runIds.ToArray();
            }
        }

        /// <summary>
        /// Works like GetAvailableRunIds, except that the cached fallback leaves out runs already
        /// marked cancelled.
        /// </summary>
        public Guid[] GetAvailableForCancelRunIds()
        {
            try
            {
                return Adapter.GetAvailableForCancelRunIds();
            }
            catch (Exception ex)
            {
                if (!CachingEnabled)
                    throw;
                Auditor.LogEvent(ex.ToString(), EventLogEntryType.Warning);
                List<Guid> runIds = new List<Guid>();

                foreach (CaptureRun run in Cache.RetrieveCachedRuns())
                {
                    if (!run.Cancelled)
                        runIds.Add(run.Id);
                }

                return runIds.ToArray();
            }
        }

        /// <summary>
        /// Upload grayscale is passed as null so the current setting is kept. SelectiveMICR is not
        /// changed by this overload.
        /// </summary>
        public void SetConfig(Direct.Configuration.ClientConfiguration config)
        {
            this.SetConfig(
                config.AllowFailedItemSubmit, config.AllowOutOfBalanceSubmit, config.AllowTypeErrorItemSubmit,
                config.AllowZeroAmountOverride, config.AllowZeroItemSubmit, config.AllowOfflineRunSubmit,
                config.AutomaticallyClearImageCache, config.CacheLifeDays);
        }

        /// <summary>
        /// This overload also carries the grayscale and selective MICR settings, so both flags
        /// follow the branch settings.
        /// </summary>
        public void SetConfig(Direct.DepositGateway.Configuration.BranchClientSettings config)
        {
            this.SetConfig(
                config.AllowFailedItemSubmit, config.AllowOutOfBalanceSubmit, config.AllowTypeErrorItemSubmit,
                config.AllowZeroAmountOverride, config.AllowZeroItemSubmit, config.AllowOfflineRunSubmit,
                config.AutomaticallyClearImageCache, config.CacheDurationDays, config.UploadGrayscale);
            this.SelectiveMICR = config.SelectiveMICR;
        }

        /// <summary>
        /// The cache is stopped and restarted on every call. CacheLifeDays changes only when
        /// automatic clearing is on and the duration is positive, and it is assigned after the
        /// restart. For example, (true, 30) sets 30 days, while (true, 0) or (false, 30) keep the
        /// previous lifetime.
        /// </summary>
        public void SetConfig(bool allowFailedItemSubmit, bool allowOutOfBalanceSubmit, bool allowTypeErrorItemSubmit,
            bool allowZeroAmountOverride, bool allowZeroItemSubmit, bool allowOfflineRunSubmit,
            bool automaticallyClearImageCache, int cacheDurationDays, bool? uploadGrayScale = null)
        {
            this.AllowFailedItemSubmit = allowFailedItemSubmit;
            this.AllowOutOfBalanceSubmit = allowOutOfBalanceSubmit;
            this.AllowTypeErrorItemSubmit = allowTypeErrorItemSubmit;
            this.AllowZeroItemSubmit = allowZeroItemSubmit;
            this.AllowZeroAmountOverride = allowZeroAmountOverride;
            this.Cache.AllowOfflineRunSubmit = allowOfflineRunSubmit;
            // A null value keeps the current UploadGrayScale.
            this.UploadGrayScale = uploadGrayScale ?? this.UploadGrayScale;

            this.Cache.Stop();
            this.Cache.Start();

            if (automaticallyClearImageCache && cacheDurationDays > 0)
                this.Cache.CacheLifeDays = cacheDurationDays;
        }

        /// <summary>
        /// Each id is loaded through GetCaptureRun. A run that throws is traced and skipped, so the
        /// collection can hold fewer runs than there are ids.
        /// </summary>
        public CaptureRunCollection GetAvailableRuns()
        {
            CaptureRunCollection runs = new CaptureRunCollection();

            Guid[] runIds = GetAvailableRunIds();
            foreach (var item in runIds)
            {
                try
                {
                    var run = GetCaptureRun(item);
                    runs.Add(run);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("(ThinClientManager.GetAvailableRuns) " + ex.ToString(), "Exception");
                }
            }
            return runs;
        }

        /// <summary>
        /// When offline submission is allowed and the offline repository holds the run as pending,
        /// the cached copy is used without contacting the engine. Otherwise the run is fetched from
        /// the engine, and errors there become null. On a null result with caching on, the cache is
        /// tried. A cached run whose state reports it as an engine run throws
        /// OfflineCachedRunException instead of being returned. Any run that is returned has first
        /// been registered with the cache.
        /// </summary>
        public CaptureRun GetCaptureRun(Guid runId)
        {
            CaptureRun captureRun;

            if (this.CachingEnabled && this.Cache.AllowOfflineRunSubmit && this.OfflineRepository.IsPending(runId))
                captureRun = this.Cache.RetrieveCachedRun(runId);
            else
                captureRun = (CaptureRun)this.TryGetCaptureRunFromEngine(runId);

            if (captureRun == null)
            {
                if (CachingEnabled)
                {
                    captureRun = Cache.RetrieveCachedRun(runId);
                    if (captureRun != null && captureRun.State.IsEngine())
                        throw new OfflineCachedRunException(null);
                }
                else
                    return null;
            }
            if (captureRun != null)
                this.Cache.RegisterRun(captureRun);
            return captureRun;
        }

        /// <summary>
        /// Every exception is logged and turned into null, which GetCaptureRun treats as the engine
        /// being unavailable.
        /// </summary>
        private CaptureRun TryGetCaptureRunFromEngine(Guid runId)
        {
            try
            {
                return GetCaptureRunFromEngine(runId);
            }
            catch (Exception ex)
            {
                Auditor.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// Gets the capture run from the engine.
        /// </summary>
        /// <param name="runId">The run id.</param>
        /// <returns></returns>
        private CaptureRun GetCaptureRunFromEngine(Guid runId)
        {
            CaptureRun run = null;
            Trace.WriteLine(string.Format(">> Adapter.GetCaptureRun( {0} )", runId));
            run = Adapter.GetCaptureRun(runId);
            if (run != null)
            {
                // Updates the run's state to reflect that it was loaded from the engine, before
                // any of its items are used.
                run.State.OnRecalledFromEngine();
                // Items that arrive without an image provider get one that reads images through
                // the adapter. Items that already have a provider keep it.
                foreach (CaptureItemBase item in run.GetAllItems())
                {
                    if (item.ImageProvider == null)
                        item.ImageProvider = new CaptureEngineImageProvider(this.Adapter);
                }
            }
            Trace.WriteLine(string.Format("<< Adapter.GetCaptureRun( {0} )", runId));
            return run;
        }

        /// <summary>
        /// A Guid.Empty answer from the adapter falls through to a search of the cached runs even
        /// when caching is off. Network and communication errors fall through only when caching is
        /// on. Other exception types propagate. The result is the id of the first cached run that
        /// contains the group, or Guid.Empty when none does.
        /// </summary>
        public Guid GetGroupRunId(Guid groupId)
        {
            try
            {
                Guid runId = Adapter.GetGroupRunId(groupId);
                if (runId != Guid.Empty)
                    return runId;
            }
            catch (WebException ex)
            {
                if (!CachingEnabled)
                    throw;
                Auditor.LogEvent(ex.ToString(), EventLogEntryType.Warning);
            }
            catch (CommunicationException ex)
            {
                if (!CachingEnabled)
                    throw;
                Auditor.LogEvent(ex.ToString(), EventLogEntryType.Warning);
            }

            CaptureRun run = Cache.TryFindRun(r => r.Groups[groupId] != null);

            if (run != null)
                return run.Id;
            else
                return Guid.Empty;
        }

        /// <summary>
        /// Same lookup as GetGroupRunId, except that cached runs are searched for the item id.
        /// </summary>
        public Guid GetItemRunId(Guid itemId)
        {
            try
            {
                Guid runId = Adapter.GetItemRunId(itemId);
                if (runId != Guid.Empty)
                    return runId;
            }
            catch (WebException ex)
            {
                if (!CachingEnabled)
                    throw;
                Auditor.LogEvent(ex.ToString(), EventLogEntryType.Warning);
            }
            catch (CommunicationException ex)
            {
                if (!CachingEnabled)
                    throw;
                Auditor.LogEvent(ex.ToString(), EventLogEntryType.Warning);
            }

            CaptureRun run = Cache.TryFindRun(r => r.Items[itemId] != null);

            if (run != null)
                return run.Id;
            else
                return Guid.Empty;
        }

        /// <summary>
        /// Gets the runs by stage.
        /// </summary>
        /// <param name="stage">The stage.</param>
        /// <returns></returns>
        public CaptureRunCollection GetRunsByStage(ProcessingStage stage)
        {
            CaptureRunCollection runs = GetAvailableRuns();

            // Walking backwards means RemoveAt never shifts an index the loop has not visited yet.
            for (int i = runs.Count - 1; i >= 0; i--)
            {
                if (runs[i].Stage != stage)
                    runs.RemoveAt(i);
            }

            return runs;
        }

        /// <summary>
        /// Unlocks the capture run.
        /// </summary>
        /// <param name="runId">The run id.</param>

        public void UnlockCaptureRun(Guid runId)
        {
            Trace.WriteLine(string.Format("DataRepository.UnlockCaptureRun( {0} )", runId));
            var run = Cache.RetrieveCachedRun(runId);
            // A cached run in Batching goes back to Ready, and one in Scanning goes back to
            // Scanned, without calling the adapter. A cached run already in Ready, Transmitted or
            // Scanned is left alone. A run that is not cached, or is in any other stage, is
            // unlocked at the adapter.
            if (run != null && run.Stage == ProcessingStage.Batching)
                run.Stage = ProcessingStage.Ready;
            else if (run != null && run.Stage == ProcessingStage.Scanning)
                run.Stage = ProcessingStage.Scanned;
            else if (run == null || (run.Stage != ProcessingStage.Ready && run.Stage != ProcessingStage.Transmitted && run.Stage != ProcessingStage.Scanned))
                Adapter.LockCaptureRun(runId, false);

            if (run != null)
            {
                run.IsLocked = false;

                // RegisterRun is called with the changed run before Unregister, in the same order
                // LockCaptureRun uses.
                Cache.RegisterRun(run);
                Cache.Unregister(run);

                Trace.WriteLine(string.Format("DataRepository.UnlockCaptureRun( runId: {0}, stage: {1} )", runId, run.Stage));
            }
        }

        /// <summary>
        /// There is no offline fallback here. Network and communication errors reach the caller
        /// unchanged, and the adapter's integer result is mapped by InterpretReturnValue.
        /// </summary>
        public UpdateCancelResult UpdateGroupCancel(Guid id, bool isCancelled)
        {
            try
            {
                return InterpretReturnValue(Adapter.UpdateGroupCancel(id, isCancelled));
            }
            catch (WebException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
        }

        /// <summary>
        /// Like UpdateGroupCancel, this has no cached fallback for items.
        /// </summary>
        public UpdateCancelResult UpdateItemCancel(Guid id, bool isCancelled)
        {
            try
            {
                return InterpretReturnValue(Adapter.UpdateItemCancel(id, isCancelled));
            }
            catch (WebException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike the group and item versions, a run cancel can be completed against the cache when
        /// caching is on.
        /// </summary>
        public UpdateCancelResult UpdateRunCancel(Guid id, bool isCancelled)
        {
            try
            {
                return InterpretReturnValue(Adapter.UpdateRunCancel(id, isCancelled));
            }
            catch (WebException ex)
            {
                if (!CachingEnabled)
                    throw;
                Auditor.LogEvent(ex.ToString(), EventLogEntryType.Warning);
                // Offline, the cancel is recorded on the cached run and reported as Success. A run
                // that is not cached rethrows the error.
                CaptureRun cachedRun = Cache.RetrieveCachedRun(id);
                if (cachedRun == null)
                    throw;
                cachedRun.Cancelled = true;
                Cache.RegisterRun(cachedRun);

                return UpdateCancelResult.Success;
            }
            catch (CommunicationException ex)
            {
                if (!CachingEnabled)
                    throw;
                Auditor.LogEvent(ex.ToString(), EventLogEntryType.Warning);
                CaptureRun cachedRun = Cache.RetrieveCachedRun(id);
                if (cachedRun == null)
                    throw;
                cachedRun.Cancelled = true;
                Cache.RegisterRun(cachedRun);

                return UpdateCancelResult.Success;
            }
        }

        /// <summary>
        /// A positive value means Success, zero means Released and a negative value means NotFound.
        /// For example, 3 gives Success and -1 gives NotFound.
        /// </summary>
        private UpdateCancelResult InterpretReturnValue(int retVal)
        {
            if (retVal > 0)
                return UpdateCancelResult.Success;
            else if (retVal == 0)
                return UpdateCancelResult.Released;
            else
                return UpdateCancelResult.NotFound;
        }

        /// <summary>
        /// Locks the capture run.
        /// </summary>
        /// <param name="runId">The run id.</param>

        public void LockCaptureRun(Guid runId)
        {
            Trace.WriteLine(string.Format("DataRepository.LockCaptureRun( {0} )", runId));
            var run = Cache.RetrieveCachedRun(runId);
            // Mirrors UnlockCaptureRun. Cached Ready becomes Batching and cached Scanned becomes
            // Scanning, locally. A cached run already in Batching or Scanning needs no adapter
            // call. Every other case, including an uncached run, is locked at the adapter.
            if (run != null && run.Stage == ProcessingStage.Ready)
                run.Stage = ProcessingStage.Batching;
            else if (run != null && run.Stage == ProcessingStage.Scanned)
                run.Stage = ProcessingStage.Scanning;
            else if (run == null || (run.Stage != ProcessingStage.Batching && run.Stage != ProcessingStage.Scanning))
                Adapter.LockCaptureRun(runId, true);

            if (run != null)
            {
                run.IsLocked = true;

                Cache.RegisterRun(run);
                Cache.Unregister(run);

                Trace.WriteLine(string.Format("LockCaptureRun(runId: {0}, stage: {1})", runId, run.Stage));
            }
        }

        /// <summary>
        /// Returns Success without contacting the adapter or changing the run.
        /// </summary>
        public override SubmissionResult SubmitForApproval(CaptureRun run, string runStatus, string accountName)
        {
            return SubmissionResult.Success;
        }

        /// <summary>
        /// Deletes the backup.
        /// </summary>
        /// <param name="run">The run.</param>
        /// <returns></returns>
        public bool DeleteBackup(CaptureRun run)
        {
            bool deleted = false;

            // A file is deleted only when a path is set and the file exists. A true result means a
            // file was removed.
            if (run != null && !string.IsNullOrEmpty(run.BackupPath))
            {
                if (File.Exists(run.BackupPath))
                {
                    Trace.WriteLine(string.Format("Cache: Deleting run[{0}] backup '{1}'", run.Id, run.BackupPath));
                    File.Delete(run.BackupPath);
                    deleted = true;
                    Trace.WriteLine("Cache: Run backup deleted.");
                }
            }
            // The path is cleared for any non-null run, even when no file was found. A false
            // result therefore does not mean the path is still stored.
            if (run != null)
                run.BackupPath = string.Empty;
            return deleted;
        }

        public RiskReviewDetails PerformRiskReview(PhysicalItem item, string img, RiskReviewConfiguration riskConfig)
        {
            // Risk review is passed straight to the adapter, with no cached fallback.
            return Adapter.PerformRiskReview(item, img, riskConfig);
        }

        /// <summary>
        /// Submits the specified CaptureRun.
        /// </summary>
        /// <param name="run"></param>
        /// <returns></returns>
        public override SubmissionResult Submit(CaptureRun run)
        {
            try
            {
                Trace.WriteLine(string.Format("DataRepository.Submit ( {0} )", run.Id));
                Trace.WriteLine(string.Format("Stage: {0}, Status: {1}, Cancelled: {2}, ItemCount: {3}, Worktype: {4}, BranchName: {5}",
                    run.Stage, run.Status, run.Cancelled, run.AllItemsCount, run.WorkTypeName, run.BranchName));

                // Validation failures from SubmitToEngine throw and are handled by the catch block
                // below, like transport failures.
                SubmitToEngine(run);

                // this should change the stage to Transmitted...
                run.State.OnSubmit(true);

                // Clearing the run from the offline repository is best effort. A failure there is
                // logged and the submit is still reported as successful.
                if (this.OfflineRepository != null)
                {
                    try
                    {
                        // remove it if its already there
                        this.OfflineRepository.RemoveRun(run.Id);
                    }
                    catch (Exception ex)
                    {
                        Auditor.LogEvent(ex.ToString(), EventLogEntryType.Warning);
                        Auditor.LogMessageVerbose(ex.ToString());
                    }
                }
                DeleteBackup(run);

                return SubmissionResult.Success;
            }
            catch (Exception ex)
            {
                Auditor.LogMessage(ex.ToString());

                // The error is rethrown when caching is off, or when offline submission is
                // disallowed and the run is not cancelled. Cancelled runs may therefore be queued
                // offline even when offline submission is disallowed.
                if (!CachingEnabled || (!Cache.AllowOfflineRunSubmit && !run.Cancelled))
                    throw;

                // Only transport-level failures queue the run's cache path as pending and return
                // SavedAsPending.
                if (ex is System.Net.WebException
                        || ex is VirtualConnectionException
                        || ex is CommunicationException)
                {
                    OfflineRepository.SubmitPendingRun(Cache.GetRunPath(run));

                    // this should change the stage to OfflineHold...
                    run.State.OnSubmit(false);
                    DeleteBackup(run);
                    return SubmissionResult.SavedAsPending;
                }

                // Any other failure, including a validation failure, rejects the run. The result
                // is Locked for LockedRunException and Failed for everything else.
                Auditor.LogError(new ApplicationException("An unknown exception occurred while submitting a run.", ex));

                run.State.OnReject();
                return ex is LockedRunException ? SubmissionResult.Locked : SubmissionResult.Failed;
            }
            finally
            {
                // The cache is flushed on every exit, including rethrows.
                Cache.Flush();
            }

        }

        /// <summary>
        /// Directs the engine adapter to cache the CaptureRun.
        /// </summary>
        /// <param name="run"></param>
        public override void RegisterRun(CaptureRun run)
        {
            // A null run is ignored instead of being passed to the cache.
            if (run != null)
                Cache.RegisterRun(run);
        }

        /// <summary>
        /// Sends every available image of one item in a single wrapper. Network and communication
        /// errors are only traced, so callers continue, while other exceptions propagate.
        /// </summary>
        public void RegisterImages(CaptureItemBase item, CaptureRun run)
        {
            // For example, with UploadGrayScale false and SelectiveMICR true, a field value of "1"
            // turns grayscale on. A value of "0" or a missing field keeps it off. When
            // UploadGrayScale is true the field is ignored.
            bool uploadGray = UploadGrayScale;
            if (!uploadGray && SelectiveMICR && item.Fields.Contains("UploadGray"))
            {
                uploadGray = item.Fields["UploadGray"] == "1";
            }

            TransmitImageWrapper wrapper = new TransmitImageWrapper()
            {
                CaptureRunGuid = run.Id,
                CaptureRunDate = run.ProcessingDate,
                Images = CaptureEngineAdapter.GetNewImageWrappers(item, run).FilterGrayScaleImages(uploadGray)
            };
            try
            {
                Adapter.RegisterImages(new TransmitImageWrapper[] { wrapper }.ToArray());
            }
            catch (WebException ex)
            {
                Trace.WriteLine("Cannot RegisterImages " + ex);
            }
            catch (CommunicationException ex)
            {
                Trace.WriteLine("Cannot RegisterImages " + ex);
            }
        }

        /// <summary>
        /// This overload discards progress reporting by passing a new WorkProgress.
        /// </summary>
        internal static void SubmitToEngine(CaptureRun captureRun, IEngineAdapter adapter)
        {
            SubmitToEngine(captureRun, adapter, new WorkProgress());
        }

        /// <summary>
        /// Works on a clone so the caller's run keeps its items and sequences. The clone is sent
        /// first as an empty shell with group links fixed up. Its items are then sent in batches of
        /// ten, and the transmission is closed with the original run. Progress advances by one for
        /// the shell and by ten for each batch, including a final partial batch; 23 items give
        /// batches of 10, 10 and 3, which add 30 steps.
        /// </summary>
        private static void SubmitAsBatchedClone(CaptureRun captureRun, IEngineAdapter adapter, WorkProgress progress)
        {
            CaptureRun captureRunClone = (CaptureRun)captureRun.Clone();

            // these are items with image bytes that won't be sent in the first part
            List<CaptureItemBase> allItems = captureRunClone.GetAllItems().Select(i => { i.CaptureSequence = i.OriginalCapSequence = 0; return i; }).ToList();

            // setup the RemovedItems. from the leaf code I believe these need to be nested in
            // a group that is marked as removed...
            var removedGroup = new CaptureGroup()
            {
                Id = Guid.NewGuid(),
                Origin = captureRunClone.Origin,
                EnforceConstraints = false,
                Cancelled = true,
                Removed = true,
                Level = CaptureLevel.TransactionLevel
            };

            // Removed items are pointed at this synthetic cancelled and removed group, which is
            // added to the clone's groups.
            captureRunClone.Groups.Add(removedGroup);

            captureRunClone.RemovedItems.ToGenericList()
                .ForEach(i => { i.TransactionGuid = removedGroup.Id; });

            // Every item in a group is tied to its containing group through TransactionGuid before
            // the items are split off.
            foreach (CaptureGroup group in captureRunClone.Groups)
                foreach (CaptureItemBase item in group.Items)
                    item.TransactionGuid = group.Id;

            // send the shell
            captureRunClone.ClearItems();
            adapter.TransmitRun(captureRunClone);

            progress.Step();

            // send the image data
            int batchSize = 10;
            foreach (IEnumerable<CaptureItemBase> batch in allItems.Batch(batchSize))
            {
                adapter.TransmitItems(batch, captureRun.Id);
                progress.StepBy(batchSize);
            }
            // close out the run
            adapter.CloseTransmission(captureRun);
        }

        /// <summary>
        /// A fresh SubmitId is set on the caller's run for each attempt, so a retry does not reuse
        /// the previous id.
        /// </summary>
        internal static void SubmitToEngine(CaptureRun captureRun, IEngineAdapter adapter, WorkProgress progress)
        {
            DateTime start = DateTime.Now;
            Auditor.LogMessage("SubmitAllImages Time (ms): " + (DateTime.Now - start).TotalMilliseconds, "Debug");

            captureRun.SubmitId = Guid.NewGuid();
            SubmitAsBatchedClone(captureRun, adapter, progress);
        }

        public void SubmitToEngine(CaptureRun captureRun)
        {
            BeforeSubmitEventArgs args = new BeforeSubmitEventArgs(captureRun);
            // For example, a run with 5 items gets 5 * 2 + 2 = 12 total steps.
            args.Progress.TotalSteps = captureRun.GetAllItems().ToList().Count * 2 + 2;

            if (BeforeSubmit != null)
                BeforeSubmit(this, args);

            ValidationResult validation = base.Validate(captureRun.Items);
            // Validation blocks submission only for runs that are neither auto-submitted nor
            // cancelled. Results not listed in the switch get only the base message.
            if (validation != ValidationResult.Valid && !captureRun.AutoSubmitted && !captureRun.Cancelled)
            {
                string message = "Deposit contains invalid items.";
                switch (validation)
                {
                    case ValidationResult.FailedItem:
                        message += "One or more items failed analysis.";
                        break;
                    case ValidationResult.TypeError:
                        message += "One or more items were invalid.";
                        break;
                    case ValidationResult.MaximumExceeded:
                        message += "One or more items exceeded the maximum value allowed.";
                        break;
                    case ValidationResult.OutOfBalance:
                        message += "The items are out of balance.";
                        break;
                    case ValidationResult.ZeroAmount:
                        message += "One or more items have a zero amount.";
                        break;
                }
                throw new ApplicationException(message);
            }

            try
            {
                try
                {
                    // Signature replacement runs before the image upload so that rewritten back
                    // images are sent. Its failures are logged and do not stop the submission.
                    ReplaceSignatureItemImage(captureRun);
                }
                catch (Exception ex)
                {
                    Auditor.LogError(new ApplicationException(string.Format("Failed to replace signture item for run {0}", captureRun.Id), ex));
                }

                args.Progress.Message = Properties.Resources.MessageSubmittingImages;
                // Images go up before the run itself. Items already marked Submitted by an earlier
                // pass are not sent again.
                SubmitAllImages(captureRun, Adapter, UploadGrayScale, args.Progress, SelectiveMICR);
                args.Progress.Message = Properties.Resources.MessageSubmittingItems;
                SubmitToEngine(captureRun, Adapter, args.Progress);
            }
            catch (WebException ex)
            {
                Auditor.LogError(new ApplicationException(string.Format("Failed to submit run {0}", captureRun.Id), ex));
                throw;
            }
            catch (CommunicationException ex)
            {
                Auditor.LogError(ex);
                throw;
            }
            catch (Exception ex)
            {
                Auditor.LogError(new ApplicationException(string.Format("Failed to submit run {0}", captureRun.Id), ex));
                throw;
            }
            finally
            {
                // Progress is marked as no longer working on every exit path.
                args.Progress.IsWorking = false;
            }
        }

        /// <summary>
        /// This overload discards progress and leaves selective MICR off.
        /// </summary>
        internal static void SubmitAllImages(CaptureRun run, IEngineAdapter adapter, bool uploadGrayscale)
        {
            SubmitAllImages(run, adapter, uploadGrayscale, new WorkProgress());
        }

        /// <summary>
        /// Sends one RegisterImages call for each item whose images are still Unsubmitted. Progress
        /// steps for every item, skipped or not.
        /// </summary>
        internal static void SubmitAllImages(CaptureRun run, IEngineAdapter adapter, bool uploadGrayScale, WorkProgress progress, bool selectiveMICR = false)
        {
            foreach (CaptureItemBase item in run.GetAllItems())
            {
                if (item.ImageStage == ProcessingStage.Unsubmitted)
                {
                    bool currentUploadGrayScale = uploadGrayScale;
                    if (!uploadGrayScale && selectiveMICR && item.Fields.Contains("UploadGray"))
                    {
                        currentUploadGrayScale = (item.Fields["UploadGray"] == "1");
                    }
                    TransmitImageWrapper wrapper = new TransmitImageWrapper();
                    wrapper.CaptureRunGuid = run.Id;
                    wrapper.CaptureRunDate = run.ProcessingDate;
                    wrapper.Images = GetNewImageWrappers(item, run).FilterGrayScaleImages(currentUploadGrayScale);

                    TransmitImageWrapper[] wraps = new[] { wrapper };
                    Trace.WriteLine("Adapter.RegisterImages: " + item.Id);
                    Trace.WriteLine("UploadGrayScale Value: " + uploadGrayScale.ToString());
                    Trace.WriteLine("UploadGray: " + item.Fields["UploadGray"]);

                    adapter.RegisterImages(wraps);

                    // The stage changes only after the adapter call returns, so an exception
                    // leaves this item Unsubmitted for the next attempt.
                    item.ImageStage = ProcessingStage.Submitted;
                }

                progress.Step();
            }
        }

        /// <summary>
        /// Gets the image wrappers.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="run"></param>
        /// <returns></returns>
        private static ImageWrapper[] GetNewImageWrappers(CaptureItemBase item, CaptureRun run)
        {
            ArrayList wrappers = new ArrayList();
            ImageWrapper wrapper = null;

            // Builds at most one wrapper per ImageType value, in enum order. An item with no image
            // bytes yields an empty array.
            foreach (ImageType imagetype in Enum.GetValues(typeof(ImageType)))
            {
                wrapper = GetNewImageWrapper(imagetype, item);
                if (wrapper != null)
                {
                    wrappers.Add(wrapper);
                }
            }

            return (ImageWrapper[])wrappers.ToArray(typeof(ImageWrapper));
        }

        /// <summary>
        /// Without a provider, the four in-memory byte arrays are read, empty arrays count as
        /// absent and any other image type gives null. With a provider, the provider's bytes are
        /// returned as they come. A null item gives null.
        /// </summary>
        private static byte[] GetImageBytes(ImageType type, CaptureItemBase item)
        {
            if (item != null)
            {
                if (item.ImageProvider == null)
                {
                    switch (type)
                    {
                        case ImageType.FrontBitonal:
                            if (!item.FrontBitonalBytes.IsNullOrEmpty())
                                return item.FrontBitonalBytes;
                            break;

                        case ImageType.FrontGrayscale:
                            if (!item.FrontGrayscaleBytes.IsNullOrEmpty())
                                return item.FrontGrayscaleBytes;
                            break;

                        case ImageType.BackBitonal:
                            if (!item.BackBitonalBytes.IsNullOrEmpty())
                                return item.BackBitonalBytes;
                            break;

                        case ImageType.BackGrayscale:
                            if (!item.BackGrayscaleBytes.IsNullOrEmpty())
                                return item.BackGrayscaleBytes;
                            break;
                    }
                }
                else
                    return item.GetImageBytes(type);
            }

            return null;
        }

        private static ImageWrapper GetNewImageWrapper(ImageType type, CaptureItemBase item)
        {
            // An image type with no bytes gets no wrapper, which is how GetNewImageWrappers skips
            // it.
            byte[] bytes = GetImageBytes(type, item);
            if (bytes != null)
                return new ImageWrapper() { ItemGuid = item.Id, ImageData = bytes, ImageType = type };
            return null;
        }

        /// <summary>
        /// The message passed in is modified: its destination becomes Pending and its branch name
        /// becomes the default. It is then wrapped with the current time and sent as XML. The
        /// adapter's integer result is cast to MessageSubmissionStatus, and every exception is
        /// logged and rethrown.
        /// </summary>
        public MessageSubmissionStatus SubmitMessage(Message m)
        {

            try
            {
                m.Destination = ProcessingStage.Pending;
                //---Setting BranchName manually for messages---
                m.BranchName = CaptureRun.DefaultBranchName;

                MessageTransmission transmission = new MessageTransmission() { Content = m, TransmissionDate = DateTime.Now };
                return (MessageSubmissionStatus)Adapter.SubmitMessage(transmission.ToXmlElement());
            }
            catch (System.Net.WebException ex)
            {
                Auditor.LogError(ex);
                throw;
            }
            catch (System.ServiceModel.CommunicationException ex)
            {
                Auditor.LogError(ex);
                throw;
            }
            catch (Exception ex)
            {
                Auditor.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Only runs in Ready, Scanned, Batching or Scanning that the queue also lists by id are
        /// written to the zip. Each exported run is removed from the queue, marked Submitted and
        /// Unapproved, and saved to the cache. The return value counts the runs written.
        /// </summary>
        public int ExportPendingRuns(CaptureRunZipInfo zipInfo)
        {
            int exportedCount = 0;
            TemporaryStorageList queue = new TemporaryStorageList(this.Cache);

            using (CaptureRunZipFile runZip = new CaptureRunZipFile(zipInfo))
            {
                foreach (String path in queue.GetRunFiles())
                {
                    CaptureRun run = Cache.GetCaptureRun(path);

                    if (run != null && (run.Stage == ProcessingStage.Ready || run.Stage == ProcessingStage.Scanned || run.Stage == ProcessingStage.Batching || run.Stage == ProcessingStage.Scanning))
                    {

                        if (queue.Contains(run.Id))
                        {
                            runZip.AddRun(run);
                            queue.RemoveRun(path);
                            run.Stage = ProcessingStage.Submitted;
                            run.Status = CaptureRunStatus.Unapproved;

                            Cache.SaveRun(run);

                            exportedCount++;
                        }
                    }
                }
            }

            return exportedCount;
        }

        /// <summary>
        /// Replaces signature item image for Teller application
        /// </summary>
        /// <param name="run">SignatureItem run</param>
        private void ReplaceSignatureItemImage(CaptureRun run)
        {
            // This query is lazy, so it is evaluated again on every use and sees later changes to
            // run.Items.
            var signatureItems = run.Items
                .OfType<CaptureItemBase>()
                .Where(i => i.Fields["SignatureItem"] == "1");

            // For each group, only the first signature item is used. Its front images are copied
            // onto the back images of the group's virtual items.
            foreach (CaptureContainerBase group in run.Groups)
            {
                var signatureItem = signatureItems
                    .FirstOrDefault(si => si.ParentGroup.Id == group.Id);
                if (signatureItem == null)
                    continue;

                byte[] frontBitonal = null, frontGrayscale = null;

                var virtualItems = run.Items.OfType<CaptureItemBase>()
                    .Where(i => i is VirtualItem && i.ParentGroup.Id == group.Id);

                foreach (var virtItem in virtualItems)
                {
                    // Front bytes are fetched on the first virtual item. A null result is tried
                    // again for the next virtual item.
                    frontBitonal = frontBitonal ?? signatureItem.GetImageBytes(ImageType.FrontBitonal);
                    frontGrayscale = frontGrayscale ?? signatureItem.GetImageBytes(ImageType.FrontGrayscale);

                    LocalFileImageProvider lclProvider = virtItem.ImageProvider as LocalFileImageProvider;
                    // The back bitonal image is overwritten only for local-file providers where
                    // that image file already exists. The item is then marked Unsubmitted so
                    // SubmitAllImages uploads it again.
                    if (lclProvider != null &&
                        (frontBitonal != null) &&
                        File.Exists(Path.Combine(lclProvider.GetRunDirectory(), lclProvider.GetPath(ImageType.BackBitonal, virtItem))))
                    {
                        lclProvider.WriteBytes(frontBitonal, virtItem, ImageType.BackBitonal);
                        virtItem.ImageStage = ProcessingStage.Unsubmitted;
                    }
                    // The grayscale back image is rewritten under the same conditions, but the
                    // item's image stage is left unchanged.
                    if (lclProvider != null &&
                        (frontGrayscale != null) &&
                        File.Exists(lclProvider.GetPath(ImageType.BackGrayscale, virtItem)))
                    {
                        lclProvider.WriteBytes(frontGrayscale, virtItem, ImageType.BackGrayscale);
                    }
                }
            }

            // remove signature items
            foreach (var item in signatureItems.ToArray())
            {
                // ToArray takes a snapshot first, because the lazy query reads run.Items while
                // items are being removed. Moved items are flagged removed and cancelled, and
                // SubmitAsBatchedClone then places them under its removed group.
                run.Items.Remove(item);
                item.Removed = item.Cancelled = true;
                run.RemovedItems.Add(item);
            }
        }
    }
}
