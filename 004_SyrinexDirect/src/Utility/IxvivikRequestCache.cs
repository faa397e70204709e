/*
 * Recycles IxvivikRequest objects through a lock-guarded stack. GetRequest pops a cached request
 * or allocates a new one, and FreeRequest resets a request and pushes it back; with UseCache off,
 * requests are newly allocated and freed ones just have their event closed. _cacheCount tracks the
 * stack size so an empty cache is detected without taking the lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Syrinex.Direct.Utility
{
    public class IxvivikRequestCache
    {
        public bool UseCache = true;

        private Stack<IxvivikRequest> _requestCache = new Stack<IxvivikRequest>();
        private object _cacheLock = new object();
        private int _cacheCount;
        private int _allocated;

        public void FreeRequest(IxvivikRequest request)
        {
            // Without caching the request is not reused, so its wait handle is released here.
            if (!UseCache)
            {
                request.ReadyEvent.Close();
                return;
            }
            AddRequestToCache(request);
        }
        public IxvivikRequest GetRequest()
        {
            if (UseCache)
            {
                return GetRequestFromCache();
            }
            return AllocRequest();
        }
        /// <summary>
        /// Overridable factory, so a subclass can supply a derived request type.
        /// </summary>
        protected virtual IxvivikRequest AllocRequestImpl()
        {
            return new IxvivikRequest();
        }
        protected IxvivikRequest AllocRequest()
        {
            // Interlocked.Increment keeps the running total correct when several threads allocate
            // at once.
            Trace.WriteLine(string.Format("IxvivikRequestCache ------->>> Requests Allocated:  {0}", Interlocked.Increment(ref _allocated)));
            return AllocRequestImpl(); 
        }

        protected IxvivikRequest GetRequestFromCache()
        {
            IxvivikRequest request = null;
            // CompareExchange with equal values is an atomic read; the stack count is rechecked
            // under the lock because another thread may pop the last item in between.
            if (Interlocked.CompareExchange(ref _cacheCount, 0, 0) > 0)
            {
                lock (_requestCache)
                {
                    if (_requestCache.Count > 0)
                    {
                        Auditor.LogMessageVerbose(string.Format("Request Cache Count: {0}", _requestCache.Count));
                        Interlocked.Decrement(ref _cacheCount);
                        request = _requestCache.Pop();
                    }
                }
            }
            if (request == null)
            {
                request = AllocRequest();
            }
            return request;

        }
        protected void AddRequestToCache(IxvivikRequest request)
        {
            request.Reset();
            lock (_requestCache)
            {
                _requestCache.Push(request);
            }
            Interlocked.Increment(ref _cacheCount);
        }
    }
}
