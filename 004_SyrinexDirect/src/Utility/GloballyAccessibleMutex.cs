namespace Syrinex.Direct.Utility
{
    using System;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Threading;

    /// <summary>
    /// Provides creation and use of a system wide named mutex.
    /// </summary>
    public class GloballyAccessibleMutex
    {
        #region Declarations
        /// <summary>
        /// A named mutex is shared by every process on the machine that opens the same name.
        /// </summary>
        Mutex mutex;

        /// <summary>
        /// This rule grants full control to the Everyone SID, so processes running under other
        /// accounts can open and wait on the mutex.
        /// </summary>
        MutexAccessRule MUTEX_ACCESS_EVERYONE = new MutexAccessRule(
            new SecurityIdentifier(
                WellKnownSidType.WorldSid, null),
                MutexRights.FullControl,
                AccessControlType.Allow);
        #endregion

        #region Constructors
        private GloballyAccessibleMutex()
        { }

        /// <summary>
        /// Creates a global mutex that is accessible by all processes running on the local computer.
        /// </summary>
        /// <param name="name">Used as the system wide mutex name.</param>
        public GloballyAccessibleMutex(string name)
        {
            // Whitespace-only names are rejected along with null and empty ones.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Name cannot be empty or null.");
            }

            bool createdNew = false;

            // The mutex is opened without taking ownership. A caller must call AcquireMutex before
            // ReleaseMutex.
            mutex = new Mutex(false, name, out createdNew);

            // Only the process that created the mutex applies the access rule. Opening an existing
            // mutex leaves its security unchanged.
            if (createdNew)
            {
                MutexSecurity mSec = new MutexSecurity();

                mSec.AddAccessRule(MUTEX_ACCESS_EVERYONE);

                try
                {
                    mutex.SetAccessControl(mSec);
                }
                catch (PlatformNotSupportedException)
                {
                    // Mono keeps no access rules on named mutexes; every process may open it.
                }
            }
        }

        #endregion Constructors
        #region Methods

        /// <summary>
        /// Acquires the lock on the system wide named mutex.  Defaults to 30 seconds if a timeout isn't specified.
        /// </summary>
        /// <param name="timeout">The time to wait in milliseconds.</param>
        /// <returns>Returns the result of the attempt to acquire the lock.</returns>
        public bool AcquireMutex(int timeout = 30000)
        {
            // This returns false on timeout. Passing Timeout.Infinite (-1) waits indefinitely.
            return mutex.WaitOne(timeout);
        }
        /// <summary>
        /// Releases all locks held by the instance of this class.
        /// </summary>
        public void ReleaseMutex()
        {
            // This must be called on the same thread that acquired the mutex, and it releases one
            // acquisition per call.
            mutex.ReleaseMutex();
        }

        #endregion Methods
    }
}
