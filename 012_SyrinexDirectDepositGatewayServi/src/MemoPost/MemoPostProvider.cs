/*
 * Base class that the process task calls through Post. Its defaults do little: Initialize returns
 * 0, Connect returns false, Disconnect clears the connected flag, and Post only logs the item id
 * and provider name before returning 0. Derived providers report their own activity through
 * protected increment helpers. These update counters with Interlocked, and the counters are
 * exposed as read-only statistic properties.
 */
using System;
using System.Threading;
using Syrinex.Direct.DepositGateway.Core;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.DepositGateway.Services.MemoPost
{
    /// <summary>
    ///  MemoPost provider base class - concrete provider classer should derive this class
    /// </summary>
    public abstract class MemoPostProvider
    {
        #region protected Members
        /// <summary>
        /// Derived providers set these. Name and Connected return them as they stand.
        /// </summary>
        protected string _strName;
        protected MemoPostConfigBase _objConfig = null;
        protected bool _bConnected = false;
        #endregion protected Members

        #region private Members
        /// <summary>
        /// These change only through the Interlocked helpers below, so concurrent increments from
        /// derived code are not lost.
        /// </summary>
        private long _nItemsProcessed = 0;
        private long _nItemsFailed = 0;
        private long _nItemsSucceeded = 0;
        private long _nBytesSent = 0;
        private long _nBytesReceived = 0;
        private long _nErrors = 0;
        #endregion private Members

        #region constructor
        public MemoPostProvider()
        {
            //base constructor
        }
        #endregion constructor

        #region Properties
        public string Name
        {
            get { return this._strName; }
        }

        public bool Connected
        {
            get { return this._bConnected; }
        }
        #endregion Properties

        #region Provider Interface Entry Point Methods
        /// <summary>
        /// The base returns 0 and does nothing else.
        /// </summary>
        public virtual int Initialize()
        {
            return 0;
        }

        /// <summary>
        /// The base returns false, so a provider that does not override Connect never reports a
        /// connection through it.
        /// </summary>
        protected virtual bool Connect()
        {
            return false;
        }
        /// <summary>
        /// Logs the item being posted; derived provider classes override this to perform the actual post
        /// </summary>
        /// <param name="objDepositInfo"></param>
        /// <param name="objProvider"></param>
        /// <returns></returns>
        public virtual int Post(ref Object objDepositInfo, ref Object objProvider)
        {
            // The arguments must be a MemoPostJob and a MemoPostConfigBase, as PostDeposits passes
            // them; the as casts yield null for any other type.
            MemoPostJob jobDepositInfo = objDepositInfo as MemoPostJob;
            MemoPostConfigBase configProvider = objProvider as MemoPostConfigBase;

            MemoPostLogging.LogStatus(String.Format("Posting item {0} to {1}", jobDepositInfo.ItemId, configProvider.ProviderName));

            // The base leaves the job's status untouched, and PostDeposits ignores this return
            // value, so the item is counted as failed unless a derived Post sets it to Posted.
            return 0;
        }

        protected virtual void Disconnect()
        {
            // Only the flag is cleared; the base holds no connection to release.
            this._bConnected = false;
        }
        /// <summary>
        /// implement as needed
        /// </summary>
        public virtual void Close()
        {

        }
        #endregion Provider Interface Entry Point Methods

        #region Statistic Properties
        public long ItemsProcessed
        {
            get { return this._nItemsProcessed; }
        }

        public long ItemsSucceeded
        {
            get { return this._nItemsSucceeded; }
        }

        public long ItemsFailed
        {
            get { return this._nItemsFailed; }
        }

        public long BytesSent
        {
            get { return this._nBytesSent; }
        }

        public long BytesReceived
        {
            get { return this._nBytesReceived; }
        }

        public long Errors
        {
            get { return this._nErrors; }
        }
        #endregion Statistic Properties

        #region Statistic Implementation
        protected void IncrementItemsProcessed()
        {
            Interlocked.Increment(ref _nItemsProcessed);
        }

        protected void IncrementItemsSucceeded()
        {
            Interlocked.Increment(ref _nItemsSucceeded);
        }

        protected void IncrementItemsFailed()
        {
            Interlocked.Increment(ref _nItemsFailed);
        }

        protected void IncrementErrors()
        {
            Interlocked.Increment(ref _nErrors);
        }

        /// <summary>
        /// The int byte count is widened to long before being added atomically; the same applies to
        /// the received counter.
        /// </summary>
        protected void IncrementBytesSent(int iBytes)
        {
            Interlocked.Add(ref _nBytesSent, iBytes);
        }

        protected void IncrementBytesReceived(int iBytes)
        {
            Interlocked.Add(ref _nBytesReceived, iBytes);
        }
        #endregion Statistic Implementation
    }
}
