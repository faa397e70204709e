/*
 * Summary of one merchant deposit, built on Deposit, with totals, status, user-defined fields and
 * merchant and FI approval data. It follows the same constructor chain as the ATM summary: the
 * sixteen- and seventeen-argument overloads supply zero debit and credit totals and a zero debit
 * count. The nineteen-argument overload supplies a new MerchantDepositApproval. Only the
 * twenty-argument constructor assigns state. Property setters for the Currency totals force
 * precision 15, while constructor arguments go straight into the fields and keep their own
 * precision.
 */
using System;
using Syrinex.EvvaDex;
using System.Xml.Serialization;
using System.Globalization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Encapsultes the summary level data about a MerchantTransmission that is applicable
    /// to (potential) FI users...read only
    /// </summary>
    [Serializable]
    [XmlType(Namespace=DirectNamespace.DirectUtil)]
    public class MerchantTransmission : Deposit
    {
        private UserFieldCollection _userFields;
        private string _formatedAmount;
        /// <summary>
        /// Totals start at zero through the long conversion, so a parameterless or deserialized
        /// instance reads zero until values are assigned.
        /// </summary>
        private Currency _userDefinedCaptureTotal = (Currency)0L;
        private Currency _debitTotal = (Currency)0L;
        private Currency _creditTotal = (Currency)0L;
        /// <summary>
        /// Defaults to Balance (3) rather than 0, which DepositStatus leaves unnamed.
        /// </summary>
        private DepositStatus _depositStatus = DepositStatus.Balance;
        /// <summary>
        /// A separate approval object is created for each instance; the full constructor replaces
        /// it with its argument, even when that argument is null.
        /// </summary>
        private MerchantDepositApproval _approvalState = new MerchantDepositApproval();
        /// <summary>
        /// Item-level conversion starts disabled and is enabled only by setting
        /// DisableItemConversion to false.
        /// </summary>
        private bool _disableItemConversion = true;

        #region Construction
        public MerchantTransmission()
        {
        }

        /// <summary>
        /// Builds a zero debit total at CaptureItemBase.DefaultPrecision, a zero credit total at
        /// Deposit.DefaultPrecision and a debit count of 0, then goes through the nineteen-argument
        /// overload to add a fresh MerchantDepositApproval.
        /// </summary>
        public MerchantTransmission(int runItemCount, DateTime created, string CaptureServerName, Guid runId,
                                    Currency captureTotal, string depositAccount, DepositStatus depositStatus,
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
        /// Same zero totals and count as the overload above, but the caller's approval state
        /// reaches the full constructor unchanged.
        /// </summary>
        public MerchantTransmission(int runItemCount, DateTime created, string CaptureServerName, Guid runId,
                                    Currency captureTotal, string depositAccount, DepositStatus depositStatus,
                                    UserFieldCollection userFields,
                                    Currency userDefinedCaptureTotal, string applicationName, Guid institutionId,
                                    string seqBase, string sourceGroup, string sourceLocation, string merchantName,
                                    string userName, MerchantDepositApproval approvalState)
            : this(runItemCount, created, CaptureServerName, runId,
                                  captureTotal, depositAccount, depositStatus
                                  , userFields, userDefinedCaptureTotal, applicationName, institutionId
                                  , seqBase, sourceGroup, sourceLocation, merchantName, userName, new Currency(0, CaptureItemBase.DefaultPrecision, new CultureInfo("en-US")), new Currency(0, Deposit.DefaultPrecision, new CultureInfo("en-US")), 0, approvalState)
        { }


        /// <summary>
        /// Passes the caller's totals and count through and adds only a new, empty
        /// MerchantDepositApproval.
        /// </summary>
        public MerchantTransmission(int runItemCount, DateTime created, string CaptureServerName, Guid runId,
                                    Currency captureTotal, string depositAccount, DepositStatus depositStatus,
                                    UserFieldCollection userFields,
                                    Currency userDefinedCaptureTotal, string applicationName, Guid institutionId,
                                    string seqBase, string sourceGroup, string sourceLocation, string merchantName,
                                    string userName, Currency debitTotal, Currency creditTotal, int debitCount)
            : this(runItemCount, created, CaptureServerName, runId, captureTotal, depositAccount,
                   depositStatus, userFields, userDefinedCaptureTotal, applicationName,
                   institutionId, seqBase, sourceGroup, sourceLocation, merchantName,
                   userName, debitTotal, creditTotal, debitCount, new MerchantDepositApproval())
        {
        }
            
        public MerchantTransmission(int runItemCount, DateTime created, string CaptureServerName, Guid runId, Currency captureTotal, string depositAccount, DepositStatus depositStatus, UserFieldCollection userFields,
                                  Currency userDefinedCaptureTotal, string applicationName, Guid institutionId, 
            string seqBase, string sourceGroup, string sourceLocation, string merchantName, string userName,
            Currency debitTotal, Currency creditTotal, int debitCount, MerchantDepositApproval approvalState)
        {
               
            // DepositId takes the run id and SourceName the merchant name; IsCancelled is always
            // cleared for a newly built instance.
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
            // Captured and current processing dates are both the creation time when the instance
            // is built.
            CapturedProcessingDate = created;
            CurrentProcessingDate = created;
            DepositTotal = captureTotal;
            // The remaining values are written to the backing fields, bypassing the setters, so
            // the precision-15 reset does not apply to constructor arguments.
            _userFields = userFields;
            DepositAccount = depositAccount;
            _depositStatus = depositStatus;
            _userDefinedCaptureTotal = userDefinedCaptureTotal;
            _debitTotal = debitTotal;
            _creditTotal = creditTotal;
            DebitCount = debitCount;
            _approvalState = approvalState;
        }
     
       

        #endregion

        #region Data
        public Currency DebitTotal
        {
            get { return _debitTotal; }
            set 
            {
                // Sets precision 15 on the incoming value before storing it; the same step appears
                // in the CreditTotal and UserDefinedCaptureTotal setters.
                value.Precision = 15;
                _debitTotal = value; 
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
        public DepositStatus  Status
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
        /// Nested enum numbered 1 to 3; it has the same names and values as the ATM status enum but
        /// is a separate type.
        /// </summary>
        public enum DepositStatus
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
        public MerchantDepositApproval ApprovalState
        {
            // Assignment is unchecked, so null replaces the default approval object.
            get { return _approvalState; }
            set { _approvalState = value; }
        }

        /// <summary>
        /// Gets or sets the FI approval data of this instance.
        /// </summary>
        public FIDepositApproval FIApproval { get; set; }
        /// <summary>
        /// This and the following auto-properties have no initializer and read null or false until
        /// set.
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
