/*
 * Pairs an AutoResetEvent with a value slot, so one thread can store a result and then signal
 * another thread waiting on the event.
 */
using System;
using System.Threading;

namespace Syrinex.Direct.Branch
{
    public class ResetEventWithValue<TValue> : IDisposable
    {
        public TValue Value { get; set; }

        public AutoResetEvent Event { get; set; }

        public ResetEventWithValue()
        {
            Event = new AutoResetEvent(false);
        }

        public void Dispose()
        {
            if (Event != null)
            {
                Event.Close();
            }
            // Setting Event to null makes a second Dispose call do nothing.
            Event = null;
        }
    }
}
