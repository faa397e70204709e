/*
 * Holds pending requests in arrival order behind a single lock: Dequeue takes the oldest or
 * returns null when empty, and Remove pulls out a specific request by document name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Syrinex.Direct.Utility
{
    class IxvivikRequestQueue
    {
        public int Count
        {
            get { lock (syncroot) return _requestQueue.Count; }
        }
        private List<IxvivikRequest> _requestQueue = new List<IxvivikRequest>();
        private object syncroot = new object();
        public IxvivikRequest Remove(string docId)
        {
            lock(syncroot)
            {
                // Matches on DocName, so docId must be the document name; with duplicates only the
                // first added is removed.
                IxvivikRequest r = _requestQueue.FirstOrDefault<IxvivikRequest>(p=>p.DocName == docId);
                if(r != null)
                {
                    _requestQueue.Remove(r);
                    return r;
                }
                return null;
            }
        }
        public void Enqueue(IxvivikRequest request)
        {
            lock(syncroot)
            {
                _requestQueue.Add(request);
            }
        }
        public IxvivikRequest Dequeue()
        {
            lock(syncroot)
            {
                if(_requestQueue.Count > 0)
                {
                    IxvivikRequest request = _requestQueue[0];
                    _requestQueue.RemoveAt(0);
                    return request;
                }
                return null;
            }
        }
    }
}
