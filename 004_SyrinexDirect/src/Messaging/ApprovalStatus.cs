/*
 * Approval outcomes with alias names for Success and Cancelled.
 */
using System;

namespace Syrinex.Direct.Messaging
{
    [Flags]
    public enum ApprovalStatus
    {
        Success=1,
        Failed=2,
        Cancelled=3,
        Submitted = 4,
        Successful = Success,
        Approved = Success,
        Canceled = Cancelled
    }
}
