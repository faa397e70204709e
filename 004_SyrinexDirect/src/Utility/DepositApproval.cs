/*
 * Serializable, XML-typed data for deposit approval. UserAction records who acted and when.
 * DepositApprovalAudit adds the status taken, comments and a type, giving one entry of an approval
 * history. MerchantDepositApproval holds the current approval state in backing fields and raises
 * PropertyChanged on every property assignment. AtmDepositApproval inherits all of that without
 * change.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    /// Who did something and when.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class UserAction
    {
        public string User { get; set; }
        public DateTime Time { get; set; }
    }

    /// <summary>
    /// One step in the approval history of a deposit: who took which action, when, and why.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class DepositApprovalAudit : UserAction
    {
        /// <summary>
        /// Uses the same status type as MerchantDepositApproval.ApprovalStatus, so an audit entry
        /// records the status that was set at that step.
        /// </summary>
        public DepositApprovalStatus Action { get; set; }
        public string Comments { get; set; }
        public DepositApprovalAuditType Type { get; set; }
    }

    /// <summary>
    /// The merchant-side approval state of a deposit (run); each change raises PropertyChanged.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class MerchantDepositApproval : INotifyPropertyChanged
    {
        private bool _enabled;
        /// <summary>
        /// These initial values give a freshly built instance non-null strings, an empty id,
        /// DateTime.MinValue and the Empty status until a setter runs.
        /// </summary>
        private Guid _depositId = Guid.Empty;
        private string _operatorComments = string.Empty;
        private string _approverComments = string.Empty;
        private string _lastModifiedBy = string.Empty;
        private DateTime _lastModifiedDate = DateTime.MinValue;
        private DepositApprovalStatus _approvalStatus = DepositApprovalStatus.Empty;

        /// <summary>
        /// The attribute targets the event's hidden delegate field, so binary serialization skips
        /// the subscribers; a binary-deserialized copy starts with no handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter notifies even when the new value equals the old one, so listeners see every
        /// assignment, not only real changes.
        /// </summary>
        public bool Enabled { get { return _enabled; } set { _enabled = value; OnPropertyChanged("Enabled"); } }
        public Guid DepositId { get { return _depositId; } set { _depositId = value; OnPropertyChanged("DepositId"); } }
        public string OperatorComments { get { return _operatorComments; } set { _operatorComments = value; OnPropertyChanged("OperatorComments"); } }
        public string ApproverComments { get { return _approverComments; } set { _approverComments = value; OnPropertyChanged("ApproverComments"); } }
        public string LastModifiedBy { get { return _lastModifiedBy; } set { _lastModifiedBy = value; OnPropertyChanged("LastModifiedBy"); } }
        public DateTime LastModifiedDate { get { return _lastModifiedDate; } set { _lastModifiedDate = value; OnPropertyChanged("LastModifiedDate"); } }
        public DepositApprovalStatus ApprovalStatus { get { return _approvalStatus; } set { _approvalStatus = value; OnPropertyChanged("ApprovalStatus"); } }

        /// <summary>
        /// Tells whether the handler is already subscribed to PropertyChanged.
        /// </summary>
        public bool IsPropertyChangedRegistered(PropertyChangedEventHandler handler)
        {
            // Delegates match when both target and method are equal, so a caller can check this
            // before subscribing and avoid receiving each notification twice.
            return PropertyChanged != null && PropertyChanged.GetInvocationList().Contains(handler);
        }

        protected void OnPropertyChanged(string name)
        {
            // The event is read once through ?., so there is no null dereference when no handler
            // is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// The approval state of an ATM deposit.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = DirectNamespace.DirectUtil)]
    public class AtmDepositApproval : MerchantDepositApproval
    {
    }
}
