/*
 * Watches the active memo-post schedules on the base task's thread and raises begin and end events
 * as each schedule's daily time window opens and closes. ThreadProc loads the list once, then
 * checks every schedule about once a second until the base exit event is signalled. A schedule is
 * marked with HoldSchedule(true) just before its begin event. The internal HoldSchedule and
 * ReleaseScheduleHold methods let other code change a schedule's hold by id, under a lock on the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Syrinex.Direct.DepositGateway.Core;
using Syrinex.Direct.DepositGateway.Common;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    public class MemoPostTaskScheduler: MemoPostBaseTask
    {
        private ManualResetEvent mreTaskCompletedEvent;
        /// <summary>
        /// Starts empty and is replaced in LoadSchedules; the current list instance is also the
        /// lock object for the id-based methods.
        /// </summary>
        private List<MemoPostSchedule> _lsMemoPostSchedules;

        public MemoPostTaskScheduler()
            :base()
        {
            _lsMemoPostSchedules = new List<MemoPostSchedule>();
            mreTaskCompletedEvent = new ManualResetEvent(true);
            TaskName = string.Format("MemoPost\\{0}", "TaskScheduler");
        }

        public event EventHandler MemoPostScheduleBegin;
        public event EventHandler MemoPostScheduleEnded;

        public override void Start()
        {
            base.Start();
        }
        public override void Stop()
        {
            // Passes a zero wait to the base Stop.
            Stop(0);
        }

        public override void Stop(int iWaitMilliseconds)
        {
            base.Stop(iWaitMilliseconds);
        }

        public override void ThreadProc()
        {
            // Schedules are read once per thread run, so changes in the store are not seen until
            // the task runs again.
            LoadSchedules();
            
            RunScheduler();
        }
        
        private void LoadSchedules()
        {
            try
            {
                _lsMemoPostSchedules = MemoPostDataController.GetMemoPostActiveSchedules();
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent("Failed to load active schedules.", ex);
            }
            // A failed load keeps the previous list, and a null result becomes an empty list, so
            // the loop never iterates null.
            if (_lsMemoPostSchedules == null)
            {
                _lsMemoPostSchedules = new List<MemoPostSchedule>();
            }
        }

        // check availableschedules and start schedule as needed
        private void RunScheduler()
        {
            // WaitOne(0) only tests the exit event without blocking, so shutdown is noticed within
            // about one second plus the time of one pass.
            while (!_mreExitThreadEvent.WaitOne(0))
            {
                foreach (var schedule in _lsMemoPostSchedules)
                {
                    bool IsTimeToStart = IsTimeToRun(schedule);
                    // Begin fires for a schedule that is not running and whose window is open; end
                    // fires for one that is running and whose window has closed; every other case
                    // does nothing.
                    if (!schedule.IsRunning && IsTimeToStart)
                    {
                        schedule.HoldSchedule(true);
                        RaiseScheduleBeginEvent(schedule);
                    }
                    else if (schedule.IsRunning && !IsTimeToStart)
                    {
                        // schedule has ended
                        RaiseScheduleEndEvent(schedule);
                    }
                }
                Thread.Sleep(1000);
            }
        }
        
        /// <summary>
        /// Compares only the time of day on the local clock. With start 08:00 and end 17:00, it is
        /// true from 08:00 up to but not including 17:00. With start 22:00 and end 06:00, the
        /// window crosses midnight and is true at 23:00 and 05:59, but false at exactly 22:00
        /// because of the strict test. Equal start and end take the second branch and are true at
        /// every instant except that one. Disabled schedules always give false.
        /// </summary>
        private bool IsTimeToRun(MemoPostSchedule schedule)
        {
            bool bIsTimeToStart = false;
            if (schedule.Enabled)
            {
                TimeSpan scheduleStart = schedule.StartTime.TimeOfDay;
                TimeSpan scheduleEnd = schedule.EndTime.TimeOfDay;
                TimeSpan now = DateTime.Now.TimeOfDay;
                if (scheduleStart < scheduleEnd)
                {
                    if (now >= scheduleStart && now < scheduleEnd)  //Non-midnight to midnight schedule
                    {
                        bIsTimeToStart = true;
                    }
                }
                else
                { // midnight to next midnight schedule
                    if (now > scheduleStart || now < scheduleEnd)
                    {
                        bIsTimeToStart = true;
                    }
                }
            }
            return bIsTimeToStart;
        }

        private void RaiseScheduleBeginEvent(MemoPostSchedule schedule)
        {
            // Copying to a local means a handler removed on another thread cannot leave a null
            // delegate between the check and the call.
            EventHandler scheduleBeginEvent = MemoPostScheduleBegin;
            if (scheduleBeginEvent != null)
            {
                // The schedule itself is the sender and the event args are null.
                scheduleBeginEvent(schedule, null);
            }
        }

        private void RaiseScheduleEndEvent(MemoPostSchedule schedule)
        {
            EventHandler scheduleEndEvent = MemoPostScheduleEnded;
            if (scheduleEndEvent != null)
            {
                scheduleEndEvent(schedule, null);
            }
        }
        internal void ReleaseScheduleHold(Guid scheduleId)
        {
            if (_lsMemoPostSchedules == null) { return; }
            lock (_lsMemoPostSchedules)
            {
                MemoPostSchedule schedule = _lsMemoPostSchedules.Find(m => m.ScheduleId == scheduleId);
                // An id not in the list is ignored without logging.
                if (schedule != null)
                {
                    schedule.ReleaseScheduleHold();
                    MemoPostLogging.LogStatus(string.Format("Released schedule hold (id = {0}; {1}) since asscociated processing task is completed", schedule.ScheduleId.ToString(), schedule.ToString()));
                }
            }
        }
        internal void HoldSchedule(Guid scheduleId)
        {
            if (_lsMemoPostSchedules == null) { return; }
            lock (_lsMemoPostSchedules)
            {
                MemoPostSchedule schedule = _lsMemoPostSchedules.Find(m => m.ScheduleId == scheduleId);
                if (schedule != null)
                {
                    schedule.HoldSchedule(false);
                    // Besides setting the hold, this clears whatever the schedule carried in Tag.
                    schedule.Tag = null;
                    MemoPostLogging.LogStatus(string.Format("Holding schedule (id = {0}; {1}) until asscociated processing task is completed", schedule.ScheduleId.ToString(), schedule.ToString()));
                }
            }
        }

        public int SchedulesCount
        {
            get 
            {
                if (_lsMemoPostSchedules != null)
                {
                    return _lsMemoPostSchedules.Count;
                }
                return 0;
            }
        }
        public List<MemoPostSchedule> Schedules
        {
            get 
            {
                // Returns the live list, not a copy.
                return _lsMemoPostSchedules;
            }
        }
    }
}
