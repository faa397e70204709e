/*
 * Summary of one ATM deposit, built on Deposit, carrying totals, status, user-defined fields and
 * approval data for financial institution screens. The four parameterised constructors all end in
 * the twenty-argument one. The shorter overloads fill in zero debit and credit totals, a zero
 * debit count or a fresh AtmDepositApproval, and only the last constructor assigns state. The
 * Currency properties reset precision to 15 in their setters. The constructors write the backing
 * fields directly, so values passed at construction keep the precision they arrived with. The
 * parameterless constructor is the one XmlSerializer needs; an instance built that way relies only
 * on the field initializers.
 */
using System;
using Syrinex.EvvaDex;
using System.Xml.Serialization;
using System.Globalization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Encapsultes the summary level data about an AtmTransmission that is applicable
    /// to (potential) FI users...read only
    /// </summary>
    [Serializable]
    [XmlType(Namespace=DirectNamespace.DirectUtil)]
    public class AtmTransmission : Deposit
    {
        private UserFieldCollection _userFields;
        private string _formatedAmount;
        /// <summary>
        /// The Currency fields start at zero through the explicit long conversion, so an instance
        /// made with the parameterless constructor reports zero totals and limits rather than unset
        /// ones.
        /// </summary>
        private Currency _userDefinedCaptureTotal = (Currency)0L;
        private Currency _debitTotal = (Currency)0L;
        private Currency _creditTotal = (Currency)0L;
        /// <summary>
        /// Starts at Balance (3) rather than 0, which is not a named AtmDepositStatus member; a
        /// constructor or the Status setter replaces it.
        /// </summary>
        private AtmDepositStatus _depositStatus = AtmDepositStatus.Balance;
        /// <summary>
        /// Each instance gets its own approval object, so ApprovalState is non-null after
        /// parameterless construction; the full constructor then overwrites it with whatever it
        /// receives.
        /// </summary>
        private AtmDepositApproval _approvalState = new AtmDepositApproval();
        /// <summary>
        /// Item-level conversion is disabled by default and stays so unless a caller sets
        /// DisableItemConversion to false.
        /// </summary>
        private bool _disableItemConversion = true;
        /// <summary>
        /// No constructor takes DepositLimit or ItemLimit, so both stay zero until their setters
        /// run.
        /// </summary>
        private Currency _depositLimit = (Currency)0L;
        private Currency _itemLimit = (Currency)0L;

        #region Construction
        public AtmTransmission()
        {
        }

        /// <summary>
        /// Supplies a zero debit total, a zero credit total and a debit count of 0, then delegates
        /// to the nineteen-argument overload, which adds a new AtmDepositApproval. The debit zero
        /// uses CaptureItemBase.DefaultPrecision while the credit zero uses
        /// Deposit.DefaultPrecision, both built with an en-US culture.
        /// </summary>
        public AtmTransmission(int runItemCount, DateTime created, string CaptureServerName, Guid runId,
                                    Currency captureTotal, string depositAccount, AtmDepositStatus depositStatus,
                                    UserFieldCollection userFields,
                                    Currency userDefinedCaptureTotal, string applicationName, Guid institutionId,
                                    string seqBase, string sourceGroup, string sourceLocation, string merchantName,
                                    string userName)
            : this(runItemCount, created, CaptureServerName, runId,
                                    captureTotal, depositAccount, depositStatus
                                    , userFields, userDefinedCaptureTotal, applicationName, institutionId
                                    , seqBase, sourceGroup, sourceLocation, merchantName, userName,
                                    new Currency(0, CaptureItemBase.DefaultPrecision, new CultureInfo("en-US")),
                                    new Currency(0, Deposit.DefaultPrecision, new CultureInfo("en-US")), 0)
        {}


        /// <summary>
        /// Uses the same zero totals and count as the sixteen-argument overload, but passes the
        /// caller's approval state straight to the full constructor instead of creating one.
        /// </summary>
        public AtmTransmission(int runItemCount, DateTime created, string CaptureServerName, Guid runId,
                                    Currency captureTotal, string depositAccount, AtmDepositStatus depositStatus,
                                    UserFieldCollection userFields,
                                    Currency userDefinedCaptureTotal, string applicationName, Guid institutionId,
                                    string seqBase, string sourceGroup, string sourceLocation, string merchantName,
                                    string userName, AtmDepositApproval approvalState)
            : this(runItemCount, created, CaptureServerName, runId,
                                  captureTotal, depositAccount, depositStatus
                                  , userFields, userDefinedCaptureTotal, applicationName, institutionId
                                  , seqBase, sourceGroup, sourceLocation, merchantName, userName, new Currency(0, CaptureItemBase.DefaultPrecision, new CultureInfo("en-US")), new Currency(0, Deposit.DefaultPrecision, new CultureInfo("en-US")), 0, approvalState)
        { }


        /// <summary>
        /// Keeps the caller's totals and debit count, and only adds a new, empty AtmDepositApproval
        /// before handing off to the full constructor.
        /// </summary>
        public AtmTransmission(int runItemCount, DateTime created, string CaptureServerName, Guid runId,
                                    Currency captureTotal, string depositAccount, AtmDepositStatus depositStatus,
                                    UserFieldCollection userFields,
                                    Currency userDefinedCaptureTotal, string applicationName, Guid institutionId,
                                    string seqBase, string sourceGroup, string sourceLocation, string merchantName,
                                    string userName, Currency debitTotal, Currency creditTotal, int debitCount)
            : this(runItemCount, created, CaptureServerName, runId, captureTotal, depositAccount,
                   depositStatus, userFields, userDefinedCaptureTotal, applicationName,
                   institutionId, seqBase, sourceGroup, sourceLocation, merchantName,
                   userName, debitTotal, creditTotal, debitCount, new AtmDepositApproval())
        {
        }
            
        public AtmTransmission(int runItemCount, DateTime created, string CaptureServerName, Guid runId, Currency captureTotal, string depositAccount, AtmDepositStatus depositStatus, UserFieldCollection userFields,
                                  Currency userDefinedCaptureTotal, string applicationName, Guid institutionId, 
            string seqBase, string sourceGroup, string sourceLocation, string merchantName, string userName,
            Currency debitTotal, Currency creditTotal, int debitCount, AtmDepositApproval approvalState)
        {
               
            // Base Deposit members are assigned first; DepositId takes the run id and SourceName
            // takes the merchant name.
            Username = userName;
            DepositId = runId;
            ApplicationName = applicationName;
            ItemCount = runItemCount;
            InstitutionId = institutionId;
            IsCancelled = false;
            SequenceBase = seqBase;
            SourceGroup = sourceGroup;
            SourceLocation = sourceLocation;
            SourceName = merchantName;
            // Both processing dates start at the creation time, so a new instance shows no gap
            // between captured and current processing date until one of them is changed.
            CapturedProcessingDate = created;
            CurrentProcessingDate = created;
            DepositTotal = captureTotal;
            // From here the private fields are written directly, which skips the precision reset
            // in the property setters. For example, a debitTotal passed in with
            // CaptureItemBase.DefaultPrecision keeps that precision rather than 15.
            _userFields = userFields;
            DepositAccount = depositAccount;
            _depositStatus = depositStatus;
            _userDefinedCaptureTotal = userDefinedCaptureTotal;
            _debitTotal = debitTotal;
            _creditTotal = creditTotal;
            DebitCount = debitCount;
            // The approval state is stored as given and replaces the default from the field
            // initializer; a null argument leaves ApprovalState null.
            _approvalState = approvalState;
        }
     
       

        #endregion

        #region Data
        public Currency DebitTotal
        {
            get { return _debitTotal; }
            set 
            {
                // Each Currency setter forces precision 15 on the incoming value before storing
                // it, so amounts assigned after construction, including those set by
                // XmlSerializer, share one precision.
                value.Precision = 15;
                _debitTotal = value; 
            }
        }

        /// <summary>
        /// gets or sets the deposit limit for ATM
        /// </summary>
        public Currency DepositLimit
        {
            get { return _depositLimit; }
            set
            {
                value.Precision = 15;
                _depositLimit = value;
            }
        }

        /// <summary>
        /// gets or sets the item limit for ATM
        /// </summary>
        public Currency ItemLimit
        {
            get { return _itemLimit; }
            set
            {
                value.Precision = 15;
                _itemLimit = value;
            }
        }

        public Currency CreditTotal
        {
            get { return _creditTotal; }
            set 
            {
                value.Precision = 15;
                _creditTotal = value; 
            }
        }
    
        public Currency UserDefinedCaptureTotal
        {
            get { return _userDefinedCaptureTotal; }
            set 
            {
                value.Precision = 15;
                _userDefinedCaptureTotal = value; 
            }
        }


        /// <summary>
        /// gets or sets the deposit status
        /// </summary>
        public AtmDepositStatus  Status
        {
            get { return _depositStatus; }
            set { _depositStatus = value; }
        }

        /// <summary>
        ///  gets or sets user field collection
        /// </summary>
        public UserFieldCollection UserFields
        {
            get { return _userFields; }
            set { _userFields = value; }
        }
        #endregion

        #region DepositStatus
        /// <summary>
        /// Nested enum with explicit values 1 to 3; the backing field starts at Balance, so a new
        /// instance does not hold the unnamed 0.
        /// </summary>
        public enum AtmDepositStatus
        {
            Processed = 1,
            Ready = 2,
            Balance = 3
        }
        #endregion

        #region Approval

        /// <summary>
        /// gets or sets the approval state
        /// </summary>
        public AtmDepositApproval ApprovalState
        {
            // There is no null check, so any value assigned here, including null, replaces the
            // per-instance default.
            get { return _approvalState; }
            set { _approvalState = value; }
        }

        /// <summary>
        /// Gets or sets the FI approval data of this instance.
        /// </summary>
        public AtmFIDepositApproval FIApproval { get; set; }
        /// <summary>
        /// This and the auto-properties below have no initializer, so they read null or false until
        /// they are set.
        /// </summary>
        public ApprovalCheckoutToken CheckoutState { get; set; }
        public string MerchantDisplayName { get; set; }

        /// <summary>
        /// Gets or sets a value to disable item level conversion for admin reports
        /// </summary>
        public bool DisableItemConversion
        {
            get { return _disableItemConversion; }
            set { _disableItemConversion = value; }
        }
        public bool IsLocked { get; set; }
        #endregion
    }
}
