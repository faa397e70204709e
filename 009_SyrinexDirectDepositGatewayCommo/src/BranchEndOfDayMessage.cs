/*
 * Carries a branch's end-of-day notice as a plain data object, serialized to XML under a fixed
 * namespace. The empty constructor lets a serializer build it and fill the properties afterward.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Common
{
    /// <summary>
    /// Message object indicating a branch has completed End of Day processing
    /// </summary>
    [XmlType(Namespace = "http://schemas.solnero.com/direct/messaging")]
    public class BranchEndOfDayMessage
    {
        /// <summary>
        /// Guid.Empty, an empty string and DateTime.MinValue are what an instance holds when it is
        /// built with the empty constructor and never filled.
        /// </summary>
        private Guid _branchId = Guid.Empty;
        private string _messageBody = string.Empty;
        private DateTime _processingDate = DateTime.MinValue;

        public BranchEndOfDayMessage()
        { }

        public BranchEndOfDayMessage(Guid branchId, string messageBody, DateTime processingDate)
        {
            // Values are stored as given, so a null body stays null.
            _branchId = branchId;
            _messageBody = messageBody;
            _processingDate = processingDate;
        }

        public Guid BranchId
        {
            get { return _branchId; }
            set { _branchId = value; }
        }

        public string MessageBody
        {
            get { return _messageBody; }
            set { _messageBody = value; }
        }

        public DateTime ProcessingDate
        {
            get { return _processingDate; }
            set { _processingDate = value; }
        }
    }
}
