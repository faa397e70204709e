/*
 * Runs a callback on a System.Threading.Timer, pausing the timer while the handler runs and
 * restarting the full interval afterwards. The timer is created stopped, and nothing fires until
 * Enabled is set to true. Resume can be cancelled by a BeforeResume subscriber. Pause and Resume
 * report the new running state through TimerChanged. Exceptions from the ProcessTimerTriggered
 * handler are caught and passed to ExceptionOccurred instead of escaping onto the timer thread.
 */
using Syrinex.Direct;
using System;
using System.ComponentModel;
using System.Threading;

namespace Syrinex.Direct.DepositGateway.Services.Utility
{
    public class ProcessTimer : IDisposable
    {
        private Timer _timer;
        private bool _enabled;
        private int _intervalMs;
        private object _data;

        /// <summary>
        /// Uses 30 seconds and is the only constructor that turns on ResumeOnIntervalChange, but
        /// this runs after the interval has already been set and while the timer is still disabled.
        /// </summary>
        public ProcessTimer() : this(30)
        {
            ResumeOnIntervalChange = true;
        }

        public ProcessTimer(int intervalSeconds)
        {
            Initialize(intervalSeconds);
        }

        /// <summary>
        /// TotalSeconds is truncated, so 90.9 seconds becomes 90.
        /// </summary>
        public ProcessTimer(TimeSpan interval, ProcessTimerEventHandler callBack) : this((int)interval.TotalSeconds)
        {
            this.ProcessTimerTriggered += callBack;
        }

        /// <summary>
        /// Occurs when the process is triggered
        /// </summary>
        public event ProcessTimerEventHandler ProcessTimerTriggered;

        /// <summary>
        /// Occurs when an error is thrown trying to trigger the process event
        /// </summary>
        public event EventHandler<EventArgs<Exception>> ExceptionOccurred;

        public event EventHandler<CancelEventArgs> BeforeResume;

        public event EventHandler<EventArgs<bool>> TimerChanged;

        public class ProcessTimerEventArgs : EventArgs
        {
            public ProcessTimerEventArgs(object timerData)
            {
                this.TimerData = timerData;
            }

            public object TimerData;
        }

        public delegate void ProcessTimerEventHandler(object sender, ProcessTimerEventArgs args);

        /// <summary>
        /// Stored in milliseconds: setting 45 gives 45000, and the getter divides back down to 45.
        /// </summary>
        public int IntervalSeconds
        {
            get { return (_intervalMs / 1000); }
            set
            {
                _intervalMs = (value * 1000);
                // When the timer is enabled, Resume restarts the countdown from a full interval.
                if (ResumeOnIntervalChange)
                {
                    this.Resume();
                }
            }
        }

        public object TimerData
        {
            get { return _data; }
            set { _data = value; }
        }

        public bool ResumeOnIntervalChange
        {
            get;
            set;
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { SetEnabled(value); }
        }

        #region methods

        /// <summary>
        /// Raises TimerChanged(false) even when the timer was already paused or disposed.
        /// </summary>
        public void Pause()
        {
            // Leaves the timer alone once Dispose has cleared it.
            Timer timer = _timer;
            if (timer != null)
            {
                timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            if (TimerChanged != null)
            {
                TimerChanged(this, new EventArgs<bool>(false));
            }
        }

        public void Resume()
        {
            // Resume does nothing while the timer is disabled, which covers calls made during
            // construction and after Dispose.
            if (_enabled)
            {
                if (BeforeResume != null)
                {
                    CancelEventArgs e = new CancelEventArgs();
                    BeforeResume(this, e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }

                Timer timer = _timer;
                if (timer == null)
                {
                    return;
                }
                // Due time and period are both the interval, so the timer stays periodic until the
                // next tick pauses it.
                timer.Change(_intervalMs, _intervalMs);

                if (TimerChanged != null)
                {
                    TimerChanged(this, new EventArgs<bool>(true));
                }
            }
        }

        #endregion methods

        private void Initialize(int intervalSeconds)
        {
            this.IntervalSeconds = intervalSeconds;
            // The timer is created with an infinite due time, so it does not run. It is assigned
            // after IntervalSeconds, which is why Resume checks for null.
            _timer = new Timer(TimerEvent, null, Timeout.Infinite, Timeout.Infinite);
        }

        private void TimerEvent(object obj)
        {
            // Stops further ticks while the handler runs, so the next interval starts counting
            // only after the handler returns.
            this.Pause();
            #region invoke event
            try
            {
                if (ProcessTimerTriggered != null)
                {
                    ProcessTimerTriggered(this, new ProcessTimerEventArgs(this.TimerData));
                }
            }
            catch (Exception ex)
            {
                // Without a subscriber, the exception is swallowed.
                if (ExceptionOccurred != null)
                {
                    ExceptionOccurred(this, new EventArgs<Exception>(ex));
                }
            }
            #endregion invoke event

            // Resume checks Enabled and BeforeResume again, so a handler that disables the timer
            // stops further ticks.
            this.Resume();
        }

        /// <summary>
        /// Setting true starts a fresh countdown, and setting false stops the timer.
        /// </summary>
        private void SetEnabled(bool value)
        {
            _enabled = value;
            if (value)
            {
                this.Resume();
            }
            else
            {
                this.Pause();
            }
        }

        public void Dispose()
        {
            // _enabled is cleared first so that any later Resume returns before it reaches the
            // timer.
            _enabled = false;
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }
    }
}
