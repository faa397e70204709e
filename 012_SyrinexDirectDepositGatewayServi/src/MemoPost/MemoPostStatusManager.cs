/*
 * Serves a read-only status view of the memo post manager to remoting clients. Each Get method
 * fetches MemoPostGlobals.ProcMgr at call time, copies schedules, tasks or log entries into new
 * lists, and records a count on the object itself. A client calls a Get method or Update and then
 * reads the matching property, since counts and totals change only when those methods run. When no
 * manager is registered, the lists come back empty and the counts are zero; errors are logged
 * rather than thrown to the caller.
 */
using Syrinex.Direct.DepositGateway.Core;

using System;
using System.Collections.Generic;
using System.Runtime.Remoting;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets the process manager publish this instance, so remote
    /// clients call into it by reference.
    /// </summary>
    public class MemoPostStatusManager : MarshalByRefObject
    {
        public MemoPostStatusManager()
        {
            this.StartedAt = DateTime.Now;
        }

        ~MemoPostStatusManager()
        {
        }

        /// <summary>
        /// Returning null gives the remoting object an infinite lease, so the published instance
        /// does not expire however long clients stay idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        //\\ properties
        public long TotalItemsPosted { get; private set; }
        public long TotalItemsSucceeded { get; private set; }
        public long TotalItemsFailed { get; private set; }

        /// <summary>
        /// These hold the results of the latest GetSchedules, GetProcessingTasks and
        /// GetCompletedTasks calls respectively.
        /// </summary>
        public int SchedulesCount { get; private set; }
        public int CompletedTasksCount { get; private set; }
        public int ActiveTasksCount { get; private set; }
        public DateTime StartedAt { get; private set; }

        public List<ScheduleStatus> GetSchedules()
        {
            List<ScheduleStatus> lsStatusLists = new List<ScheduleStatus>();

            // Reset first; the count is set after the catch, so a failed read ends with the number
            // of entries actually built.
            this.SchedulesCount = 0;

            try
            {
                // get latest info
                MemoPostProcessManager procMgr = MemoPostGlobals.ProcMgr;
                if (procMgr != null)
                {
                    // ToArray snapshots the scheduler's collection before looping; a null
                    // TaskScheduler throws here and is caught, leaving an empty list.
                    foreach (MemoPostSchedule memoPostSchedule in procMgr.TaskScheduler.Schedules.ToArray())
                    {
                        ScheduleStatus status = new ScheduleStatus();

                        status.StartTime = memoPostSchedule.StartTime;
                        status.Enabled = memoPostSchedule.Enabled;
                        status.EndTime = memoPostSchedule.EndTime;
                        status.Running = memoPostSchedule.IsRunning;

                        lsStatusLists.Add(status);
                    }
                }
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogStatus("Error occurred while obtaining latest info on active schedules", ex);
            }

            this.SchedulesCount = lsStatusLists.Count;

            return lsStatusLists;
        }

        public List<TaskStatus> GetProcessingTasks()
        {
            List<TaskStatus> lsActiveTaskStatus = new List<TaskStatus>();

            this.ActiveTasksCount = 0;

            try
            {
                MemoPostProcessManager procMgr = MemoPostGlobals.ProcMgr;

                if (procMgr == null) return lsActiveTaskStatus;

                var nActiveCount = 0;

                // get latest info
                lock (procMgr.ProcessingTasks)
                {
                    foreach (MemoPostProcessTask task in procMgr.ProcessingTasks)
                    {
                        TaskStatus taskStatus = task.GetStatus();
                        lsActiveTaskStatus.Add(taskStatus);

                        // Only tasks still running are counted, so ActiveTasksCount can be lower
                        // than the number of statuses returned.
                        if (task.IsRunning) nActiveCount++;
                    }
                }

                this.ActiveTasksCount = nActiveCount;
            }
            catch (Exception exPrTasks)
            {
                MemoPostLogging.LogStatus("Error occurred while obtaining latest info on active processing tasks", exPrTasks);
            }

            return lsActiveTaskStatus;
        }

        public List<TaskStatus> GetCompletedTasks()
        {
            List<TaskStatus> lsInActiveTaskStatus = new List<TaskStatus>();

            this.CompletedTasksCount = 0;

            try
            {
                MemoPostProcessManager procMgr = MemoPostGlobals.ProcMgr;

                if (procMgr == null) return lsInActiveTaskStatus;

                var nInActiveCount = 0;

                // get latest info
                lock (procMgr.CompletedTasks)
                {
                    foreach (MemoPostProcessTask task in procMgr.CompletedTasks)
                    {
                        TaskStatus taskStatus = task.GetStatus();
                        lsInActiveTaskStatus.Add(taskStatus);

                        // Counts only entries that are no longer running, so CompletedTasksCount
                        // can be lower than the number of statuses returned.
                        if (!task.IsRunning) nInActiveCount++;
                    }
                }

                this.CompletedTasksCount = nInActiveCount;
            }
            catch (Exception exCTasks)
            {
                MemoPostLogging.LogStatus("Error occurred while obtaining latest info on completed processing tasks", exCTasks);
            }

            return lsInActiveTaskStatus;
        }

        public List<MemoPostLogEntry> GetEventLog()
        {
            List<MemoPostLogEntry> lsLogEntries = new List<MemoPostLogEntry>();

            try
            {
                lock (MemoPostLogging.LogEntries)
                {
                    foreach (MemoPostLogEntry entry in MemoPostLogging.LogEntries)
                    {
                        // Each entry is cloned under the log's lock, so callers get copies
                        // detached from the live log.
                        lsLogEntries.Add(entry.Clone() as MemoPostLogEntry);
                    }
                }
            }
            catch (Exception exLogEntries)
            {
                MemoPostLogging.LogStatus("Error occurred while obtaining latest log entries", exLogEntries);
            }

            return lsLogEntries;
        }

        /// <summary>
        /// Copies the manager's running totals into this object's properties; call it before
        /// reading those totals.
        /// </summary>
        public void Update()
        {
            try
            {
                MemoPostProcessManager procMgr = MemoPostGlobals.ProcMgr;
                if (procMgr != null)
                {
                    this.TotalItemsPosted = procMgr.TotalItemsPosted;
                    this.TotalItemsFailed = procMgr.TotalItemsFailed;
                    this.TotalItemsSucceeded = procMgr.TotalItemsSucceeded;
                }
            }
            catch (Exception exStatus)
            {
                MemoPostLogging.LogStatus("Error occurred while getting latest item posting statistics", exStatus);
            }
        }
    }
}
