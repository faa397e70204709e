using System;

namespace Syrinex.Direct.Client
{
    /// <summary>
    /// Carries whether a capture was attempted when the capturing state changes, so handlers can
    /// tell an attempted scan from a state change alone.
    /// </summary>
    public class CapturingChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for Capture Change Args
        /// </summary>
        /// <param name="scanAttempted">True if a capture was attempted</param>
        public CapturingChangedEventArgs(bool scanAttempted)
        {
            ScanAttempted = scanAttempted;
        }


        /// <summary>
        /// True if a capture was attempted
        /// </summary>
        public bool ScanAttempted;
    }
}
