/*
 * Runs memo posting for one schedule on a repeating timer. ThreadProc calls ProcessJobs once per
 * cycle. ProcessJobs reloads the provider configurations, then fetches the deposit items due for
 * posting. Each item is handed to a provider picked by its configuration's provider type, and the
 * job's result is written back. Counters are updated with Interlocked and mirrored to the optional
 * process manager. GetStatus builds a snapshot from the schedule, the last job and the current job
 * list, using their Clone results.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Threading;
using System.Collections.Generic;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.DepositGateway.Core;
using StatusType = Syrinex.Direct.DepositGateway.Services.MemoPost.MemoPostJob.MemoPostStatus;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    /// <summary>
    /// Clone returns a new task built from the same schedule and manager references, so its
    /// counters, job list and caches start empty.
    /// </summary>
    public class MemoPostProcessTask : MemoPostBaseTask, ICloneable
    {
        /// <summary>
        /// This lock object is static, so it is shared by every instance of this class: job loading
        /// and status snapshots in one schedule's task wait on those of all other tasks.
        /// </summary>
        private static object _syncJobs = new object();
        /// <summary>
        /// LoadDeposits replaces this list on every cycle. PostDeposits walks it, and GetStatus
        /// copies it while holding _syncJobs.
        /// </summary>
        private List<MemoPostJob> _lsMemoPostJobs = new List<MemoPostJob>(); //list of jobs 
        private MemoPostProcessManager _procMgr;
        private object _syncConfigs;
        /// <summary>
        /// LoadDeposits makes a fresh id each cycle. It is passed to the data controller when items
        /// are fetched and stamped on each job that reaches a provider.
        /// </summary>
        private Guid _jobId;
        private Direct.DepositGateway.Core.MemoPostSchedule _schedule;
        /// <summary>
        /// This clone is taken before the job's start time is set and before Post runs, so status
        /// reports show the job as it was when picked up.
        /// </summary>
        private MemoPostJob _lastJob;
        /// <summary>
        /// GetMemoPostProvider fills this lazily, and it is kept across cycles, so each provider
        /// type gets one instance per task.
        /// </summary>
        private Dictionary<MemoPostProviderType, MemoPostProvider> _dictMemoPostProviders;
        /// <summary>
        /// Keyed by configuration Guid, which jobs carry as ProviderId; LoadProviders reloads it
        /// each cycle.
        /// </summary>
        private Dictionary<Guid, MemoPostConfigBase> _dictMemoPostConfigs;

        /// <summary>
        /// These totals add up over every cycle since construction; nothing shown resets them. For
        /// every Post call that returns, exactly one of the succeeded or failed counters is
        /// incremented.
        /// </summary>
        private long _nItemsPosted = 0;
        private long _nItemsFailed = 0;
        private long _nItemsSucceeded = 0;
        private long _nItemsMarkedForPosting = 0;

        public MemoPostProcessTask(Direct.DepositGateway.Core.MemoPostSchedule schedule, MemoPostProcessManager procMgr)
        {
            this._schedule = schedule;
            this._syncConfigs = new object();
            // For example, the task name becomes "MemoPost\Schedule\" followed by the schedule
            // Guid in its default string form.
            TaskName = "MemoPost\\" + String.Format("{0}\\{1}", "Schedule", this._schedule.ScheduleId.ToString());
            _procMgr = procMgr;
        }

        #region Properties
        public long ItemsMarkedForPosting { get { return _nItemsMarkedForPosting; } }

        public long ItemsPosted { get { return _nItemsPosted; } }

        public long ItemsSucceeded { get { return _nItemsSucceeded; } }

        public long ItemsFailed { get { return _nItemsFailed; } }

        public Guid ScheduleId { get { return this._schedule.ScheduleId; } }

        public string ScheduleName { get { return this._schedule.ToString(); } }
        #endregion Properties

        /// <summary>
        /// MemoPostingBegin is raised once when ThreadProc starts and MemoPostingCompleted once
        /// after its loop ends; the sender is this task and the event args are null.
        /// </summary>
        public event EventHandler MemoPostingBegin = null;
        public event EventHandler MemoPostingCompleted = null;

        #region Private Methods
        /// <summary>
        /// Replaces the cached configurations while holding _syncConfigs. If the result is null or
        /// empty it is still stored, so PostDeposits then logs every item as lacking a
        /// configuration.
        /// </summary>
        private void LoadProviders()
        {
            MemoPostLogging.LogStatus("Call LoadProviders");

            lock (_syncConfigs)
            {
                if (this._dictMemoPostConfigs != null)
                    this._dictMemoPostConfigs.Clear();

                //cache them ina dictionary
                this._dictMemoPostConfigs = MemoPostDataController.GetMemoPostConfigurations();
                if (this._dictMemoPostConfigs == null || this._dictMemoPostConfigs.Count == 0)
                {
                    MemoPostLogging.LogStatus("Failed To Load Providers", EventLogEntryType.Information);
                    return;
                }
                else
                {
                    MemoPostLogging.LogStatus("MemoPostConfigs Count: " + this._dictMemoPostConfigs.Count, EventLogEntryType.Information, null);
                }
            }
        }
        /// <summary>
        /// Replaces the job list with the items for this schedule and export configuration, then
        /// adds their count to the marked total. For example, cycles of 3 and then 5 items leave
        /// ItemsMarkedForPosting at 8.
        /// </summary>
        private void LoadDeposits()
        {
            lock (_syncJobs)
            {
                if (this._lsMemoPostJobs != null)
                    this._lsMemoPostJobs.Clear();

                // The new id is made before the fetch so that the fetched items can be tied to
                // this cycle.
                _jobId = Guid.NewGuid();

                this._lsMemoPostJobs = MemoPostDataController.GetMerchantDepositItemsToMemoPost(_jobId, this._schedule.ScheduleId, this._schedule.ExportConfigId);
                int x = this._lsMemoPostJobs.Count;
                Interlocked.Add(ref this._nItemsMarkedForPosting, x);
            }
        }
        /// <summary>
        /// Configurations are loaded before deposits so that PostDeposits looks jobs up against
        /// this cycle's configurations.
        /// </summary>
        private void RetrieveJobs()
        {
            MemoPostLogging.LogStatus("Call Retrieve Jobs");

            this.LoadProviders();
            this.LoadDeposits();
        }
        /// <summary>
        /// Items whose configuration or provider cannot be found are logged as errors and are not
        /// counted, posted or written back.
        /// </summary>
        private void PostDeposits()
        {
            MemoPostConfigBase mpcb = null;
            foreach (MemoPostJob job in this._lsMemoPostJobs)
            {
                //Return if the thread receives a stop request
                if (this._bStopping)
                    return;

                this._lastJob = job.Clone() as MemoPostJob;

                // Diagnostic logging: every loaded configuration name is logged again for each
                // item.
                if (this._dictMemoPostConfigs != null && this._dictMemoPostConfigs.Count > 0)
                {
                    MemoPostLogging.LogStatus("Provider Count: " + this._dictMemoPostConfigs.Count, EventLogEntryType.Information);
                    foreach (var config in this._dictMemoPostConfigs)
                    {
                        MemoPostLogging.LogStatus("Config: " + config.Value.Name, EventLogEntryType.Information);
                    }
                }
                else
                {
                    MemoPostLogging.LogStatus("No MemoPost configs in dictionary", EventLogEntryType.Information);
                }

                //the provider id is the config guid
                if (this._dictMemoPostConfigs == null || !this._dictMemoPostConfigs.TryGetValue(job.ProviderId, out mpcb))
                {
                    MemoPostLogging.LogStatus(
                        String.Format("Failed to get the memopost configuration for provider {0} for the deposit item {1}", job.ProviderId, job.ItemId), EventLogEntryType.Error);
                }
                else
                {
                    //GET THE PROVIDER INSTANCE BY CONFIG TYPE
                    var p2 = this.GetMemoPostProvider(mpcb.ProviderType);
                    if (p2 == null)
                    {
                        MemoPostLogging.LogStatus(
                            String.Format("Failed to get the interface for provider {0} for the deposit item {1}", job.ProviderId, job.ItemId), EventLogEntryType.Error);
                    }
                    else
                    {
                        //*** NOW CALL THE PROVIDER INTERFACE PROVIDER ENTRY POINT
                        object objDepositInfo = job;
                        // Post takes ref object parameters, so object-typed locals are needed. The
                        // result is read from job, so a provider must report by changing that job
                        // object rather than by replacing the reference.
                        object p = mpcb;

                        job.MemoPostJobId = this._jobId;
                        job.TimeStarted = DateTime.Now;

                        // An item counts as posted before Post is called.
                        Interlocked.Increment(ref _nItemsPosted);
                        if (this._procMgr != null)
                            this._procMgr.IncrementItemsPosted();

                        p2.Post(ref objDepositInfo, ref p);

                        job.TimeEnded = DateTime.Now;
                        // Only the status Posted counts as success; any other status left after
                        // Post counts as a failure.
                        if (job.Status == StatusType.Posted)
                        {
                            Interlocked.Increment(ref _nItemsSucceeded);
                            if (this._procMgr != null)
                                this._procMgr.IncrementItemsSucceeded();
                        }
                        else
                        {
                            Interlocked.Increment(ref _nItemsFailed);
                            if (this._procMgr != null)
                                this._procMgr.IncrementItemsFailed();
                        }

                        // The job is written back only after the counters have been updated.
                        this.UpdateDeposit(job);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the cached provider instance for the given provider type, creating it on first use
        /// </summary>
        /// <param name="memoPostProviderType"></param>
        /// <returns></returns>
        private MemoPostProvider GetMemoPostProvider(MemoPostProviderType memoPostProviderType)
        {
            MemoPostProvider provider = null;

            if (this._dictMemoPostProviders == null)
            {
                this._dictMemoPostProviders = new Dictionary<MemoPostProviderType, MemoPostProvider>();
            }

            if (!this._dictMemoPostProviders.ContainsKey(memoPostProviderType))
            {
                // CONNECTWARE and HORIZON are the only types created. Any other type returns null
                // and nothing is cached, so the lookup is repeated on every call.
                switch (memoPostProviderType)
                {
                    case MemoPostProviderType.CONNECTWARE:
                        provider = new MemoPostConnectware();
                        break;
                    case MemoPostProviderType.HORIZON:
                        provider = new MemoPostHorizon();
                        break;
                }

                if (provider != null)
                {
                    this._dictMemoPostProviders.Add(memoPostProviderType, provider);
                }
            }
            else
            {
                this._dictMemoPostProviders.TryGetValue(memoPostProviderType, out provider);
            }

            return provider;
        }
        private bool UpdateDeposit(MemoPostJob job)
        {
            return MemoPostDataController.UpdateMemoPostJobStatus(job);
        }
        private void Clear()
        {

        }
        #endregion Private Methods

        #region IMemOpoolPostTask Implementation

        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// The parameterless Stop passes a wait of zero to the base Stop.
        /// </summary>
        public override void Stop()
        {
            Stop(0);
        }
        public override void Stop(int iWaitMilliseconds)
        {
            base.Stop(iWaitMilliseconds);
        }

        /// <summary>
        /// The first cycle runs immediately. The loop ends when _mreExitThreadEvent is signalled,
        /// because WaitOne then returns true.
        /// </summary>
        public override void ThreadProc()
        {
            //raise event postings begin
            if (this.MemoPostingBegin != null)
                MemoPostingBegin(this, null);

            DateTime dtStart = DateTime.Now;
            int iInterval = 0;
            // The schedule interval is in minutes and is converted to milliseconds: an Interval of
            // 5 gives 300000.
            int iScheduleInterval = this._schedule.Interval * 60 * 1000;

            do
            {
                dtStart = DateTime.Now;

                this.ProcessJobs();

                TimeSpan elapsedTs = DateTime.Now - dtStart;
                // The wait is the interval minus the cycle's duration. A 12000 ms cycle on a
                // 300000 ms interval waits 288000 ms; a cycle longer than the interval waits 0, so
                // the next cycle starts at once.
                iInterval = iScheduleInterval - Convert.ToInt32(elapsedTs.TotalMilliseconds);
            } while (!this._mreExitThreadEvent.WaitOne((iInterval > 0 ? iInterval : 0)));

            //raise event postings completed
            if (this.MemoPostingCompleted != null)
                this.MemoPostingCompleted(this, null);
        }

        private void ProcessJobs()
        {
            MemoPostLogging.LogStatus("Call ProcessJobs");

            //retreive jobs (items to post)
            this.RetrieveJobs();

            //post item to receipient
            this.PostDeposits();
        }

        public void RemoveUnprocessedJobs()
        {
        }

        #endregion IMemOpoolPostTask Implementation

        #region ICloneable Implementation
        public Object Clone()
        {
            MemoPostProcessTask task = new MemoPostProcessTask(this._schedule, this._procMgr);
            return (Object)task;
        }
        #endregion ICloneable Implementation

        #region Get Status
        /// <summary>
        /// Counters, the current job list, the last job and the schedule are gathered into a new
        /// TaskStatus. The job list is read under _syncJobs so it cannot be swapped by LoadDeposits
        /// mid-copy.
        /// </summary>
        public TaskStatus GetStatus()
        {
            TaskStatus status = new TaskStatus();

            status.Schedule = this._schedule.Clone() as Core.MemoPostSchedule;
            if (this._lastJob != null)
            {
                status.LastJobItem = this._lastJob.Clone() as MemoPostJob;
            }

            {
                long nItemsFailed = Interlocked.Read(ref this._nItemsFailed);
                long nItemsSucceeded = Interlocked.Read(ref this._nItemsSucceeded);
                long nItemsPosted = Interlocked.Read(ref this._nItemsPosted);
                long nItemsMarked = Interlocked.Read(ref this._nItemsMarkedForPosting);

                lock (_syncJobs)
                {
                    // The count and the copied Jobs come from the same list, because both are read
                    // inside the same lock.
                    status.CurrentJobItemsCount = (this._lsMemoPostJobs == null ? 0 : this._lsMemoPostJobs.Count);
                    foreach (MemoPostJob job in this._lsMemoPostJobs)
                    {
                        status.Jobs.Add(job.Clone() as MemoPostJob);
                    }
                }

                status.ItemsFailed = this._nItemsFailed;
                status.ItemsPosted = this._nItemsPosted;
                status.ItemsSucceeded = this._nItemsSucceeded;
            }

            return status;
        }

        #endregion Get Status
    }
}
