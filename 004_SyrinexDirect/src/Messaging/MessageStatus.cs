/*
 * Message states as bit values 1 to 8; New aliases Pending.
 */
using System;

namespace Syrinex.Direct.Messaging
{
    [Flags]
    public enum MessageStatus 
    {
        Pending = 1,
        Completed = 2,
        Rejected=4,
		Deleted=8,
        New = Pending
    }
}
