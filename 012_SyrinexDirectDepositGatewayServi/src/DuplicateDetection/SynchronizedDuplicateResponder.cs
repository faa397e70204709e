/*
 * Adapts a detector to the send/read responder shape, using the detector object as a lock so sends
 * and reads on it never overlap.
 */
using Syrinex.VectorDuplicateDetection;
using System;

namespace Syrinex.Direct.DepositGateway.Services.DuplicateDetection
{
    public class SynchronizedDuplicateResponder : IDelayedResponder<DuplicateRequest, DuplicateResponse>, IDisposable
    {
        public IVectorDuplicateDetector DuplicateContext { get; private set; }
        private bool disposed = false;

        public SynchronizedDuplicateResponder(IVectorDuplicateDetector context)
        {
            DuplicateContext = context;
        }

        public void Send(DuplicateRequest request)
        {
            ThrowIfInvalid();

            lock (DuplicateContext)
            {
                var result = DuplicateContext.SendRequest(request);
                // OK and DatabaseMaintenance are both accepted. Any other status throws
                // VectorDuplicateCommunicationException, which the pooled queue answers by
                // replacing this responder's queue.
                if (result != VectorStatusCodes.OK && result != VectorStatusCodes.DatabaseMaintenance)
                {
                    throw new VectorDuplicateCommunicationException(result);
                }

            }
        }

        public DuplicateResponse Get()
        {
            ThrowIfInvalid();

            lock (DuplicateContext)
            {
                return DuplicateContext.GetResult();
            }
        }

        private void ThrowIfInvalid()
        {
            if (disposed) throw new ObjectDisposedException("Invalid call made on a disposed instance.");
            if (DuplicateContext == null) throw new NullReferenceException("DuplicateContext cannot be null");
        }

        /// <summary>
        /// The disposed flag is set only when a detector was present. Calls made after disposal
        /// fail the check in ThrowIfInvalid.
        /// </summary>
        public void Dispose()
        {
            if (DuplicateContext != null)
            {
                DuplicateContext.Dispose();
                DuplicateContext = null;
                disposed = true;
            }
        }
    }
}
