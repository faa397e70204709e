/*
 * Passes queued items to a callback one at a time on a single thread started by the constructor.
 * Enqueue adds to a synchronized queue and signals an AutoResetEvent. The thread waits on that
 * event, then dequeues and calls the callback until the queue is empty or Dispose clears the
 * running flag.
 */
using System;
using System.Collections;
using System.Threading;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Queue that hands its items, one at a time, to a callback on a dedicated thread.
    /// </summary>
    public class SingleThreadedQueue<T> : IDisposable
    {
        private Thread thread;
        private Action<T> _callbackMethod;
        private Queue items = Queue.Synchronized(new Queue());
        private bool running = true;
        private AutoResetEvent resetEvent = new AutoResetEvent(false);

        public SingleThreadedQueue(Action<T> method)
        {
            _callbackMethod = method;
            // A new Thread is foreground by default, so it keeps the process alive until Dispose
            // ends the loop.
            thread = new Thread(ProcessThread);
            thread.Start();
        }

        /// <summary>
        /// A null item is still queued and signalled, and reaches the callback as null; only the
        /// log line is skipped. The logged count is read before the add, so it excludes the new
        /// item.
        /// </summary>
        public void Enqueue(T item)
        {
            if (item != null)
            {
                Auditor.LogMessageVerbose(string.Format("Item enqueued. {0} items in queue.", items.Count));
            }
            items.Enqueue(item);
            resetEvent.Set();
        }

        private void ProcessThread()
        {
            while (running)
            {
                try
                {
                    resetEvent.WaitOne();
                    // Checks running before each item, so after Dispose the current callback
                    // finishes and the rest stay in the queue.
                    while (items.Count > 0 && running)
                    {
                        T item = (T)items.Dequeue();
                        _callbackMethod(item);
                    }
                }
                catch (Exception ex)
                {
                    // After logging, the loop returns to waiting, so items left behind by a
                    // throwing callback are processed only when the next Enqueue signals.
                    Auditor.LogError(ex);
                }
            }
        }

        public void Dispose()
        {
            running = false;
            resetEvent.Set();
        }
    }
}
