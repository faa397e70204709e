/*
 * Spreads duplicate-detection requests across a fixed pool of request queues, each with its own
 * detector made by the factory. Each slot index from 0 to count-1 maps to a lock holder around one
 * queue. Enqueue starts the pool on first use, picks a slot round-robin, and sends under that
 * slot's lock. When the send reports a communication failure, it swaps in a fresh queue for that
 * slot and retries once. Start is guarded by its own lock; Stop and Dispose go through each slot's
 * lock in turn.
 */
using Syrinex.VectorDuplicateDetection;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Services.DuplicateDetection
{
    [DebuggerDisplay("IsRunning = {IsRunning}, Count = {Rotation.Size}")]
    public class DuplicateDetectionQueueWithPooling : IRequestQueue<DuplicateRequest, DuplicateResponse, string>, IDisposable
    {
        public bool IsRunning { get; private set; }
        /// <summary>
        /// Supplies slot indexes; its Size is also the number of queues that Start builds.
        /// </summary>
        private IRotation<int> Rotation;
        /// <summary>
        /// A slot's Target can be null after Dispose; Enqueue builds a new queue for it on demand.
        /// </summary>
        private Dictionary<int, Synchronizable<DuplicateRequestQueue>> QueueMap = new Dictionary<int, Synchronizable<DuplicateRequestQueue>>();
        private object RunningSyncRoot = new object();
        private IThreadDispatcher Dispatcher;
        private IFactory<IVectorDuplicateDetector> Factory;

        public DuplicateDetectionQueueWithPooling(int count, IFactory<IVectorDuplicateDetector> factory, IThreadDispatcher dispatcher)
        {
            this.Factory = factory;
            this.Rotation = new RoundRobinRotation(count);
            this.Dispatcher = dispatcher;
        }

        public Request<DuplicateRequest, DuplicateResponse, string> Enqueue(DuplicateRequest request)
        {
            if (!this.IsRunning) Start();

            if (IsRunning)
            {
                // With a pool of 3, successive calls use slots 0, 1, 2, 0, and so on.
                var current = QueueMap[this.Rotation.Next()];
                lock (current.SyncRoot)
                {
                    if (current.Target == null)
                    {
                        current.Target = StartNewQueue();
                    }

                    // The slot lock stays held through the send and any rebuild, so other callers
                    // routed to this slot wait. A failure on the retry propagates to the caller.
                    try
                    {
                        return current.Target.Enqueue(request);
                    }
                    catch (VectorDuplicateCommunicationException ex)
                    {
                        Trace.WriteLine(ex.ToString());
                        TryDispose(current.Target);
                        current.Target = null;
                        current.Target = StartNewQueue();
                        return current.Target.Enqueue(request);
                    }
                }
            }
            else
                throw new ApplicationException("Queue must be running before calling Enqueue.");
        }

        /// <summary>
        /// Hands teardown to the dispatcher with a second callback that ignores its argument. It
        /// disposes the responder, which also disposes its detector, and then the queue.
        /// </summary>
        private void TryDispose(DuplicateRequestQueue queue)
        {
            if (queue != null)
            {
                this.Dispatcher.Invoke(() =>
                    {
                        if (queue.Responder is IDisposable) (queue.Responder as IDisposable).Dispose();
                        queue.Dispose();
                    },
                    e => { }
                );
            }
        }

        public void Start()
        {
            lock (this.RunningSyncRoot)
            {
                if (!IsRunning)
                {
                    try
                    {
                        // If building queue i throws, every queue already added is disposed and
                        // the map cleared before the exception is rethrown. IsRunning stays false,
                        // so a later Enqueue tries the whole start again.
                        for (int i = 0; i < this.Rotation.Size; i++)
                        {
                            var queue = StartNewQueue();
                            QueueMap.Add(i, queue.AsSynchronizable());
                        }
                        IsRunning = true;
                    }
                    catch (Exception)
                    {
                        this.QueueMap.Values.Select(s => s.Target).ToList().ForEach(q =>
                        {
                            q.Dispose();
                        });
                        QueueMap.Clear();

                        IsRunning = false;
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Stops each slot's queue while holding that slot's lock.
        /// </summary>
        public void Stop()
        {
            QueueMap.Values.ToList().ForEach(v => v.InvokeWithLock(() => v.Target.Stop()));
        }

        /// <summary>
        /// Disposes the detector first, then the queue, and leaves the slot empty. The cast holds
        /// because StartNewQueue always wraps the detector in a SynchronizedDuplicateResponder.
        /// </summary>
        public void Dispose()
        {
            QueueMap.Values.ToList().ForEach(v => v.InvokeWithLock(() =>
                {
                    IVectorDuplicateDetector context = v.Target == null ? null : ((SynchronizedDuplicateResponder)v.Target.Responder).DuplicateContext;
                    if (context != null) context.Dispose();
                    if (v.Target != null)
                    {
                        v.Target.Dispose();
                        v.Target = null;
                    }
                }));
        }

        /// <summary>
        /// Each new queue gets a fresh detector from the factory, wrapped so its sends and reads
        /// are serialized. Start launches the queue's response loop on the dispatcher.
        /// </summary>
        private DuplicateRequestQueue StartNewQueue()
        {
            DuplicateRequestQueue queue = new DuplicateRequestQueue(new SynchronizedDuplicateResponder(this.Factory.Create()), this.Dispatcher);
            queue.Start();
            return queue;
        }
    }
}
