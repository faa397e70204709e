/*
 * Runs the memo post service's manager thread. On start it clears leftover queued jobs from the
 * data store, builds a task scheduler and optionally publishes a status object over TCP remoting,
 * then idles until the exit event is signalled. The scheduler raises a begin and an end event for
 * each schedule: a begin creates a MemoPostProcessTask, records it in the processing list and in a
 * dictionary keyed by schedule id, and starts it, while an end stops the task found by that id.
 * Each task reports back through its begin and completed events, which hold and release its
 * schedule in the scheduler, and through the Increment methods, which add to running totals.
 * Completed tasks move from the processing list into a history capped at 25 entries, which the
 * status manager reads alongside the processing list.
 */
using Syrinex.Direct.DepositGateway.Core;

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    /// <summary>
    /// Thread-based task, through MemoPostBaseTask, that owns the scheduler and every processing
    /// task it launches; the status manager reaches it only through MemoPostGlobals.ProcMgr.
    /// </summary>
    public class MemoPostProcessManager : MemoPostBaseTask
    {
        //\\ fields
        private MemoPostStatusManager _mpStatusMgr;
        /// <summary>
        /// Holds tasks that were launched and not yet completed; this list object is the lock taken
        /// when tasks are added or removed, and the status manager also locks it while enumerating.
        /// </summary>
        private List<MemoPostProcessTask> _lsProcessingTasks;
        private Queue<MemoPostProcessTask> _qCompletedTasks = new Queue<MemoPostProcessTask>(); // Queue to store completed tasks in a FIFO manner
        /// <summary>
        /// Maps a schedule id to its task so that a schedule's end event can find the task to stop;
        /// the entry is removed when that task completes.
        /// </summary>
        private Dictionary<Guid, MemoPostProcessTask> _dictTasks = new Dictionary<Guid, MemoPostProcessTask>();
        private MemoPostTaskScheduler _mpTaskScheduler;
        /// <summary>
        /// Running totals across all tasks, raised atomically by the Increment methods and copied
        /// out by MemoPostStatusManager.Update.
        /// </summary>
        private long _nTotalItemsPosted = 0;
        private long _nTotalItemsSucceeded = 0;
        private long _nTotalItemsFailed = 0;

        //\\ ctor, dtor
        public MemoPostProcessManager()
        {
            _lsProcessingTasks = new List<MemoPostProcessTask>();
            this.TaskName = @"MemoPost\ProcessManager";
            _mpStatusMgr = new MemoPostStatusManager();
            // Publishes this instance globally; MemoPostStatusManager reads this value on every
            // call, so status queries see the most recently constructed manager.
            MemoPostGlobals.ProcMgr = this;
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object, so the unload message is not
        /// tied to when Stop is called.
        /// </summary>
        ~MemoPostProcessManager()
        {
            MemoPostLogging.LogStatus("************************ MemoPost Manager unloaded **********************");
        }

        public MemoPostStatusManager GetStatusManager()
        {
            return _mpStatusMgr;
        }

        //\\ properties
        public long TotalItemsPosted { get { return _nTotalItemsPosted; } }
        public long TotalItemsSucceeded { get { return _nTotalItemsSucceeded; } }
        public long TotalItemsFailed { get { return _nTotalItemsFailed; } }


        //\\ members

        //\\ members - overrides
        public override void Start()
        {
            MemoPostLogging.LogStatus("Starting Memo Post Process Manager...");
            base.Start();
        }

        public override void Stop()
        {
            this.Stop(0);
        }

        /// <summary>
        /// Tasks and the scheduler are stopped first, then the base thread is signalled and waited
        /// on for up to iWaitMilliseconds, and only after that is the status object disconnected
        /// from remoting; Stop() passes 0 as the wait.
        /// </summary>
        public override void Stop(int iWaitMilliseconds)
        {
            MemoPostLogging.LogStatus("Stopping Memo Post Process Manager...");

            // abort all memo posts
            this.AbortAllMemoPosting();

            base.Stop(iWaitMilliseconds);

            // shut down the remoting service
            RemotingServices.Disconnect(_mpStatusMgr);
        }
        /// <summary>
        /// Body of the manager thread started by base.Start; it returns once Run sees the exit
        /// event.
        /// </summary>
        public override void ThreadProc()
        {
            this.Run();
            MemoPostLogging.LogStatus("Stopped Memo Post Process Manager!");

            MemoPostLogging.LogStatus("************************ MemoPost **********************");
        }

        // clears the memo post jobs that might not have been processed by last session of the Gateway
        private void ClearMemoPostJobsQueueResult()
        {
            MemoPostLogging.LogStatus("Clearing Memo Post jobs that did not get processed in previous session...");

            // RemoveMemoPostQueuedJobs returns the removed jobs, so each one can be logged by id
            // before the list is cleared.
            var _ls = MemoPostDataController.RemoveMemoPostQueuedJobs();
            foreach (var job in _ls)
                MemoPostLogging.LogStatus($"Deleted memo post job item from last session: Job Id = {job.MemoPostJobId}; ScheduleId = {job.ScheduleId}, ItemId = {job.ItemId}");

            MemoPostLogging.LogStatus($"Cleared {_ls.Count} Memo Post jobs that were not processed in previous session.");
            _ls.Clear();
        }

        /// <summary>
        /// Initializes, starts the scheduler, then polls the exit event every 5 seconds. WaitOne(0)
        /// checks without blocking, so a stop request can take up to 5 seconds to be noticed. The
        /// scheduler is stopped after the loop ends.
        /// </summary>
        private void Run()
        {
            bool bLogFirstRun = true;

            MemoPostLogging.LogStatus($"Started Memo Post Process Manager.");

            this.Initialize();

            _mpTaskScheduler.Start();

            while (_mreExitThreadEvent.WaitOne(0) == false)
            {
                if (bLogFirstRun == true)
                {
                    MemoPostLogging.LogStatus("Memo Post Process Manager is now running.");
                    bLogFirstRun = false;
                }

                // wait 5 seconds and go again
                Thread.Sleep(5000);
            }

            _mpTaskScheduler.Stop();
        }

        /// <summary>
        /// Runs once at thread start, before the scheduler starts, so leftover jobs are removed
        /// before any schedule can fire.
        /// </summary>
        private void Initialize()
        {
            MemoPostLogging.LogStatus("Initializing Memo Post Process Manager...");

            // clear memo posts that weren't posted in last session
            ClearMemoPostJobsQueueResult();

            // initialize scheduler
            this.InitializeScheduler();

            int _iTcpChannel = 0;
            // A missing or non-numeric setting leaves 0 through TryParse, which turns remoting
            // off; a value of "9100", for example, opens a TCP channel on port 9100.
            try { int.TryParse(ConfigurationManager.AppSettings["MemoPostRemotingTcpChannel"], out _iTcpChannel); } catch (Exception ex) { MemoPostLogging.LogStatus($"Failed to read MemoPost Service remoting channel configuration setting from configuration file. This is an optional setting.", ex); }

            MemoPostLogging.LogStatus($"App setting for MemoPostRemotingTcpChannel: {_iTcpChannel}");

            // register remoting service
            try
            {
                // Only a positive port registers the channel and publishes _mpStatusMgr at the URI
                // MemoPostStatusManager.rem; a failure is logged by message only, and startup
                // continues.
                if (_iTcpChannel > 0)
                {
                    ChannelServices.RegisterChannel(new TcpChannel(_iTcpChannel), false);

                    RemotingServices.Marshal(_mpStatusMgr, "MemoPostStatusManager.rem", typeof(MemoPostStatusManager));
                }
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogStatus(ex.Message);
            }
        }

        /// <summary>
        /// If constructing the scheduler throws, the error is logged and _mpTaskScheduler stays
        /// null; the null checks in AbortAllMemoPosting and the hold helpers allow for that.
        /// </summary>
        private void InitializeScheduler()
        {
            MemoPostLogging.LogStatus("Preparing Memo Post Task Scheduler...");

            try
            {
                _mpTaskScheduler = new MemoPostTaskScheduler();
                // The sender of both events is the MemoPostSchedule; begin launches a task for it
                // and ended stops that task.
                _mpTaskScheduler.MemoPostScheduleBegin += new EventHandler(OnMemoPostScheduleBegin);
                _mpTaskScheduler.MemoPostScheduleEnded += new EventHandler(OnMemoPostScheduleEnded);
            }
            catch (Exception exInitScheduler)
            {
                MemoPostLogging.LogEvent($"Error occured while initializing the task scheduler. Exception message: {exInitScheduler.Message}", exInitScheduler);
            }
        }

        /// <summary>
        /// Stops the scheduler first so that no new tasks launch, then asks each processing task to
        /// stop without waiting, and finally sleeps a fixed 5 seconds however quickly the tasks
        /// finish.
        /// </summary>
        private void AbortAllMemoPosting()
        {
            MemoPostLogging.LogStatus("Aborting Memo Post Processing Tasks...");

            if (_mpTaskScheduler != null)
            {
                _mpTaskScheduler.Stop(0);
            }

            if (_lsProcessingTasks == null) return; // no tasks

            // loop through each processing task and stop it
            for (int i = _lsProcessingTasks.Count - 1; i >= 0; i--)
            {
                _lsProcessingTasks[i].Stop(0);
            }

            // give every thing 5 seconds to break to signal
            Thread.Sleep(5000);
        }

        private static void SchedulesDownloader(object state)
        {
        }

        /// <summary>
        /// Copies the queue into a new list, oldest first, on each call, so callers get a snapshot
        /// rather than the queue itself.
        /// </summary>
        public List<MemoPostProcessTask> CompletedTasks { get { return _qCompletedTasks.ToList(); } }
        /// <summary>
        /// Returns the live list, not a copy; readers lock it, as MemoPostStatusManager does.
        /// </summary>
        public List<MemoPostProcessTask> ProcessingTasks { get { return _lsProcessingTasks; } }
        public MemoPostTaskScheduler TaskScheduler { get { return _mpTaskScheduler; } }

        /// <summary>
        /// The task is recorded in the processing list, on the schedule's Tag and in _dictTasks
        /// before Start. A schedule id that is already present makes Dictionary.Add throw;
        /// OnMemoPostScheduleBegin catches and logs it, and Start is not reached.
        /// </summary>
        private void LaunchMemoPostTask(MemoPostSchedule schedule)
        {
            if (schedule == null) return;

            // create a task from the schedule
            MemoPostProcessTask task = CreateMemoPostTask(schedule);

            // add task to the running tasks list
            lock (_lsProcessingTasks) { _lsProcessingTasks.Add(task); }
            schedule.Tag = task;
            _dictTasks.Add(schedule.ScheduleId, task);

            MemoPostLogging.LogStatus($"Started Memo Post processing task for schedule with id = {schedule.ScheduleId}. {schedule.ToString()}.");

            task.Start();
        }

        /// <summary>
        /// Looks the task up by schedule id; a schedule with no recorded task, such as one whose
        /// task already completed, is ignored.
        /// </summary>
        private void AbortMemoPostTask(MemoPostSchedule schedule)
        {
            if (schedule == null) return;

            MemoPostProcessTask task = null;

            _dictTasks.TryGetValue(schedule.ScheduleId, out task);
            if (task != null)
                task.Stop(0);
        }

        /// <summary>
        /// Passes this manager to the task, which lets the task call the Increment methods; the two
        /// subscriptions connect the task to schedule holds and to completion bookkeeping.
        /// </summary>
        private MemoPostProcessTask CreateMemoPostTask(MemoPostSchedule schedule)
        {
            MemoPostProcessTask task = new MemoPostProcessTask(schedule, this);

            // setup event for the Memo Post task to indicate the status 
            task.MemoPostingBegin += new EventHandler(OnMemoPostingBegin);
            task.MemoPostingCompleted += new EventHandler(OnMemoPostingCompleted);

            return task;
        }

        //\\ Event Handlers

        //\\ Event Handlers - Memo Post Scheduler Events

        private void OnMemoPostScheduleBegin(object sender, EventArgs e)
        {
            if (sender == null) return;

            // as yields null for a sender of another type; the null-conditional in the catch keeps
            // the log call working in that case.
            MemoPostSchedule schedule = sender as MemoPostSchedule;

            try
            {
                MemoPostLogging.LogStatus($"Task Scheduler indicated that schedule begun. (id={schedule.ScheduleId}, {schedule.ToString()})");

                // launch processing task
                LaunchMemoPostTask(schedule);
            }
            catch (Exception exSchBegin)
            {
                MemoPostLogging.LogEvent($"Failed to begin the schedule with id = {schedule?.ScheduleId.ToString() ?? ""}. Exception Message: {exSchBegin.Message}");
            }
        }

        /// <summary>
        /// Stops the schedule's task through AbortMemoPostTask when the scheduler reports that the
        /// schedule ended.
        /// </summary>
        private void OnMemoPostScheduleEnded(object sender, EventArgs e)
        {
            if (sender == null) return;

            MemoPostSchedule schedule = sender as MemoPostSchedule;

            try
            {
                MemoPostLogging.LogStatus($"Task Scheduler indicated that schedule ended(id={schedule.ScheduleId}, {schedule.ToString()})\nThe associated task will be stopped after all queued items are posted.");

                // abort processing task
                AbortMemoPostTask(schedule);
            }
            catch (Exception exSchEnd)
            {
                MemoPostLogging.LogEvent($"Failed to end the schedule with id = {schedule?.ScheduleId.ToString() ?? ""}. Exception Message: {exSchEnd.Message}");
            }
        }

        //\\ Event Handlers - Memo Posting Task Events

        private void OnMemoPostingBegin(object sender, EventArgs e)
        {
            if (sender == null) return;

            MemoPostProcessTask task = sender as MemoPostProcessTask;

            if (task != null)
            {
                // hold the schedule so it doesn't get fired while this is running
                HoldSchedule(task.ScheduleId);
            }
        }

        private void OnMemoPostingCompleted(object sender, EventArgs e)
        {
            if (sender == null) return;

            MemoPostProcessTask task = sender as MemoPostProcessTask;

            if (task != null)
            {
                MemoPostLogging.LogStatus($"Completed Memo Post processing task for schedule (id = {task.ScheduleId}; {task.ScheduleName}). Items Posted = {task.ItemsPosted}; Succeeded = {task.ItemsSucceeded}; Failed = {task.ItemsFailed}");

                // release the schedule so it can fire again
                ReleaseScheduleHold(task.ScheduleId);

                MarkTaskAsCompleted(task);
            }
            else
                MemoPostLogging.LogStatus("Un-identified processing task completed");
        }

        /// <summary>
        /// Under the processing-list lock, moves the task into the completed history and drops its
        /// dictionary entry. The history keeps the last 25: the 26th enqueue makes Count 26, so the
        /// oldest is dequeued, leaving 25.
        /// </summary>
        private void MarkTaskAsCompleted(MemoPostProcessTask processingTask)
        {
            if (_lsProcessingTasks == null) return;

            try
            {
                lock (_lsProcessingTasks)
                {
                    _lsProcessingTasks.Remove(processingTask);

                    if (_dictTasks.ContainsKey(processingTask.ScheduleId))
                        _dictTasks.Remove(processingTask.ScheduleId);

                    _qCompletedTasks.Enqueue(processingTask);

                    if (_qCompletedTasks.Count > 25)
                    {
                        _qCompletedTasks.Dequeue();
                    }
                }
            }
            catch (Exception exMarkTask)
            {
                MemoPostLogging.LogEvent("Failed to mark task as completed", exMarkTask);
            }
        }

        //\\ helpers
        public void IncrementItemsPosted()
        {
            System.Threading.Interlocked.Increment(ref _nTotalItemsPosted);
        }

        public void IncrementItemsFailed()
        {
            System.Threading.Interlocked.Increment(ref _nTotalItemsFailed);
        }

        public void IncrementItemsSucceeded()
        {
            System.Threading.Interlocked.Increment(ref _nTotalItemsSucceeded);
        }

        //\\ Schedule-Specific helpers
        private void HoldSchedule(Guid scheduleId)
        {
            if (_mpTaskScheduler == null) return;

            _mpTaskScheduler.HoldSchedule(scheduleId);
        }

        private void ReleaseScheduleHold(Guid scheduleId)
        {
            if (_mpTaskScheduler == null) return;

            _mpTaskScheduler.ReleaseScheduleHold(scheduleId);
        }
    }
}
