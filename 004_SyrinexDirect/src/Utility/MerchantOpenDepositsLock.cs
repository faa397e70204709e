/*
 * A lock on a merchant deposit that raises LockExpired after a period of inactivity. Setting
 * LockExpirationTime (re)starts a one-shot timer whose length comes from InactivityMinutes, not
 * from the assigned time. So InactivityMinutes must be set first.
 */
namespace Syrinex.Direct.Utility
{
    #region Using Directives

    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Xml.Serialization;

    #endregion Using Directives

    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    [DebuggerDisplay("DepositId = {DepositId}, LockExpirationTime = {LockExpirationTime}, LockedSuccessfully = {LockedSuccessfully}")]
    public class MerchantOpenDepositsLock
    {
        private Timer timer;
        private DateTime _lockExpirationTime;

        #region Events

        public event EventHandler LockExpired;

        #endregion Events

        #region Constructor

        public MerchantOpenDepositsLock()
        { }

        #endregion

        #region Properties

        public int LockId { get; set; }

        public Guid DepositId { get; set; }

        public string LockedBy { get; set; }

        public DateTime LockedTime { get; set; }

        public int InactivityMinutes { get; set; }

        public bool LockedSuccessfully { get; set; }

        public DateTime LockExpirationTime
        {
            get
            {
                return _lockExpirationTime;
            }
            set
            {
                _lockExpirationTime = value;

                if (timer == null)
                {
                    // The timer is created lazily and disabled; the Change call below arms it.
                    timer = new Timer(this.TimerEvent, null, Timeout.Infinite, Timeout.Infinite);
                }

                // Each set restarts a one-shot countdown. For example, 15 minutes gives 900000 ms;
                // with InactivityMinutes at 0 it fires at once. Deserialization also calls this
                // setter and so starts the timer.
                timer.Change((long)TimeSpan.FromMinutes(InactivityMinutes).TotalMilliseconds, Timeout.Infinite);
            }
        }

        #endregion Properties

        #region Event Handlers

        private void TimerEvent(object obj)
        {
            if (LockExpired != null)
            {
                // This runs on a thread-pool timer thread, with null EventArgs, so handlers must
                // not touch UI state directly.
                LockExpired(this, null);
            }
        }

        #endregion Event Handlers
    }
}
