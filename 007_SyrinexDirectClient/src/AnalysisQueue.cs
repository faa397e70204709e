/*
 * Analyses captured items one at a time on a dedicated background thread, passing each in arrival
 * order to the capture manager. Enqueue adds to a synchronized queue and signals an auto-reset
 * event; the worker waits on it, then drains the queue. Dispose clears the running flag and
 * signals to release the worker.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;

namespace Syrinex.Direct.Client
{
    /// <summary>
    /// A queue to process auto analysis 
    /// of captured items on a background thread.
    /// </summary>
    public class AnalysisQueue : IDisposable
    {
        /// <summary>
        /// One Set wakes the worker once, so several Enqueue calls before it runs merge into one
        /// signal; the inner loop drains everything queued.
        /// </summary>
        private AutoResetEvent _resetEvent;
        private Thread _thread;
        private CaptureManagerBase _mgr;
        private Queue _items;
        private object SyncRoot = new object();
        private bool _running = true;

        public AnalysisQueue(CaptureManagerBase mgr)
        {
            _mgr = mgr;
            _resetEvent = new AutoResetEvent(false);
            _items = Queue.Synchronized(new Queue());
            _thread = new Thread(new ThreadStart(ProcessThread));
            _thread.Start();
        }

        public void Enqueue(PhysicalItem item)
        {
            if (item != null)
            {
                Trace.WriteLine("Enqueue analysis item: " + item.Id.ToString(), "Debug");
            }
            else
            {
                Trace.WriteLine("Enqueue analysis item is null", "Debug");
            }
            // Null items are queued and analysed like any other.
            _items.Enqueue(item);
            _resetEvent.Set();
        }

        public void ProcessThread()
        {
            while (_running)
            {
                try
                {
                    _resetEvent.WaitOne();
                    // Checking _running here lets Dispose stop work between items, leaving the
                    // rest unprocessed.
                    while (_items.Count > 0 && _running)
                    {
                        PhysicalItem item = (PhysicalItem)_items.Dequeue();
                        _mgr.PerformAnalysisThread(item);
                    }
                }
                catch (Exception ex)
                {
                    Auditor.LogError(ex);
                    // Re-signals after a failed analysis so remaining items run without waiting
                    // for another Enqueue.
                    if (_items.Count > 0)
                    {
                        _resetEvent.Set();
                    }
                }
            }
        }

        public void Dispose()
        {
            _running = false;
            // Wakes a worker blocked in WaitOne so it sees the cleared flag and exits.
            _resetEvent.Set();
        }
    }
}
