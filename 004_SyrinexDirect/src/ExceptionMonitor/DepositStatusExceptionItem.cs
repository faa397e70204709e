using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.ExceptionMonitor
{
    /// <summary>
    /// Summary description for DepositExceptionItem.
    /// </summary>
    /// <revisions>
    ///     2006.1: SR081 : Configurable Column Sort Sequence
    /// </revisions>
    [XmlType(Namespace = "http://schemas.solnero.com/direct/exceptionmonitor")]
    [Serializable]
    public class DepositStatusExceptionItem : IInstitutionName
    {
        /// <summary>
        /// Unique deposit Id.
        /// </summary>
        private Guid _depositId = Guid.Empty;

        /// <summary>
        /// Date/Time at which the deposit was received from the NetTeller Server.
        /// </summary>
        private string _receivedTime = string.Empty;

        /// <summary>
        /// The originator of the transaction. The possible values are PreEncoded, 
        /// Teller, and ATM.
        /// </summary>
        private string _origin = string.Empty;

        /// <summary>
        /// The current status of the deposit. The possible values are:
        /// Pending,	// Deposit has been created, but not all data has been received.
        /// Failed,	// A deviation occurred while Help Desk is processing the deposit.
        /// Ready,		// Help Desk has completed processing the deposit.
        /// Exported,	// The deposit has been exported to a BackOffice system.
        /// Escrowed	// The deposit has been set aside for future processing.
        /// Running,	// Deposit is currently in Transmitting to Direct, awaiting Status from Direct.
        /// Idle		// Deposit is idle in Transmitting status.
        /// </summary>
        private string _status = string.Empty;

        /// <summary>
        /// When unset, this field and _totalAmount start as null, while the other string fields
        /// start as empty strings. Code reading ReceivedTotal or TotalAmount must allow for null.
        /// </summary>
        private string _receivedTotal;

        /// <summary>
        /// The sum of the individual items' Amount values of the deposit. The format of 
        /// the data is standard ISO 4217 currency notation.
        /// </summary>
        private string _totalAmount;

        // Custom elements.
        private string _institution = string.Empty;

        private string _branchName = string.Empty;

        /// <summary>
        /// Guid.Empty until a caller assigns an id; no id is generated here.
        /// </summary>
        public Guid DepositId
        {
            get { return _depositId; }
            set { _depositId = value; }
        }

        /// <summary>
        /// Held as text. No date parsing or validation happens in this class.
        /// </summary>
        public string ReceivedTime
        {
            get { return _receivedTime; }
            set { _receivedTime = value; }
        }

        public string Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        /// <summary>
        /// Any string is accepted. Nothing here limits it to the status names listed on _status.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string ReceivedTotal
        {
            get { return _receivedTotal; }
            set { _receivedTotal = value; }
        }

        public string TotalAmount
        {
            get { return _totalAmount; }
            set { _totalAmount = value; }
        }

        public string Institution
        {
            get { return _institution; }
            set { _institution = value; }
        }

        public string BranchName
        {
            get { return _branchName; }
            set { _branchName = value; }
        }
    }
}
