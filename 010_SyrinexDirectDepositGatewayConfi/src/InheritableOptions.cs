/*
 * Use to store sql setting of inheritable options.
 * */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// Used to retrieve inheritable object options such as limits,
    /// multiple deposit accounts, deposit approval and memo posting.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
    public class InheritableOptions
    {
        #region Data Members

        /// <summary>
        /// Set once UpdateState has run, so later calls keep the state from the first evaluation
        /// even if limits change afterwards.
        /// </summary>
        private bool _stateModified = false;

        private ObjectState _state;
        private DepositAmountLimits _amountLimits = new DepositAmountLimits();
        private DepositCountLimits _countLimits = new DepositCountLimits();
        // ACH-Deposit functionality
        private InheritableFlag _mulDepositAcc = InheritableFlag.None;

        /// <summary>
        /// Inherited amount limits start at the maximum, through the bool constructor, while the
        /// own limits start empty.
        /// </summary>
        private DepositAmountLimits _inheritedAmountLimits = new DepositAmountLimits(true);
        private DepositCountLimits _inheritedCountLimits = new DepositCountLimits();
        private InheritableFlag _inheritedMulDepositAcc = InheritableFlag.None;
        // Sending deposit notifications functionality
        private InheritableFlag _depositApprovalEnabled = InheritableFlag.None;
        private InheritableFlag _inheritedDepositApprovalEnabled = InheritableFlag.None;
        private InheritableFlag _memoPostEnabled = InheritableFlag.None;
        private InheritableFlag _inheritedMemoPostEnabled = InheritableFlag.None;
        //Soft Limits Enhancement
        private int? _softDepositCountLimit = null;
        private int? _hardDepositCountLimit = null;
        private int? _softItemCountLimit = null;
        private int? _hardItemCountLimit = null;
        private int? _inheritedSoftDepositCountLimit = null;
        private int? _inheritedHardDepositCountLimit = null;
        private int? _inheritedSoftItemCountLimit = null;
        private int? _inheritedHardItemCountLimit = null;

        #endregion

        /// <summary>
        /// Defualt Constructor.
        /// </summary>
        public InheritableOptions()
        {
        }

        #region Public Methods

        /// <summary>
        /// Updates the current state of this object.
        /// </summary>
        public void UpdateState()
        {
            // no need to update twice if already modified
            if (_stateModified) return;

            // determine if there are no defaults for this scope
            if (_amountLimits.DepositLimit.IsEmpty() &&
                _amountLimits.ItemLimit.IsEmpty() &&
                _amountLimits.DailyLimit.IsEmpty() &&
                _amountLimits.MultiDayAmountLimit.IsEmpty() &&
                _mulDepositAcc == InheritableFlag.None &&
                _depositApprovalEnabled == InheritableFlag.None &&
                _memoPostEnabled == InheritableFlag.None &&
                _countLimits.DepositCountLimit.IsEmpty() &&
                _countLimits.ItemCountLimit.IsEmpty()
                )
            {
                // The state is Default only when every own amount limit, count limit and flag is
                // empty or None. The soft and hard count fields are not part of this check.
                _state = ObjectState.Default;
            }
            else
            {
                _state = ObjectState.Inherited;
            }
            
            // flag that we are updating state to prevent multiple updates
            _stateModified = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Deposit Limits.
        /// </summary>
        public DepositAmountLimits AmountLimits
        {
            get { return _amountLimits; }
            set { _amountLimits = value; }
        }

        /// <summary>
        /// Deposit Count Limits
        /// </summary>
        public DepositCountLimits CountLimits
        {
            get { return _countLimits; }
            set { _countLimits = value; }
        }

        /// <summary>
        /// Multiple deposit accounts inheritance.
        /// </summary>
        public InheritableFlag MultipleDepositAccounts
        {
            get { return _mulDepositAcc; }
            set { _mulDepositAcc = value; }
        }

        /// <summary>
        /// The nearest ancestor's deposit limits.
        /// </summary>
        [XmlElement("InheritedAmountLimits")]
        public DepositAmountLimits InheritedAmountLimits
        {
            get { return _inheritedAmountLimits; }
            set { _inheritedAmountLimits = value; }
        }

        /// <summary>
        /// The nearest ancestor's deposit count limits.
        /// </summary>
        public DepositCountLimits InheritedCountLimits
        {
            get { return _inheritedCountLimits; }
            set { _inheritedCountLimits = value; }
        }

        /// <summary>
        /// The nearest ancestor's multiple deposit account inheritance.
        /// </summary>
        public InheritableFlag InheritedMultipleDepositAccounts
        {
            get { return _inheritedMulDepositAcc; }
            set { _inheritedMulDepositAcc = value; }
        }

        /// <summary>
        /// State of this particular set of inheritable options
        /// </summary>
        public ObjectState State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Global deposit approval
        /// </summary>
        public InheritableFlag DepositApprovalEnabled
        {
            get { return _depositApprovalEnabled; }
            set { _depositApprovalEnabled = value; }
        }

        /// <summary>
        /// Deposit Approval inherited value
        /// </summary>
        public InheritableFlag InheritedDepositApprovalEnabled
        {
            get { return _inheritedDepositApprovalEnabled; }
            set { _inheritedDepositApprovalEnabled = value; }
        }

        /// <summary>
        /// Inherited memo posting value
        /// </summary>
        public InheritableFlag InheritedMemoPostEnabled
        {
            get { return _inheritedMemoPostEnabled; }
            set { _inheritedMemoPostEnabled = value; }
        }

        /// <summary>
        /// Global memo posting
        /// </summary>
        public InheritableFlag MemoPostEnabled
        {
            get { return _memoPostEnabled; }
            set { _memoPostEnabled = value; }
        }

        /// <summary>
        /// Max Enable/Disable Flag That Addresses AP-855 
        /// For This Release Only Isn't In The DB. Isn't Saved
        /// Only Used For This Release.
        /// </summary>
        public InheritableFlag FlagButDontEnforce
        {
            // Derived from the current amount limits. The setter ignores any value, so a value
            // read back from XML has no effect. The result is Enabled only when neither the
            // deposit nor the item hard limit is below its soft limit. For example, a deposit hard
            // limit of 500 with a soft limit of 1000 gives Disabled.
            get 
            {
                if (!(AmountLimits.DepositLimit.Hard < AmountLimits.DepositLimit.Soft) && 
                    !(AmountLimits.ItemLimit.Hard < AmountLimits.ItemLimit.Soft))
                    return InheritableFlag.Enabled;
                else
                    return InheritableFlag.Disabled;
            }
            // Empty setter, so the serializer can still write this property while anything it
            // reads back is dropped.
            set { }
        }

        /// <summary>
        /// Uses the same rule as FlagButDontEnforce, applied to this object's own amount limits.
        /// </summary>
        public InheritableFlag NonEnforceDepositOrItemLimitEnabled
        {
            get
            {
                if (!(AmountLimits.DepositLimit.Hard < AmountLimits.DepositLimit.Soft) &&
                    !(AmountLimits.ItemLimit.Hard < AmountLimits.ItemLimit.Soft))
                    return InheritableFlag.Enabled;
                else
                    return InheritableFlag.Disabled;
            }
            set { }
        }

        /// <summary>
        /// Uses the same rule as NonEnforceDepositOrItemLimitEnabled, applied to the
        /// InheritedAmountLimits.
        /// </summary>
        public InheritableFlag InheritedNonEnforceDepositOrItemLimitEnabled
        {
            get
            {
                if (!(InheritedAmountLimits.DepositLimit.Hard < InheritedAmountLimits.DepositLimit.Soft) &&
                    !(InheritedAmountLimits.ItemLimit.Hard < InheritedAmountLimits.ItemLimit.Soft))
                    return InheritableFlag.Enabled;
                else
                    return InheritableFlag.Disabled;
            }
            set { }
        }
        #region Soft Limits Enhancement
        /// <summary>
        /// Null means no count limit is set at this level.
        /// </summary>
        public int? SoftDepositCountLimit
        {
            get { return _softDepositCountLimit; }
            set { _softDepositCountLimit = value; }
        }

        public int? HardDepositCountLimit
        {
            get { return _hardDepositCountLimit; }
            set { _hardDepositCountLimit = value; }
        }

        public int? SoftItemCountLimit
        {
            get { return _softItemCountLimit; }
            set { _softItemCountLimit = value; }
        }

        public int? HardItemCountLimit
        {
            get { return _hardItemCountLimit; }
            set { _hardItemCountLimit = value; }
        }
        public int? InheritedSoftDepositCountLimit
        {
            get { return _inheritedSoftDepositCountLimit; }
            set { _inheritedSoftDepositCountLimit = value; }
        }

        public int? InheritedHardDepositCountLimit
        {
            get { return _inheritedHardDepositCountLimit; }
            set { _inheritedHardDepositCountLimit = value; }
        }

        public int? InheritedSoftItemCountLimit
        {
            get { return _inheritedSoftItemCountLimit; }
            set { _inheritedSoftItemCountLimit = value; }
        }

        public int? InheritedHardItemCountLimit
        {
            get { return _inheritedHardItemCountLimit; }
            set { _inheritedHardItemCountLimit = value; }
        }
        #endregion
        #endregion
    }
}
