/*
 * Event data carrying one status; the parameterless constructor leaves Status at 0, which is
 * Success.
 */
using System;

namespace Syrinex.VectorDuplicateDetection
{
    public class VectorRequestArgs : EventArgs
    {
        public VectorRequestArgs()
        {
        }

        public VectorRequestArgs(VectorStatusCodes status)
            : this()
        {
            this.Status = status;
        }

        public VectorStatusCodes Status { get; set; }
    }
}
