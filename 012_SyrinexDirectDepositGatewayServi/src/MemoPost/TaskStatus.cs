/*
 * Serializable status snapshot that GetStatus fills with counters, a schedule, the last job and
 * the current jobs.
 */
using System;
using System.Collections.Generic;
using Syrinex.Direct.DepositGateway.Core;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    [Serializable]
    public class TaskStatus
    {
        public TaskStatus()
        {
        }
        /// <summary>
        /// The finalizer only empties the job list; the list is not released any other way here.
        /// </summary>
        ~TaskStatus()
        {
            if (this._lsJobs != null)
                this._lsJobs.Clear();
        }

        public long ItemsPosted { get; set; }
        public long CurrentJobItemsCount { get; set; }
        public long ItemsFailed { get; set; }
        public long ItemsSucceeded { get; set; }
        public MemoPostJob LastJobItem { get; set; }
        public Direct.DepositGateway.Core.MemoPostSchedule Schedule { get; set; }

        private List<MemoPostJob> _lsJobs = new List<MemoPostJob>();
        /// <summary>
        /// Jobs has no setter, so callers add to the list it returns, as GetStatus does.
        /// </summary>
        public List<MemoPostJob> Jobs { get { return this._lsJobs; } }
    }
}
