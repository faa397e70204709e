/*
 * Hands out indexes 0 to Size-1 in turn, under a lock so concurrent callers each get the next
 * slot.
 */
using System.Diagnostics;

namespace Syrinex.Direct.DepositGateway.Services.DuplicateDetection
{
    [DebuggerDisplay("Size = {Size}, Current = {Current}")]
    public class RoundRobinRotation : IRotation<int>
    {
        public int Size { get; set; }
        private int Current = 0;
        private object SyncRoot = new object();

        public RoundRobinRotation(int size)
        {
            this.Size = size;
        }

        public int Next()
        {
            if (Size == 1) return 0;

            int retVal;
            lock (SyncRoot)
            {
                // With Size 3 the counter runs 0, 1, 2, then wraps to 0. A Size of 1 returns 0
                // without taking the lock.
                if (Current >= Size) Current = 0;
                retVal = Current++;
            }
            return retVal;
        }
    }
}
