/*
 * Submission outcomes as bit values; Success aliases the Sucess spelling.
 */
using System;

namespace Syrinex.Direct.Messaging
{
    [Flags]
    public enum MessageSubmissionStatus
    {
        Sucess=1,
        Failed=2,
        Uploaded=4,
        Invalid=8,
        Deleted=16,
        Success = Sucess,
    }

}
