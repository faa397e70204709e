/*
 * Holds the client-side rules for whether a capture run may be submitted, plus shared plumbing for
 * concrete repositories. Validate walks the run's items once, applying per-item checks governed by
 * the Allow flags and amount limits, then run-level total and balance checks, returning the first
 * failure it meets. Registration and submission are abstract; implementations raise the item event
 * through OnItemSubmitted. A whole run can also be serialised to XML in a file or caller-supplied
 * stream.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Client
{
    public abstract class DataRepositoryBase
    {
        #region Private Variables

        private bool _allowFailedItemSubmit;
        private bool _allowZeroItemSubmit;
        private bool _allowTypeErrorItemSubmit;
        private bool _allowOutOfBalanceSubmit;
        private bool _allowZeroAmountOverride;

        private IClientCacheManager _cacheManager;

        #endregion Private Variables

        #region Optional Properties

        /// <summary>
        /// Holds whatever the constructor received, null included, and can be replaced at any time.
        /// </summary>
        public virtual IClientCacheManager Cache
        {
            get { return _cacheManager; }
            set { _cacheManager = value; }
        }

        #endregion Optional Properties

        #region Events

        public event CaptureItemEventHandler ItemSumbitted;

        #endregion Events

        #region Paramaters

        /// <summary>
        /// Limits are compared with absolute values and a strict greater-than, so an amount equal
        /// to a limit passes. MaxRunAmount caps the credit and debit totals separately, not their
        /// sum.
        /// </summary>
        private long _maxRunAmount = 999999999999L;
        public long MaxRunAmount
        {
            get { return _maxRunAmount; }
            set { _maxRunAmount = value; }
        }

        private long _maxDebitAmount = 9999999999L;
        public long MaxDebitAmount
        {
            get { return _maxDebitAmount; }
            set { _maxDebitAmount = value; }
        }
        private long _maxCreditAmount = 9999999999L;

        public long MaxCreditAmount
        {
            get { return _maxCreditAmount; }
            set { _maxCreditAmount = value; }
        }

        public bool AllowFailedItemSubmit
        {
            get { return _allowFailedItemSubmit; }
            set { _allowFailedItemSubmit = value; }
        }

        public bool AllowZeroItemSubmit
        {
            get { return _allowZeroItemSubmit; }
            set { _allowZeroItemSubmit = value; }
        }

        public bool AllowTypeErrorItemSubmit
        {
            get { return _allowTypeErrorItemSubmit; }
            set { _allowTypeErrorItemSubmit = value; }
        }

        public bool AllowOutOfBalanceSubmit
        {
            get { return _allowOutOfBalanceSubmit; }
            set { _allowOutOfBalanceSubmit = value; }
        }

        public bool AllowZeroAmountOverride
        {
            get { return _allowZeroAmountOverride; }
            set { _allowZeroAmountOverride = value; }
        }

        #endregion Paramaters

        #region Constructor

        protected DataRepositoryBase (IClientCacheManager cache) 
        {
            Cache = cache;
        }

        #endregion Constructor

        #region Public Methods
        
        public bool IsValid(CaptureRun run)
        {
            return IsValid(run.Items);
        }

        public bool IsValid(CaptureItemCollection items)
        {
            return Validate(items) == ValidationResult.OK;
        }

        public ValidationResult Validate(CaptureRun run)
        {
            ValidationResult ret = Validate(run.Items);
            Trace.WriteLine(string.Format("Validate( {0} ) => {1}", run.Id, ret));
            return ret;
        }

        /// <summary>
        /// Cancelled items are skipped and count toward no total. The rest are checked in a fixed
        /// order and the first failure returns at once, so only the earliest problem is reported.
        /// </summary>
        public ValidationResult Validate(CaptureItemCollection items)
        {
            long credits = 0L;
            long debits = 0L;
            foreach (CaptureItemBase item in items)
            {
                if (!item.Cancelled)
                {
                    // Unless failed items are allowed, a physical item passes only with analysis
                    // status Ok or E13BResolveVerify.
                    if (!AllowFailedItemSubmit && item is PhysicalItem)
                    {
                        switch (((PhysicalItem)item).Analysis.Status)
                        {
                            case AnalysisStatus.E13BResolveVerify:
                            case AnalysisStatus.Ok:
                                break;
                            default:
                                return ValidationResult.FailedAnalysis;
                        }
                    }

                    // A zero amount fails when zero items are not allowed; even when they are, a
                    // physical item whose analysis is Ok still fails unless
                    // AllowZeroAmountOverride is set. NotApplicable items skip this check.
                    if (item.AmountType != AmountType.NotApplicable && (long) item.Amount == 0L)
                    {
                        if (!AllowZeroItemSubmit ||
                            (item is PhysicalItem && !AllowZeroAmountOverride &&
                             ((PhysicalItem)item).Analysis.Status == AnalysisStatus.Ok))
                        {
                            return ValidationResult.FailedZeroAmount;
                        }
                    }

                    if (!AllowTypeErrorItemSubmit && item.ItemTypeName.Equals(CaptureItemType.Error.Name))
                    {
                        return ValidationResult.FailedItemType;
                    }

                    // CreditAndDebit items add to both totals, so they never shift the balance; a
                    // 500 credit, a 300 debit and a 200 CreditAndDebit give credits 700 and debits
                    // 500, out of balance by 200.
                    if (item.AmountType == AmountType.Credit ||
                        item.AmountType == AmountType.CreditAndDebit)
                    {
                        credits += item.Amount;
                    }

                    if (item.AmountType == AmountType.Debit ||
                        item.AmountType == AmountType.CreditAndDebit)
                    {
                        debits += item.Amount;
                    }

                    // The per-item limit applies only to pure Debit or Credit items, not to
                    // CreditAndDebit.
                    if ((item.AmountType == AmountType.Debit && Math.Abs((long)item.Amount) > MaxDebitAmount) ||
                       (item.AmountType == AmountType.Credit && Math.Abs((long)item.Amount) > MaxCreditAmount))
                    {
                        return ValidationResult.FailedMaxValue;
                    }
                }
            }

            if (Math.Abs((long)debits) > MaxRunAmount ||
                Math.Abs((long)credits) > MaxRunAmount)
            {
                return ValidationResult.FailedMaxValue;
            }

            // Reached only after both totals are within MaxRunAmount.
            if (!AllowOutOfBalanceSubmit && credits != debits)
            {
                return ValidationResult.FailedOutOfBalance;
            }

            // If we never hit any of the possible conditions.
            return ValidationResult.OK;
        }

        public void WriteCaptureRunXml(CaptureRun run, string fileName)
        {
            // FileMode.Create replaces any existing file; the using block closes the stream even
            // if serialisation throws.
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                WriteCaptureRunXml(run, stream);
            }
        }

        /// <summary>
        /// Writes at the stream's current position and leaves it open; the caller keeps ownership.
        /// </summary>
        public void WriteCaptureRunXml( CaptureRun run, Stream stream )
        {
            XmlSerializer serializer = new XmlSerializer(typeof(CaptureRun));
            serializer.Serialize(stream, run);
        }

        #endregion Public Methods

        #region Methods you can override

        public abstract void RegisterRun( CaptureRun run );

        public abstract SubmissionResult Submit( CaptureRun run );

        public abstract SubmissionResult SubmitForApproval(CaptureRun run, string runStatus, string accountName);

        #endregion Methods you can override

        #region Virtual Methods

        /// <summary>
        /// Subclasses call this for each submitted item; an override that skips the base call stops
        /// the event from being raised.
        /// </summary>
        protected virtual void OnItemSubmitted( CaptureItemBase item )
        {
            if (ItemSumbitted != null)
                ItemSumbitted(this, new CaptureItemEventArgs(item));
        }

        #endregion Virtual Methods

    }
}
