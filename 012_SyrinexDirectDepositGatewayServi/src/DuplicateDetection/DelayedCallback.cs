namespace Syrinex.Direct.DepositGateway.Services.DuplicateDetection
{
    using System;
    using System.Diagnostics;
    using System.Threading;

    /// <summary>
    /// Provides a way to set a timer and execute a method at that elapsed time.
    /// Be sure to check how objects behave after the delaycallback is called.
    /// </summary>
    [DebuggerDisplay("IsWaiting = {IsWaiting}, Delay = {Delay}")]
    public class DelayedCallback
    {
        private Timer Timer;

        private Action CallbackMethod = null;

        /// <summary>
        /// Gets or sets the time interval to wait for, before executing the CallbackMethod.
        /// </summary>
        public TimeSpan Delay { get; set; }

        /// <summary>
        /// Gets a value indicating whether or not the delayed CallbackMethod has 
        /// been executed.
        /// </summary>
        public bool IsWaiting { get; private set; }

        /// <summary>
        /// Instantiates a DelayedCallback type and sets the initial amount of time to wait 
        /// before executing the CallbackMethod.
        /// </summary>
        /// <param name="delay">Length of time to wait before executing CallbackMethod.</param>
        public DelayedCallback(TimeSpan delay)
            : this(null, delay)
        {
        }

        /// <summary>
        /// Instantiates a DelayedCallback type and sets the initial amount of time to wait 
        /// before executing the CallbackMethod.
        /// </summary>
        /// <param name="callbackMethod">Method to be executed at specified timer interval.</param>
        /// <param name="delay">Length of time to wait before executing CallbackMethod.</param>
        public DelayedCallback(Action callbackMethod, TimeSpan delay)
        {
            CallbackMethod = callbackMethod;
            Delay = delay;

            // A timer made without a due time does not fire until Change is called, so nothing
            // runs before Start.
            Timer = new Timer(new TimerCallback(RetryTimeCallback));
        }

        /// <summary>
        /// Start the delayed action.
        /// </summary>
        public void Start()
        {
            IsWaiting = true;
            // Calling Start while already waiting restarts the countdown from now. A changed Delay
            // takes effect only on the next Start.
            Timer.Change(Delay, Delay);
        }

        /// <summary>
        /// Private timer method to handle the timer event on delayed action.
        /// </summary>
        /// <param name="state">Unused state</param>
        private void RetryTimeCallback(Object state)
        {
            // Stops the timer first so the callback runs once per Start rather than every Delay.
            Timer.Change(Timeout.Infinite, Timeout.Infinite);
            // Cleared before the callback runs, so the callback can call Start again.
            IsWaiting = false;

            // With the delay-only constructor there is no callback, and a tick only clears
            // IsWaiting.
            if (CallbackMethod != null)
            {
                CallbackMethod.Invoke();
            }
        }
    }
}
