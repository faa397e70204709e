using System;
using System.Linq;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
    /// <summary>
    /// Properties are typed object so values from untyped sources, such as data rows, can be
    /// assigned directly; the unboxing casts throw InvalidCastException when the runtime type does
    /// not match exactly.
    /// </summary>
    [XmlType(Namespace = DirectNamespace.Direct)]
    public class ServerDepositApprovalItem
    {
        /// <summary>
        /// Every field starts at an empty value rather than null, so getters never return null.
        /// </summary>
        private string _submittedBy = string.Empty;
        private Decimal _depositTotal = 0;
        private int _debitCount = 0;
        private DateTime _submittedDate = DateTime.MinValue;
        private string _approvedBy = string.Empty;
        private DateTime _approvedDate = DateTime.MinValue;
        private string _approverComments = string.Empty;
        private string _depositAccountName = string.Empty;
        private string _depositAccount = string.Empty;
        private int _approvalStatus = 0;
        private Guid _depositId = Guid.Empty;
        private string _sourceLocation = string.Empty;
        private string _lastRejectedBy = string.Empty;
        private DateTime _lastRejectedDate = DateTime.MinValue;
        private string _depositDescription = string.Empty;
        private string _customFields = string.Empty;
        private int _itemCount = 0;

        /// <summary>
        /// The username of the user who submitted the deposit for approval.
        /// </summary>
        public object SubmittedBy
        {
            get { return _submittedBy; }
            // Assigning null keeps the previous value instead of clearing it; the same rule
            // applies to every setter in this class.
            set { if (value != null) _submittedBy = (string)value; }
        }

        /// <summary>
        /// Indicates the amount of the deposit.
        /// </summary>
        public object DepositTotal
        {
            get { return _depositTotal; }
            // Needs a boxed decimal; a boxed double or int throws rather than converting.
            set { if (value != null) _depositTotal = (decimal)value; }
        }

        /// <summary>
        /// The total count of debit transactions for this deposit.
        /// </summary>
        public object DebitCount
        {
            get { return _debitCount; }
            // Needs a boxed int; a long or short value throws InvalidCastException.
            set { if (value != null) _debitCount = (int)value; }
        }

        /// <summary>
        /// Indicates the datetime the deposit was sent for approval.
        /// </summary>
        public object SubmittedDate
        {
            get { return _submittedDate; }
            // DateTime.MinValue stands for not yet submitted until a value is assigned.
            set { if (value != null) _submittedDate = (DateTime)value; }
        }

        /// <summary>
        /// The username of the user who approved this deposit.
        /// </summary>
        public object ApprovedBy
        {
            get { return _approvedBy; }
            set { if (value != null) _approvedBy = (string)value; }
        }
        /// <summary>
        /// Indicates the datetime this deposit was approved.
        /// </summary>
        public object ApprovedDate
        {
            get { return _approvedDate; }
            // Stays DateTime.MinValue until an approval date is assigned.
            set { if (value != null) _approvedDate = (DateTime)value; }
        }

        /// <summary>
        /// Reserved for comments that pertain to the particpiant's rejection or completed approval of a deposit.
        /// </summary>
        public object ApproverComments
        {
            get { return _approverComments; }
            set { if (value != null) _approverComments = (string)value; }
        }

        /// <summary>
        /// Reserved for participant's account name. This is set as a convenience so that client applications do not 
        /// need to query the participant accounts in order to get the account name.
        /// </summary>
        public object DepositAccountName
        {
            get { return _depositAccountName; }
            set { if (value != null) _depositAccountName = (string)value; }
        }

        /// <summary>
        /// Reserved for a participant account number. This is set as a convenience so that client applications do not 
        /// need to query the participant accounts in order to get the account number.
        /// </summary>
        public object DepositAccount
        {
            get { return _depositAccount; }
            set { if (value != null) _depositAccount = (string)value; }
        }

        /// <summary>
        /// Reserved for highest ConsolidatedState for a deposit.
        /// </summary>
        public object ApprovalStatus
        {
            get { return _approvalStatus; }
            // Stored as a plain int; a boxed enum of a different underlying type throws on
            // unboxing.
            set { if (value != null) _approvalStatus = (int)value; }
        }

        /// <summary>
        /// The deposit ID (i.e., the transmission id in the database).
        /// </summary>
        public object DepositId
        {
            get { return _depositId; }
            // Guid.Empty until assigned; the cast requires a boxed Guid, not a string.
            set { if (value != null) _depositId = (Guid)value; }
        }

        /// <summary>
        /// This is a field for the client/scanning workstation's location of the deposit being approved.
        /// </summary>
        public object SourceLocation
        {
            get { return _sourceLocation; }
            set { if (value != null) _sourceLocation = (string)value; }
        }

        /// <summary>
        /// Indicates the timestamp of the participant's last rejection of a deposit approval request.
        /// </summary>
        public object LastRejectedDate
        {
            get { return _lastRejectedDate; }
            // DateTime.MinValue means no rejection has been recorded.
            set { if (value != null) _lastRejectedDate = (DateTime)value; }
        }

        /// <summary>
        /// The username of the participant who last rejected this deposit approval request.
        /// </summary>
        public object LastRejectedBy
        {
            get { return _lastRejectedBy; }
            set { if (value != null) _lastRejectedBy = (string)value; }
        }

        /// <summary>
        /// User-supplied description of the deposit.
        /// </summary>
        public object DepositDescription
        {
            get { return _depositDescription; }
            set { if (value != null) _depositDescription = (string)value; }
        }

        /// <summary>
        /// Used to store workstation-specific settings/preferences (base-64 encoded for storage as a stream into the database)
        /// that the user can access from any workstation with Direct installed.
        /// </summary>
        public object CustomFields
        {
            get { return _customFields; }
            // Stored exactly as given; no base-64 encoding or decoding happens in this class.
            set { if (value != null) _customFields = (string)value; }
        }

        /// <summary>
        /// The total # of items in this deposit, including both checks and debits.
        /// </summary>
        public object ItemCount
        {
            get { return _itemCount; }
            // Assigning DBNull.Value passes the null check and then throws on the cast; the same
            // holds for every setter here.
            set { if (value != null) _itemCount = (int)value; }
        }
    }
}
