/*
 * Runs a callback on queued items with bounded concurrency. The constructor starts a loop task
 * that sleeps on an AutoResetEvent; Enqueue adds an item and signals that event. The loop then
 * drains the queue, taking a semaphore slot for each item before starting a worker task that runs
 * the callback and frees the slot. A worker that finishes and sees an empty queue with every slot
 * free raises ProcessingComplete. Dispose clears the running flag and signals, so the loop exits
 * and drops any items still queued.
 */
using System;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Queue that hands each item to a callback on its own task, with at most a fixed number of callbacks running at once.
    /// </summary>
    public class SemaphoreThreadedQueue<T> : IDisposable
    {
        private Task _queueProcessingThread;
        private Action<T> _callbackMethod;
        private SemaphoreSlim _limiter;
        private int _semaLimit;
        /// <summary>
        /// Synchronized wrapper, because Enqueue runs on caller threads while the loop dequeues and
        /// workers read Count.
        /// </summary>
        private Queue _items = Queue.Synchronized(new Queue());
        private bool _running = true;
        private AutoResetEvent _resetEvent = new AutoResetEvent(false);

        public SemaphoreThreadedQueue(Action<T> method, int semaphoreLimit)
        {
            _semaLimit = semaphoreLimit;
            _limiter = new SemaphoreSlim(semaphoreLimit, semaphoreLimit);
            _callbackMethod = method;
            _queueProcessingThread = new Task(ProcessThread);
            _queueProcessingThread.Start();
        }

        public event EventHandler ProcessingComplete;

        public void Enqueue(T item)
        {
            if (item != null)
            {
                _items.Enqueue(item);
            }
            // Signals even when the item is null, which only wakes the loop. The auto-reset event
            // stays set until a wait consumes it, so an item added while the loop is draining is
            // still seen on the next pass.
            _resetEvent.Set();
        }

        private void ProcessThread()
        {
            while (_running)
            {
                try
                {
                    _resetEvent.WaitOne();
                    if (_running)
                    {
                        while (_items.Count > 0)
                        {
                            // Blocks once semaphoreLimit callbacks are running. With a limit of 2
                            // and three items, the third is not dequeued until one of the first
                            // two workers releases its slot.
                            _limiter.Wait();
                            // Dispose may have run during the wait, so the loop stops here before
                            // dequeuing.
                            if (!_running)
                            {
                                break;
                            }

                            // Declared inside the loop so each worker closure captures its own
                            // item.
                            T item = (T)_items.Dequeue();
                            Task worker = new Task(() =>
                            {
                                try
                                {
                                    _callbackMethod(item);
                                }
                                finally
                                {
                                    // Released in finally so a throwing callback still frees its
                                    // slot. The exception stays inside the worker task and is not
                                    // traced.
                                    _limiter.Release();
                                }
                                // A worker treats itself as last only if nothing is queued and
                                // every slot is back, meaning CurrentCount equals the limit set at
                                // construction.
                                if (ProcessingComplete != null && _items.Count == 0 && _limiter.CurrentCount == _semaLimit)
                                {
                                    ProcessingComplete(this, null);
                                }
                            });
                            worker.Start();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures in the loop itself are traced, and the loop goes back to waiting
                    // while _running holds.
                    Trace(ex.ToString());
                }
            }

            try
            {
                Trace(string.Format("Clearing {0} items from the queue.", _items.Count));
            }
            catch
            {
            }
            _items.Clear();
        }

        private static void Trace(string message)
        {
            string text = "SemaphoreThreadedQueue::" + message;
            System.Diagnostics.Trace.WriteLine(text);
            Console.WriteLine(text);
        }

        public void Dispose()
        {
            // Returns at once; workers already started keep running. The loop exits after its
            // current wait on the event or semaphore returns.
            _running = false;
            _resetEvent.Set();
        }
    }
}
