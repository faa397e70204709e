using System;
using System.Threading;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    /// <summary>
    /// A memo-post worker that runs ThreadProc on its own background thread until Stop sets the
    /// exit event.
    /// </summary>
    public abstract class MemoPostBaseTask
    {
        protected ManualResetEvent _mreExitThreadEvent = new ManualResetEvent(false);
        protected volatile bool _bStopping;
        private Thread _thread;

        public string TaskName { get; set; }

        public bool IsRunning
        {
            get { return _thread != null && _thread.IsAlive; }
        }

        public virtual void Start()
        {
            if (IsRunning) return;
            _bStopping = false;
            _mreExitThreadEvent.Reset();
            _thread = new Thread(Run) { IsBackground = true, Name = TaskName };
            _thread.Start();
        }

        public virtual void Stop()
        {
            Stop(0);
        }

        /// <summary>
        /// Signals the thread to end and waits for it up to iWaitMilliseconds.
        /// </summary>
        public virtual void Stop(int iWaitMilliseconds)
        {
            _bStopping = true;
            _mreExitThreadEvent.Set();
            Thread thread = _thread;
            if (iWaitMilliseconds > 0 && thread != null && thread != Thread.CurrentThread)
            {
                thread.Join(iWaitMilliseconds);
            }
        }

        public abstract void ThreadProc();

        private void Run()
        {
            try
            {
                ThreadProc();
            }
            catch (Exception ex)
            {
                MemoPostLogging.LogEvent(string.Format("{0} stopped on an error.", TaskName), ex);
            }
        }
    }
}
