/*
 * Run states a request asks for, as combinable bits; for example, Locked|Delayed is 3.
 */
using System;

namespace Syrinex.Direct.Messaging
{
    [Flags]
    public enum RequestedRunType
    {
        Locked = 1,
        Delayed = 2,
        Transmitting = 4,
        Transmitted = 8,
        DelayedDeposit = Delayed,
        TransmittedDeposit = Transmitted,
    }
}
